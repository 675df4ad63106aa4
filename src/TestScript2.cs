using UnityEngine;

public class TestScript2 : MonoBehaviour {
	public Transform target;
	Transform t;
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Lerp clamps its factor at 1; at 0.02s per step, 0.6 of the remaining distance is
		// covered.
		t.position = Vector3.Lerp(t.position, target.position, 30*Time.smoothDeltaTime);
	}
}
