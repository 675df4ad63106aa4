/*
 * Drives one segment of a networked worm. The main head steers and moves on the server, while each
 * segment with a parent lerps after it on every peer. UpdateTarget turns the screen-space
 * direction to the parent or target into a Z rotation, and Update eases toward it. Hits go to
 * mainHead, which alone keeps hp; at zero it drops items, hides the worm through Hide and lets Die
 * hand teardown to wormDisassemble.
 */
using UnityEngine;
using System.Collections;

public class Millipede : MonoBehaviour {

	public GameObject wormDisassemble;
	public GameObject[] wormPart = new GameObject[5];

	public bool isMainHead = false;
	public GameObject mainHead;

	public bool isHead = false;
	public GameObject parent;
	public int exp = 110;

	private Transform target;
	private Vector3 pos;
	private Vector3 dir;
	private float angle;
	private Quaternion targetRotation;
	private bool boosting = false;
	private float speed = 15;
	private int hp = 300;
	private float turnValue;
	private bool dying = false;

	private Rigidbody r;
	private Transform t;


	/// <summary>
	/// Segments with a parent aim on every peer, but a head aims only on the server, which is the
	/// only place heads move.
	/// </summary>
	void Awake () {
		r = GetComponent<Rigidbody>();
		t = transform;

		if(parent) {
			StartCoroutine(UpdateTarget());
		} else {
			if(Network.isServer) {
				StartCoroutine(UpdateTarget());
			}
		}
	}

	/// <summary>
	/// Segments re-aim every 0.1 s to stay close to the one ahead, while heads re-aim only every
	/// 1.5 s.
	/// </summary>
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
				dir = Camera.main.WorldToScreenPoint(target.position) - pos;
			} else {
				dir = pos;
			}

			// Atan2 of the screen delta gives the heading in degrees. For example, a delta of
			// (0,10) yields 90, which points local right straight up.
			angle = Mathf.Atan2 (dir.y,dir.x) * Mathf.Rad2Deg;
			targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);

			// With the integer overload the lerp rate is 2 to 5 per second, drawn again at each
			// re-aim.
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
					transform.position = Vector3.Lerp (transform.position,parent.transform.position,3f*Time.deltaTime);
				}

			} else {

				if(Network.isServer) {
					
					// set rotation
					if(! boosting) {
						transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation,turnValue*Time.deltaTime);
					}
					
					// movement
					if(! parent) {
						transform.Translate(Vector3.right*speed*Time.deltaTime);
					} else {
						transform.position = Vector3.Lerp (transform.position,parent.transform.position,0.3f*Time.deltaTime);
					}
					
				}

			}
		}
	}

	[RPC]
	void TD(float[] pack) {
		// The first entry of pack is the damage, with any fraction dropped.
		int i = (int)pack[0];

		if(isMainHead) {
			if(!dying) {
				// Shows the damage number on the other peers, while hp changes only here.
				GetComponent<NetworkView>().RPC("TDTEXT",RPCMode.Others,i);
				hp-=i;
				if(hp <= 0) {
					// Later hits find dying set and are ignored, so drops happen once.
					dying = true;
					DropItems();
					GetComponent<NetworkView>().RPC ("Hide",RPCMode.All);
					StartCoroutine(Die());
				}
			}
		} else {
			// Segments hold no hp and pass the whole pack to the main head.
			mainHead.SendMessage("TD",pack);
		}
	}

	void DropItems () {
		print("exp is " + exp);
		int[] drop = new int[8]{52,Random.Range(50,200),0,0,0,0,0,0};
		GameObject g = (GameObject)Network.Instantiate(Resources.Load("i"),MenuScript.player.transform.position,Quaternion.identity,0);
		g.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered,drop);
		// Spends exp on the largest orb that still leaves some over. For example, 110 gives five
		// exp4 (down to 10), one exp1 (down to 5) and five exp0, which is 11 objects.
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

	[RPC]
	void Hide () {
		dying = true;
		// Moves the head and segments 1 to 6 to z -500 on every peer, keeping x and y; actual
		// destruction comes later.
		transform.position = new Vector3(t.position.x,t.position.y,-500);
		for(int i = 1; i < 7; i++) {
			wormPart[i].transform.position = new Vector3(t.position.x,t.position.y,-500);
		}
	}

	void K () {
		return;
	}

	[RPC]
	void TDTEXT (int i) {
		GameObject g = (GameObject)Instantiate(Resources.Load("txt"),transform.position,Quaternion.Euler(0,0,0));
		g.SendMessage("Init",i);
	}

	/// <summary>
	/// Repeats the push for the head after 0.5 s and for the present segments after 1.5 s. After 3
	/// more seconds it hands teardown to wormDisassemble.
	/// </summary>
	IEnumerator Die () {
		yield return new WaitForSeconds(0.5f);
		transform.position = new Vector3(t.position.x,t.position.y,-500);
		yield return new WaitForSeconds(1);

		for(int i = 1; i < 7; i++) {
			if(wormPart[i]) {
				wormPart[i].transform.position = new Vector3(wormPart[i].transform.position.x,wormPart[i].transform.position.y,-500);
			}
		}

		yield return new WaitForSeconds(3);
		wormDisassemble.SendMessage("Die");

	}

	/// <summary>
	/// Clears each object's buffered RPCs before destroying it over the network, so joining peers
	/// don't replay calls for objects that are gone.
	/// </summary>
	void Exile () {
		for(int i = 1; i < 7; i++) {
			Network.RemoveRPCs(wormPart[i].GetComponent<NetworkView>().viewID);
			Network.Destroy(wormPart[i].gameObject);
		}
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	
	/// <summary>
	/// For 0.2 s speed rises from 15 to 25 and steering is frozen.
	/// </summary>
	IEnumerator Boost () {
		boosting = true;
		speed = 25;
		yield return new WaitForSeconds(0.2f);
		speed = 15;
		boosting = false;
	}

	/// <summary>
	/// Removes a live worm as a death does, but skips DropItems, so no item or exp spawns.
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
