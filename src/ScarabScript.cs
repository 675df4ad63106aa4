/*
 * Drives a segmented scarab or spider enemy: segments lerp after their parent on every peer, while
 * the main head steers on the server toward a jittered target or back to its start. On the server
 * the main head also runs Boost, which drops up to eight network orbs and speeds up in cycles.
 * Hits go to mainHead, which plays a sound and keeps hp. At zero it drops items, hides every
 * peer's copy, and through Die removes the orbs before handing teardown to wormDisassemble. A
 * spider that is hit recoils backwards for a second.
 */
using UnityEngine;
using System.Collections;

public class ScarabScript : MonoBehaviour {

	public bool isHead = false;
	public GameObject wormDisassemble;
	public GameObject parent;
	public bool isMainHead = false;
	public GameObject mainHead;
	public bool isSpider;
	public int exp = 250;
	public GameObject[] wormPart = new GameObject[5];
	private GameObject[] orb = new GameObject[8];
	private Vector3 startingPos;
	private Transform target;
	private Vector3 pos;
	private Vector3 dir;
	private float angle;
	private Quaternion targetRotation;
	private bool boosting = false;
	private float speed = 15;
	private int hp = 500;
	private float turnValue;
	private bool dying = false;
	private int orbs;
	private GameObject spawner;
	private Transform t;
	private Rigidbody r;
	private bool knocking;

	void Set (GameObject g) {
		spawner = g;
	}

	void Awake () {
		// Saved so that a head without a target heads back here.
		startingPos = transform.position;
		t = transform;
		r = GetComponent<Rigidbody>();

		if(parent) {
			StartCoroutine(UpdateTarget());
		} else {
			if(Network.isServer) {
				StartCoroutine(UpdateTarget());
				// Only the server's main head spawns orbs, so a single set exists.
				if(isMainHead) {
					StartCoroutine(Boost());
				}
			}
		}
	}

