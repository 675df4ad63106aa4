using UnityEngine;
using System.Collections;

//an objective of a district (objective/objective1): held at until the bar fills (PlayerScript.Interact 50, GameScript.TickWait), it is complete, is counted, and gives its place to a bonus portal
public class ObjectiveScript : MonoBehaviour {

	[RPC]
	void Complete(){
		GameScript.objectivesComplete++;
		Menuu.characterStat[3]++;
		// curBonusPortal is both the slot used and the index sent in Set. It advances by one per
		// objective.
		int i = GameScript.curBonusPortal;
		GameScript.bonusPortals[i] = (GameObject)Network.Instantiate(Resources.Load("portal"), transform.position, Quaternion.identity, 0);
		GameScript.bonusPortalsUA[i] = GameScript.bonusPortals[i].transform.GetChild(0).gameObject;
		// Activate is not buffered but Set is, so a peer joining later receives only Set.
		GameScript.bonusPortals[i].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
		GameScript.bonusPortalsUA[i].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, SpawnerScript.curBiome, 0, i);
		GameScript.curBonusPortal++;
		// Network.Destroy removes the objective on every peer.
		Network.Destroy(gameObject);
	}
}
