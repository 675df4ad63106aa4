using UnityEngine;
using System.Collections;

//the relic of a district (obj/relic): the local player walking into it takes it, and it counts for the planet (GameScript.Relic)
public class RelicScript : MonoBehaviour {

	void OnTriggerEnter(Collider c){
		// only the owner's machine takes it, so the relic counts once
		if(c.gameObject.layer == 8 && c.gameObject.GetComponent<NetworkView>().isMine){
			Camera.main.SendMessage("Relic");
			Network.Destroy(gameObject);
		}
	}
}