	IEnumerator UpdateTarget () {
		float w = 1f;

		if(parent) {
			w = 0.1f;
		} else {
			w = 1.5f;
		}

		while(true) {
			pos = Camera.main.WorldToScreenPoint(transform.position);

			if(parent) {
				dir = Camera.main.WorldToScreenPoint(parent.transform.position) - pos;
			} else if (target) {
				// The integer Random.Range gives -2 to 2, so the aim point wanders up to 2 units
				// around the target at each re-aim.
				Vector3 newtarg = new Vector3(target.position.x + Random.Range(-2,3),target.position.y + Random.Range(-2,3),0);
				dir = Camera.main.WorldToScreenPoint(newtarg) - pos;
			} else {
				dir = Camera.main.WorldToScreenPoint(startingPos) - pos;
			}
			
			angle = Mathf.Atan2 (dir.y,dir.x) * Mathf.Rad2Deg;
			targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);
			
			turnValue = Random.Range(2,6);
			yield return new WaitForSeconds(w);
		}
		
	}

	void SetTarget (GameObject g) {
		target = g.transform;
	}

	void Update () {
		if(!dying) {
			if(parent) {
				
				// set rotation
				if(! boosting) {
					transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation,turnValue*Time.deltaTime);
				}

				// movement
				if(! parent) {
					transform.Translate(Vector3.right*speed*Time.deltaTime);
				} else {
					// The lerp factor is 5 per second; a larger factor keeps segments closer to
					// their parent.
					transform.position = Vector3.Lerp (transform.position,parent.transform.position,5f*Time.deltaTime);
				}
				
			} else {
				
				if(Network.isServer) {
					// set rotation
					if(! boosting) {
						transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation,turnValue*Time.deltaTime);
					}
					
					// movement
					if(! parent) {
						// A spider head holds still until it has a target. Then it runs forward,
						// or backward at 1.5 times speed (22.5) while knocked.
						if(isSpider) {
							if(target) {
								if(!knocking) {
									transform.Translate(Vector3.right*speed*Time.deltaTime);
								} else {
									transform.Translate(Vector3.left*(speed*1.5f)*Time.deltaTime);
								}
							}
						} else {
							transform.Translate(Vector3.right*speed*Time.deltaTime);
						}
					} else {
						transform.position = Vector3.Lerp (transform.position,parent.transform.position,0.6f*Time.deltaTime);
					}
					
				}
			}
		} else {
			// Pins the object at z -500 every frame while dying, overriding all other movement.
			transform.position = new Vector3(transform.position.x,transform.position.y,-500);
		}
	}

	/// <summary>
	/// Marks a 1 s recoil, which the spider movement in Update reads.
	/// </summary>
	IEnumerator Knocked () {
		knocking = true;
		yield return new WaitForSeconds(1);
		knocking = false;
	}

	[RPC]
	void TD(float[] pack) {
		int i = (int)pack[0];
		// Any spider part that receives the hit recoils before the hit is forwarded.
		if(isSpider) {
			StartCoroutine(Knocked());
		}
		if(isMainHead) {
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/acube"),Menuu.soundLevel/10f); // once a hit: a part passes its hits on to here
			if(!dying) {
				GetComponent<NetworkView>().RPC("TDTEXT",RPCMode.Others,i);
				hp-=i;
				if(hp <= 0) {
					DropItems();
					dying = true;
					GetComponent<NetworkView>().RPC ("Hide",RPCMode.All);
					StartCoroutine(Die());
				}
			}
		} else {
			mainHead.SendMessage("TD",pack);
		}
	}

	[RPC]
	void Hide () {
		dying = true;
		transform.position = new Vector3(transform.position.x,transform.position.y,-500);
		// A spider has no segments to hide here; others push segments 1 and 2.
		if(!isSpider) {
			for(int i = 1 ; i < 3; i++) {
				wormPart[i].transform.position=new Vector3(wormPart[i].transform.position.x,wormPart[i].transform.position.y,-500);
			}
		}
	}

	[RPC]
	void TDTEXT (int i) {
		GameObject g = (GameObject)Instantiate(Resources.Load("txt"),transform.position,Quaternion.Euler(0,0,0));
		g.SendMessage("Init",i);
	}

	IEnumerator Die () {
		yield return new WaitForSeconds(0.5f);
		transform.position = new Vector3(transform.position.x,transform.position.y,-500);

		// Segments and orbs go to (-500,-500,-500), not just to z -500.
		for(int i = 1; i < 3; i++) {
			if(wormPart[i]) {
				wormPart[i].transform.position = new Vector3(-500,-500,-500);
			}
		}

		for(int i = 0; i < orb.Length; i++) {
			if(orb[i] != null) {
				orb[i].transform.position = new Vector3(-500,-500,-500);
			}
		}

		yield return new WaitForSeconds(2);

		// The orbs are network-destroyed here, 2 s later, before the worm teardown starts.
		for(int i = 0; i < orb.Length; i++) {
			if(orb[i]) {
				Network.RemoveRPCs(orb[i].GetComponent<NetworkView>().viewID);
				Network.Destroy(orb[i].gameObject);
			}
		}

		wormDisassemble.SendMessage("Die");
	}

	void Exile () {
		// Spiders destroy only themselves here.
		if(!isSpider) {
			for(int i = 1 ; i < 3; i++) {
				if(wormPart[i]) {
					Network.RemoveRPCs(wormPart[i].GetComponent<NetworkView>().viewID);
					Network.Destroy(wormPart[i].gameObject);
				}
			}
			for(int i = 0; i < orb.Length; i++) {
				if(orb[i]) {
					Network.RemoveRPCs(orb[i].GetComponent<NetworkView>().viewID);
					Network.Destroy(orb[i].gameObject);
				}
			}
		}
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}

	/// <summary>
	/// Each 5 s cycle waits 4 s, drops an orb, runs at speed 20 for 1 s, drops another orb and
	/// returns to 15. The orbs counter never resets, so the eighth orb comes at 20 s and later
	/// cycles only change speed.
	/// </summary>
	IEnumerator Boost () {
		while(true) {
			yield return new WaitForSeconds(4);
			if(orbs < orb.Length) {
				orb[orbs] = (GameObject)Network.Instantiate(Resources.Load("haz/scarabOrb"),transform.position,Quaternion.identity,0);
				orbs+=1;
			}

			speed = 20;
			yield return new WaitForSeconds(1);
			if(orbs < orb.Length) {
				orb[orbs] = (GameObject)Network.Instantiate(Resources.Load("haz/scarabOrb"),transform.position,Quaternion.identity,0);
				orbs+=1;
			}
			speed = 15;
		}
	}

	void DropItems () {
		print("exp is " + exp);
		// The item data goes to all peers and is buffered for later joiners; the item appears at
		// the scarab itself.
		int[] drop = new int[8]{51,Random.Range(100,601),0,0,0,0,0,0};
		GameObject g = (GameObject)Network.Instantiate(Resources.Load("i"),t.position,Quaternion.identity,0);
		g.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered,drop);
		// Same greedy split as before: 250 gives twelve exp4 (down to 10), one exp1 and five exp0.
		while(exp>0) {
			if(exp-20>0) {
				exp-=20;
				Network.Instantiate(Resources.Load("exp/exp4"),t.position,Quaternion.identity,0);
			} else if (exp-15 > 0) {
				exp-=15;
				Network.Instantiate(Resources.Load("exp/exp3"),t.position,Quaternion.identity,0);
			} else if (exp-10 > 0) {
				exp-=10;
				Network.Instantiate(Resources.Load("exp/exp2"),t.position,Quaternion.identity,0);
			} else if (exp-5 > 0) {
				exp-=5;
				Network.Instantiate(Resources.Load("exp/exp1"),t.position,Quaternion.identity,0);
			} else {
				exp--;
				Network.Instantiate(Resources.Load("exp/exp0"),t.position,Quaternion.identity,0);
			}
		}
	}

	/// <summary>
	/// Works like a death without drops; Die still removes the orbs.
	/// </summary>
	void Wipe () {
		if(Network.isServer) {
			if(isMainHead) {
				if(!dying) {
					dying = true;
					GetComponent<NetworkView>().RPC ("Hide",RPCMode.All);
					StartCoroutine(Die());
				}
			}
		}
	}

}
