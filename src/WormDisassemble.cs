/*
 * Detaches a worm's children into separate objects when created. Later, on the server, it
 * network-destroys its listed parts and itself.
 */
using UnityEngine;
using System.Collections;

public class WormDisassemble : MonoBehaviour {

	public GameObject[] parts = new GameObject[5];

	void Awake () {
		StartCoroutine(Disassemble());
	}

	IEnumerator Disassemble () {
		print ("Disassembling");

		while(transform.childCount > 0) {
			// Takes child 0 each time, since detaching a child shrinks childCount.
			transform.GetChild(0).parent = null;
		}
		
		yield return null;
	}

	void Die() {
		if(Network.isServer) {
			print ("dying");
			for(int i = 0; i < parts.Length; i++) {
				Network.RemoveRPCs(parts[i].GetComponent<NetworkView>().viewID);
				Network.Destroy(parts[i]);
			}
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Network.Destroy(gameObject);
		}
	}

}
