/*
 * An enemy that blinks a random eye and, on the server, lunges in a straight line at its target in
 * 2 s bursts after turning to face it. Falling below y -90 kills and exiles it.
 */
using UnityEngine;
using System.Collections;

public class OozeScript : EnemyScript {

	public Material eyeOpened;
	public Material eyeClosed;
	public GameObject[] eye = new GameObject[5];
	private int[] eyeCounter = new int[5];

	private Vector3 dir;
	private bool moving;
	private bool attacking;
	
	void Awake () {
		// drop table
		drops = new int[4]{0,Random.Range(0,3),Random.Range(12,15),0};

		// stats
		Initialize(40,2,7,drops,4);
	}

	void Start () {
		StartCoroutine(Blink());
	}

	IEnumerator Blink () {
		while(true) {
			// The integer range 0 to 4 matches the five eyes.
			int i = Random.Range(0,5);
			eye[i].GetComponent<Renderer>().material = eyeClosed;
			yield return new WaitForSeconds(0.2f);
			eye[i].GetComponent<Renderer>().material = eyeOpened;
			yield return new WaitForSeconds(0.5f);
		}
	}

	void Update () {
		if(Network.isServer) {
			if(t.position.y < -90) {
				Die();
				StartCoroutine(Exile());
			}
			if(target) {
				if(!attacking) {
					if(!dying) {
						if(!dead) {
							if(target.transform.position.x > t.position.x) {
								// A yaw of 180 flips the body to face a target on its right.
								e.transform.rotation = Quaternion.Euler(0,180,0);
							} else {
								e.transform.rotation = Quaternion.Euler(0,0,0);
							}
							attacking = true;
							StartCoroutine(Attack());
						}
					}
				}
			}
		}
	}

	void FixedUpdate () {
		if(Network.isServer) {
			if(moving) {
				if(!knocking) {
					if(!dead) {
						// In FixedUpdate deltaTime is the fixed step, so a 0.02 s step gives a
						// speed of 4 along dir.
						r.velocity = dir*200*Time.deltaTime;
					}
				}
			}
		}
	}

	IEnumerator Attack () {
		// The direction is fixed at the start of the lunge; the target is not tracked during the 2
		// s.
		dir = (target.transform.position - t.position).normalized;
		moving = true;
		yield return new WaitForSeconds(2);
		moving = false;
		attacking = false;
	}
}
