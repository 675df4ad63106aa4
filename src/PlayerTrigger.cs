using UnityEngine;
using System.Collections;

//on the player's trigger object: remembers the portal the player stands in, picks up the items and EXP orbs it enters
public class PlayerTrigger : MonoBehaviour {

	public GameObject portal;

	void OnTriggerEnter(Collider c){
		if(c.gameObject.tag == "portal"){
			portal = c.gameObject;
		}else if(c.gameObject.tag == "item" || c.gameObject.tag == "exp"){
			(Camera.main.GetComponent("GameScript") as GameScript).PickUpItem(c.gameObject);
		}
	}

	void OnTriggerExit(Collider c){
		// leaving any other trigger keeps the remembered portal; only exiting that same portal
		// clears it
		if(c.gameObject == portal){
			portal = null;
		}
	}
}
