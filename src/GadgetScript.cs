using System.Collections;
using UnityEngine;

public class GadgetScript : MonoBehaviour
{
    private void Awake()
    {
        if (Network.isServer)
        {
            StartCoroutine(ShootRandom());
        }
    }

    private IEnumerator ShootRandom()
    {
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.5f);
            Vector3 vector = new Vector3(Random.Range(-10, 21), Random.Range(-10, 21), 0f);
            vector = vector.normalized;
            Package5 package = new Package5(5, vector);
            GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("proj/gadgetShot"), base.transform.position, Quaternion.identity);
            gameObject.SendMessage("Set5", package);
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 5, vector);
        }

        base.transform.position = new Vector3(500f, 500f, 500f);
        Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
        Network.Destroy(base.gameObject);
    }

    [RPC]
    private void ShootProjectile(int dmg, Vector3 dir)
    {
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("proj/gadgetShot"), base.transform.position, Quaternion.identity);
        Package5 package = new Package5(dmg, dir);
        obj.SendMessage("Set5", package);
    }
}
