using UnityEngine;
using System.Collections;

//on each station, door, NPC, chest, objective and stand: tells the local player what it stands at (id: the case of PlayerScript.Interact)
public class NPCScript : MonoBehaviour {

	public int id;

	void OnTriggerEnter(Collider c){
		// Layer 8 is the layer the local player gets at spawn. Only the owning peer reacts, so
		// remote copies never set the prompt.
		if(c.gameObject.layer == 8 && c.gameObject.GetComponent<NetworkView>().isMine){
			PlayerScript player = c.gameObject.GetComponent<PlayerScript>();
			player.SetCurrentNPC(id);
			PlayerScript.curInteractObj = gameObject;
			player.W(0);
		}
	}

	void OnTriggerExit(Collider c){
		// Leaving clears the prompt but keeps curNPC and curInteractObj as they were.
		if(c.gameObject.layer == 8 && c.gameObject.GetComponent<NetworkView>().isMine){
			c.gameObject.GetComponent<PlayerScript>().W(1);
		}
	}
}
