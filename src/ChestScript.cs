using UnityEngine;
using System.Collections;

//a chest of a district (obj/chest, obj/chestGold): Up opens it once (PlayerScript.Interact 16) and it drops its loot where it stands, a random gift (GameScript.MysteryBox)
public class ChestScript : MonoBehaviour {

	bool opened;

	[RPC]
	void Open(){
		// A repeated Open neither counts again nor drops a second gift.
		if(!opened){
			opened = true;
			Menuu.characterStat[8]++;
			Camera.main.SendMessage("MysteryBox", transform.position);
		}
	}
}
