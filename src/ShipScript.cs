/*
 * Steers a ship on the server. Each frame it turns toward the cursor's screen direction, or toward
 * its parent if one is set, and moves forward along local right. A left click restarts a short
 * speed boost.
 */
using UnityEngine;
using System.Collections;

public class ShipScript : MonoBehaviour {

	public GameObject parent;
	private Vector3 target;
	private Vector3 pos;
	private Vector3 dir;
	private float angle;
	private Quaternion targetRotation;
	private float speed = 15;
	private bool boosting = false;
	private Coroutine boost;

	void Start () {

	}

	/// <summary>
	/// Re-aims every 0.1 s with a parent and every 0.01 s without one; Update does the same aiming
	/// itself each frame.
	/// </summary>
	IEnumerator UpdateTarget () {
		float w = 1f;
		
		if(parent) {
			w = 0.1f;
		} else {
			w = 0.01f;
		}	
		
		while(true) {
			pos = Camera.main.WorldToScreenPoint(transform.position);
			
			if(parent) {
				dir = Camera.main.WorldToScreenPoint(parent.transform.position) - pos;
			} else {
				dir = Input.mousePosition - pos;
			}
			
			angle = Mathf.Atan2 (dir.y,dir.x) * Mathf.Rad2Deg;
			targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);
			yield return new WaitForSeconds(w);
		}
	}

	void Update () {
		if(Network.isServer) {

			// set rotation
			if(! boosting) {
				pos = Camera.main.WorldToScreenPoint(transform.position);
				
				if(parent) {
					dir = Camera.main.WorldToScreenPoint(parent.transform.position) - pos;
				} else {
					// The ship's screen position is subtracted, so a cursor directly right of the
					// ship gives angle 0 and local right points at it.
					dir = Input.mousePosition - pos;
				}
				
				angle = Mathf.Atan2 (dir.y,dir.x) * Mathf.Rad2Deg;
				targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);
				transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation,5f*Time.deltaTime);
			}
			
			// movement
			if(! parent) {
				transform.Translate(Vector3.right*speed*Time.deltaTime);
			} else {
				transform.position = Vector3.Lerp (transform.position,parent.transform.position,6f*Time.deltaTime);
			}

			// boost
			if(Input.GetMouseButtonDown(0)){
				if(boost != null) StopCoroutine(boost); // a click while boosting boosts anew
				boost = StartCoroutine(Boost());
			}
		}
	}

	/// <summary>
	/// Gives 0.2 s at speed 25 with steering frozen.
	/// </summary>
	IEnumerator Boost () {
		boosting = true;
		speed = 25;
		yield return new WaitForSeconds(0.2f);
		speed = 15;
		boosting = false;
	}

}
