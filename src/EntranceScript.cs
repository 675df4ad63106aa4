using UnityEngine;

public class EntranceScript : MonoBehaviour
{
    public GameObject b;

    public GameObject[] spawnSpot = new GameObject[4];

    private void Start()
    {
        b.GetComponent<Renderer>().material = (Material)Resources.Load("z/entrance" + SpawnerScript.curBiome);
    }

    public void SpawnTownPortal()
    {
        int[] array = new int[4];
        array[3] = 98;
        array[1] = SpawnerScript.curBiome;
        GameScript.endPortal[1] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[1].transform.position.x, spawnSpot[1].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
        GameScript.endPortalUA[1] = GameScript.endPortal[1].transform.GetChild(0).gameObject;
        GameScript.endPortal[1].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
        GameScript.endPortalUA[1].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, array[1], 0, 1);
        GameScript.endPortal[3] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[3].transform.position.x, spawnSpot[3].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
        GameScript.endPortalUA[3] = GameScript.endPortal[3].transform.GetChild(0).gameObject;
        GameScript.endPortal[3].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
        GameScript.endPortalUA[3].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, array[3], 0, 3);
    }

    public void SpawnEndPortal()
    {
        int[] array = new int[4];
        int num = SpawnerScript.curBiome;
        for (int i = 0; i < 3; i++)
        {
            array[i] = GetPotentialBiome(num);
        }
        array[3] = 98;
        for (int i = 0; i < 3; i++)
        {
            GameScript.endPortal[i] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[i].transform.position.x, spawnSpot[i].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
            GameScript.endPortalUA[i] = GameScript.endPortal[i].transform.GetChild(0).gameObject;
            GameScript.endPortal[i].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
            GameScript.endPortalUA[i].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, array[i], 0, i);
        }
    }

    private int GetPotentialBiome(int b)
    {
        int result = 0;
        int num;
        switch (b)
        {
            case 0:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 0 : ((num < 75) ? 1 : 2));
                break;
            case 1:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 1 : ((num < 75) ? 2 : 0));
                break;
            case 2:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 2 : ((num < 75) ? 3 : 4));
                break;
            case 3:
                num = Random.Range(0, 100);
                result = ((num < 20) ? 0 : ((num < 40) ? 1 : ((num < 60) ? 2 : 4)));
                break;
            case 4:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 4 : ((num < 75) ? 5 : 6));
                break;
            case 5:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 5 : ((num < 75) ? 6 : 7));
                break;
            case 6:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 6 : ((num < 75) ? 7 : 5));
                break;
            case 7:
                num = Random.Range(0, 100);
                result = ((num < 50) ? 7 : ((num < 75) ? 6 : 5));
                break;
        }
        return result;
    }
}
