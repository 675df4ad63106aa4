/*
 * Hosts a server and lets the host spawn networked ships (Space) or worms (Z).
 */
using UnityEngine;

public class MainScript : MonoBehaviour {

	void Start () {
		// Allows 32 connections on port 25000, and uses NAT only when no public address is found.
		Network.InitializeServer(32,25000,!Network.HavePublicAddress());
	}

	void Update () {
		// server only
		if(Network.isServer) {

			// add things with key
			if (Input.GetKeyDown(KeyCode.Space)) {
				GameObject g = (GameObject)Network.Instantiate(Resources.Load("-"),new Vector3(0,Random.Range(0,-10),0),Quaternion.identity,0);
				g.name = "SHIP";
			}

			if (Input.GetKeyDown(KeyCode.Z)) {
				Network.Instantiate(Resources.Load("worm"),new Vector3(0,Random.Range(0,-10),0),Quaternion.identity,0);
			}

		}
	}


}
