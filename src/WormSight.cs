using UnityEngine;
using System.Collections;

//the sight of a worm boss's main head (Millipede, ScarabScript): a player coming into its trigger becomes the head's target, as EnemyScript.OnTriggerEnter takes its own
public class WormSight : MonoBehaviour {

	void OnTriggerEnter(Collider c){
		// Only the server picks targets; SetTarget goes to this object's own scripts.
		if (Network.isServer && (c.gameObject.layer == 8 || c.gameObject.layer == 26)) {
			SendMessage("SetTarget", c.gameObject);
		}
	}
}
