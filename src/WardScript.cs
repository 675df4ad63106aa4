using UnityEngine;
using System.Collections;

//the ward that the Ward chip puts on the player: it heals the player by the caster's faith
public class WardScript : MonoBehaviour {
	void Set(int fth){
		MenuScript.player.SendMessage("WardHeal",fth);
		// Heals once when Set arrives, then removes the ward.
		Destroy(gameObject);
	}
}
