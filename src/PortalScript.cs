using UnityEngine;
using System.Collections;

//the portal of a district (EntranceScript's end portals, the objectives' bonus portals): walking in makes the biome it shows the next district's (GameScript.ChangePortal); its NPCScript gives Up the portal's case of PlayerScript.Interact
public class PortalScript : MonoBehaviour {

	public int biome;

	void OnTriggerEnter(Collider c){
		// only the client owning the entering layer-8 object asks the server, so each crossing
		// sends one request
		if(c.gameObject.layer == 8 && c.gameObject.GetComponent<NetworkView>().isMine){
			Camera.main.GetComponent<NetworkView>().RPC("ChangePortal", RPCMode.Server, biome);
		}
	}
}
