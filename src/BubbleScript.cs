using UnityEngine;
using System.Collections;

//the bubble that the Bubble chip blows around the player: it raises the player's shield (on every peer), which
//takes the caster's faith off the next hit
public class BubbleScript : MonoBehaviour {
	/// <summary>
	/// The bubble is gone after its first Set.
	/// </summary>
	void Set(int fth){
		MenuScript.player.GetComponent<NetworkView>().RPC("Bubble2",RPCMode.All,fth);
		Destroy(gameObject);
	}
}
