/*
 * A networked experience orb that only the server moves: Burst flings it for 0.2 s, then it homes
 * on whatever entered its trigger. It is removed after pickup or after 20 s. On the server, pickup
 * credits exp directly; a client asks the server through Set, and only the first claimant receives
 * Success.
 */
using UnityEngine;
using System.Collections;

public class EXPScript : MonoBehaviour {

	public int exp;
	private Transform t;
	private Rigidbody r;
	private bool bursting;
	private float modifier;
	private bool canPickUp;
	private bool pickedUp;
	private GameObject target;
	private Vector3 vdir;
	
	void Awake()
	{
		t = transform;
		r = GetComponent<Rigidbody> ();
		if(Network.isServer)
		{
			StartCoroutine (Dying ());
			StartCoroutine (Burst());
		}
		else if(Network.isClient)
		{
			// Clients run no physics on their copy; only the server moves it.
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	IEnumerator Dying()
	{
		yield return new WaitForSeconds (20);
		// Stops an already collected orb from being exiled and killed a second time.
		if (pickedUp) yield break; // picked up already, and on its way out
		StartCoroutine (Exile ());
		GetComponent<NetworkView> ().RPC ("Die", RPCMode.AllBuffered);
	}

	void Update()
	{
		if (Network.isServer) {
			if (bursting) {
				t.Translate(vdir * Time.deltaTime);
			} else {
				if(canPickUp && target != null)
				{
					Vector3 direction = target.transform.position - t.position;
					direction = new Vector3(direction.x, direction.y, 0);
					direction.Normalize();
					t.Translate(direction*22f*Time.deltaTime);
				}
			}
		}
	}

	void Request()
	{
		if (Network.isServer) {
			if (!pickedUp)
			{
				pickedUp = true;
				Camera.main.SendMessage("AddExp", exp);
				StartCoroutine(Exile());
				GetComponent<NetworkView>().RPC("Die", RPCMode.AllBuffered);
			}
		}else
		{
			GetComponent<NetworkView>().RPC("Set", RPCMode.Server, Network.player);
		}
	}

	[RPC]
	void Set(NetworkPlayer p)
	{
		if (!pickedUp) 
		{
			pickedUp = true;
			GetComponent<NetworkView>().RPC("Success", p);
			StartCoroutine(Exile());
			GetComponent<NetworkView>().RPC("Die", RPCMode.AllBuffered);
		}
		else
		{
				
		}
	}

	IEnumerator Exile()
	{
		yield return new WaitForSeconds (5f);
		Network.RemoveRPCs (GetComponent<NetworkView> ().viewID);
		Network.Destroy (gameObject);
	}

	[RPC]
	void Die()
	{
		// Runs on every peer, late joiners included through the buffer; the far position hides the
		// orb until Exile destroys it.
		transform.position = new Vector3(-100f, -500, 0);
		Menuu.characterStat [2] ++;
		GetComponent<Rigidbody>().isKinematic = true;
	}

	[RPC]
	void Success()
	{
		Camera.main.SendMessage("AddExp", exp);
	}

	IEnumerator Burst()
	{	
		if (Network.isServer) {
			int dir = UnityEngine.Random.Range (0, 2);
			if (dir == 0) {
				modifier = -4;
			} else {
				modifier = 4;
			}
			bursting = true;
			// x is ±4 times an even value from -6 to 6, so -24 to 24 in steps of 8; y is even,
			// from -12 to 12. Modifier 4 with Range 2 gives x = 16.
			vdir = new Vector3 (modifier * UnityEngine.Random.Range (-3, 4)*2, UnityEngine.Random.Range (-6, 7)*2, 0);
		}
		yield return new WaitForSeconds (0.2f);
		bursting = false;
		canPickUp = true;
		GetComponent<Collider> ().enabled = true;
	}

	void OnTriggerEnter(Collider c)
	{
		if (Network.isServer) {
			if (c.gameObject.layer == 8 || c.gameObject.layer == 26) {
				target = c.gameObject;
			}
		}
	}
}
