using UnityEngine;
using System.Collections;

//the player's network sync: the mode PlayerScript sets is sent from its owner to every peer, where it plays on the b object's Animation
public class NetworkPlayerN : MonoBehaviour {

	public int mode;
	/// <summary>
	/// -1 matches no mode, so the first Update always sends.
	/// </summary>
	int sentMode = -1;

	void Update () {
		if(GetComponent<NetworkView>().isMine && mode != sentMode){
			sentMode = mode;
			// RPCMode.All includes the owner, so it plays through the same path. Clip names are
			// the mode number, e.g. "3".
			GetComponent<NetworkView>().RPC("SetMode", RPCMode.All, mode);
		}
	}

	[RPC]
	void SetMode(int m){
		mode = m;
		((PlayerScript)GetComponent("PlayerScript")).b.GetComponent<Animation>().Play("" + m);
	}
}
