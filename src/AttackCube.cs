using UnityEngine;
using System.Collections;

//the player's melee hit boxes (attackCube, attackCube2), out for a fifth of a second in a swing: an enemy that
//comes into one is hit with the player's strength, the stat of swords and lances, and knocked back from the player
public class AttackCube : MonoBehaviour {
	void OnTriggerEnter(Collider c){
		GameObject g = c.gameObject;
		if (g.layer != 8 && g.layer != 26){
			GameScript gameScript = Camera.main.gameObject.GetComponent("GameScript") as GameScript;
			// Sent as the damage and the player root's x. Objects with no TD are left alone.
			g.SendMessage("TD",new float[]{gameScript.GetFinalStat(1),transform.root.position.x},SendMessageOptions.DontRequireReceiver);
		}
	}
}
