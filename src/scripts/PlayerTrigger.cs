using UnityEngine;
using System.Collections;

//on the player's trigger object: remembers the portal the player stands in
public class PlayerTrigger : MonoBehaviour {

	public GameObject portal;

	void OnTriggerEnter(Collider c){
		if(c.gameObject.tag == "portal"){
			portal = c.gameObject;
		}
	}

	void OnTriggerExit(Collider c){
		if(c.gameObject == portal){
			portal = null;
		}
	}
}
