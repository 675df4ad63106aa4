using UnityEngine;
using System.Collections;

//an enemy's network sync: the mode its script sets (0 idle, 1 attack, 5 walk ...) is sent from the server to every peer, where it plays on the b object's Animation
public class NetworkR2 : MonoBehaviour {

	public int mode;
	int sentMode = -1;

	void Update () {
		// Only the server drives enemy modes, with one RPC per change rather than one per frame.
		if(Network.isServer && mode != sentMode){
			sentMode = mode;
			GetComponent<NetworkView>().RPC("SetMode", RPCMode.All, mode);
		}
	}

	[RPC]
	void SetMode(int m){
		mode = m;
		((EnemyScript)GetComponent("EnemyScript")).b.GetComponent<Animation>().Play("" + m);
	}
}
