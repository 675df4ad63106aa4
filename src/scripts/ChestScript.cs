using UnityEngine;
using System.Collections;

//a chest of a district (obj/chest, obj/chestGold): Up opens it once (PlayerScript.Interact 16) and it drops its loot where it stands, a random gift each (GameScript.MysteryBox)
public class ChestScript : MonoBehaviour {

	public int loot = 1;
	bool opened;

	[RPC]
	void Open(){
		if(!opened){
			opened = true;
			Menuu.characterStat[8]++;
			for(int i=0;i<loot;i++){
				Camera.main.SendMessage("MysteryBox", transform.position);
			}
		}
	}
}
