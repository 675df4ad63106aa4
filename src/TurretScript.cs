using UnityEngine;
using System.Collections;

//the turret and the eye that the Turret and Atalanta chips put at the pointer: for fifteen seconds each shoots,
//once a second, the enemy that came into its range, with the caster's stat
public class TurretScript : MonoBehaviour {
	private int dmg;
	private GameObject target;

	[RPC]
	void Set(int a){
		dmg = a;
		StartCoroutine(Shoot());
	}
	IEnumerator Shoot(){
		// Fifteen one-second waits, then the turret destroys itself: about fifteen seconds of
		// life.
		for (int i = 0; i < 15; i++){
			yield return new WaitForSeconds(1.0f);
			if (target){
				// Damage and the turret's x go as floats; an object without TD ignores the
				// message.
				target.SendMessage("TD",new float[]{dmg,transform.position.x},SendMessageOptions.DontRequireReceiver);
			}
		}
		Network.Destroy(gameObject);
	}
	void OnTriggerEnter(Collider c){
		if (c.gameObject.layer != 8 && c.gameObject.layer != 26){
			// The last collider to enter that is not on layer 8 or 26 replaces the target.
			target = c.gameObject;
		}
	}
	void OnTriggerExit(Collider c){
		// Only the current target leaving clears it; others leaving change nothing.
		if (c.gameObject == target){
			target = null;
		}
	}
}
