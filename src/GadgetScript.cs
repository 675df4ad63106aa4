/*
 * On the server only, fires three projectiles half a second apart in random directions, then
 * removes itself. Other clients spawn matching shots through the ShootProjectile RPC.
 */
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
            // Integer axes from -10 to 20, so directions lean toward positive x and y before
            // normalizing.
            Vector3 dir = new Vector3(Random.Range(-10, 21), Random.Range(-10, 21), 0f);
            dir = dir.normalized;
            Package5 package = new Package5(5, dir);
            GameObject shot = (GameObject)Object.Instantiate(Resources.Load("proj/gadgetShot"), base.transform.position, Quaternion.identity);
            shot.SendMessage("Set5", package);
            // The server's shot is a local instance, so each other client builds its own from the
            // same damage and direction.
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 5, dir);
        }

        base.transform.position = new Vector3(500f, 500f, 500f);
        // Clears this view's buffered RPCs before the networked destroy.
        Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
        Network.Destroy(base.gameObject);
    }

    [RPC]
    private void ShootProjectile(int dmg, Vector3 dir)
    {
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("proj/gadgetShot"), base.transform.position, Quaternion.identity);
        obj.SendMessage("Set5", new Package5(dmg, dir));
    }
}
