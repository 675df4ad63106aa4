/*
 * Picks the entrance's material from the current biome when the object starts, and spawns
 * networked portals at its spawn spots. The town variant fills spots 1 and 3. The end variant
 * fills spots 0 to 2 with biomes rolled from the current one. Each portal is network-instantiated,
 * its first child is stored alongside it in GameScript at the same index, and RPCs then activate
 * the portal and set its biome and slot.
 */
using UnityEngine;

public class EntranceScript : MonoBehaviour
{
    /// <summary>
    /// Renderer holder whose material is replaced to match the current biome.
    /// </summary>
    public GameObject b;

    /// <summary>
    /// Portal anchors by slot index; each portal appears 1.2 units above its spot at z 0.
    /// </summary>
    public GameObject[] spawnSpot = new GameObject[4];

    private void Start()
    {
        // The material path is the prefix plus the biome number, so biome 2 loads "z/entrance2".
        b.GetComponent<Renderer>().material = (Material)Resources.Load("z/entrance" + SpawnerScript.curBiome);
    }

    public void SpawnTownPortal()
    {
        // Only slots 1 and 3 are used: slot 1 keeps the current biome and slot 3 gets the fixed
        // value 98.
        int[] portalBiomes = new int[4];
        portalBiomes[3] = 98;
        portalBiomes[1] = SpawnerScript.curBiome;
        GameScript.endPortal[1] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[1].transform.position.x, spawnSpot[1].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
        GameScript.endPortalUA[1] = GameScript.endPortal[1].transform.GetChild(0).gameObject;
        GameScript.endPortal[1].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
        // Buffered, so players who connect later still receive the biome, 0 and slot index;
        // Activate is sent unbuffered.
        GameScript.endPortalUA[1].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, portalBiomes[1], 0, 1);
        GameScript.endPortal[3] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[3].transform.position.x, spawnSpot[3].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
        GameScript.endPortalUA[3] = GameScript.endPortal[3].transform.GetChild(0).gameObject;
        GameScript.endPortal[3].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
        GameScript.endPortalUA[3].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, portalBiomes[3], 0, 3);
    }

    public void SpawnEndPortal()
    {
        int[] portalBiomes = new int[4];
        int curBiome = SpawnerScript.curBiome;
        for (int i = 0; i < 3; i++)
        {
            // Each slot rolls independently, so two or three portals can share a biome.
            portalBiomes[i] = GetPotentialBiome(curBiome);
        }
        portalBiomes[3] = 98;
        for (int i = 0; i < 3; i++)
        {
            GameScript.endPortal[i] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[i].transform.position.x, spawnSpot[i].transform.position.y + 1.2f, 0f), Quaternion.identity, 0);
            GameScript.endPortalUA[i] = GameScript.endPortal[i].transform.GetChild(0).gameObject;
            GameScript.endPortal[i].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
            GameScript.endPortalUA[i].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, portalBiomes[i], 0, i);
        }
    }

    /// <summary>
    /// Rolls 0 to 99 and maps the result to a next biome, mostly 50/25/25 between that biome and
    /// two others; for biome 0, rolls 0-49 give 0, 50-74 give 1 and 75-99 give 2.
    /// </summary>
    private int GetPotentialBiome(int b)
    {
        int result = 0;
        int roll;
        switch (b)
        {
            case 0:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 0 : ((roll < 75) ? 1 : 2));
                break;
            case 1:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 1 : ((roll < 75) ? 2 : 0));
                break;
            case 2:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 2 : ((roll < 75) ? 3 : 4));
                break;
            case 3:
                roll = Random.Range(0, 100);
                // Biome 3 never returns itself: 20% each go to 0, 1 and 2, and 40% go to 4.
                result = ((roll < 20) ? 0 : ((roll < 40) ? 1 : ((roll < 60) ? 2 : 4)));
                break;
            case 4:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 4 : ((roll < 75) ? 5 : 6));
                break;
            case 5:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 5 : ((roll < 75) ? 6 : 7));
                break;
            case 6:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 6 : ((roll < 75) ? 7 : 5));
                break;
            case 7:
                roll = Random.Range(0, 100);
                result = ((roll < 50) ? 7 : ((roll < 75) ? 6 : 5));
                break;
        }
        // A biome outside 0 to 7 matches no case and yields 0.
        return result;
    }
}
