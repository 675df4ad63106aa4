using UnityEngine;
using System.Collections;

//the portal's first child (GameScript.endPortalUA, bonusPortalsUA): Set gives the portal the biome it leads to and, by its index, the case of PlayerScript.Interact that Up runs in it (0-2, 3 the way back to the ship)
public class PortalUAScript : MonoBehaviour {

	[RPC]
	void Set(int b, int n, int index){
		transform.parent.GetComponent<PortalScript>().biome = b;
		// indexes below 3 are kept as the id; 3 and above all become 15
		transform.parent.GetComponent<NPCScript>().id = index < 3 ? index : 15;
	}
}
