using UnityEngine;
using System.Collections;

//on the ores, plants, trees and bug spots of a district, the part that the droids enter (named "ore", "plant", "tree" or "bugspot", layer 10): each hit brings out one of its item as "i" until it is used up
public class HarvestScript : MonoBehaviour {

	public int item; //ores 1-6, plants 11-16, bugs 31-36
	public int hp = 3;

	/// <summary>
	/// With hp 3, three hits give three single items before the parent object is destroyed.
	/// </summary>
	void Hit(int level)
	{
		hp--;
		// This is the eight-int layout ItemScript.Init reads: id, q of 1, then zeros.
		int[] st = new int[8] {item, 1, 0, 0, 0, 0, 0, 0};
		GameObject i = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position, Quaternion.identity, 0);
		i.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[]{st});
		if (gameObject.name == "plant") {
			Camera.main.SendMessage("Hivemind"); // "I'd be careful touching those vines if I were you."
		}
		if (hp == 0) {
			switch (gameObject.name) {
			case "tree": Menuu.characterStat[4]++; break;
			case "ore": Menuu.characterStat[5]++; Camera.main.SendMessage("Scarab"); break; // "Don't mine all the way through the ore deposits."
			case "bugspot": Menuu.characterStat[6]++; break;
			}
			Network.Destroy(transform.parent.gameObject);
		}
	}
}
