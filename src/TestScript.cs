/*
 * A test controller for a Rigidbody. C turns gravity on for good, Space sets the upward speed to
 * 40, and D and A set the horizontal speed to ±30. Falling faster than -20 is reset to -19.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {
	
	Rigidbody r;
	bool ready;

	// Use this for initialization
	void Start () {
		r = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.C)){
			ready = true;
		}
		if(ready){
			r.useGravity = true;
		}
		if(r.velocity.y < -20){
			r.velocity = new Vector3(r.velocity.x, -19, 0);
		}
		
		if(Input.GetKeyDown(KeyCode.Space)){
			r.velocity = new Vector3(r.velocity.x, 40, 0);
		}
		if(Input.GetKeyDown(KeyCode.D)){
			r.velocity = new Vector3(30, r.velocity.y, 0);
		}
		if(Input.GetKeyDown(KeyCode.A)){
			r.velocity = new Vector3(-30, r.velocity.y, 0);
		}

		
	}
}
