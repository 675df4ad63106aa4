/*
 * Drives a networked droid that, on its owning peer only, hovers near its player and, once
 * activated, moves to a point and strikes resources there. Update drifts toward a random offset
 * above the player, which RandomizeTarget re-picks on a timer, or toward the activation point.
 * Activate starts Gather, whose collider toggling lets OnTriggerEnter fire again. Each hit resets
 * the idle counter that CheckToBeDone uses to deactivate the droid.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class DroidScript : MonoBehaviour {

	public int id, miningLevel, gatheringLevel, woodcuttingLevel;
	public GameObject e;
	[HideInInspector]
	public Transform player;
	private Transform t;
	private float y, x;
	private bool randomizing, activated, exiling;
	private Vector3 mousePos;
	private Ray ray;//Ray
	private RaycastHit hit;
	private BoxCollider bc;
	private bool animating;
	private int idleCounter;
	private GameScript gameScript;
	private bool checking;


	
	void Awake()	{
		gameScript = (GameScript)Camera.main.GetComponent("GameScript");
		// t and bc are set only on the owning peer, so Activate and Gather must only run there.
		if(GetComponent<NetworkView>().isMine)
		{
			t = transform;
			bc = (BoxCollider)gameObject.GetComponent("BoxCollider");
		}
		transform.parent = null;
		StartCoroutine(CheckToBeDone());
	}

	/// <summary>
	/// Polls every 0.5 s; three polls while activated with no hit between them (about 1.5 s) clear
	/// gameScript.activated[id] and deactivate the droid.
	/// </summary>
	private IEnumerator CheckToBeDone()
	{
		checking = true;
		while(gameObject.activeSelf)
		{
		yield return new WaitForSeconds(0.5f);
		if(activated)
		{
			idleCounter ++;
			if(idleCounter >= 3)
			{
				idleCounter = 0;
				gameScript.activated[id] = false;
				Deactivate();
			}
		}
		else
		{
			idleCounter = 0;
		}
		}
		checking = false;
	}

	[RPC]
	void Anim()
	{
		e.GetComponent<Animation>().Play();
	}

	void Init()
	{

	}

	void OnDisable()
	{
		// Disabling the object stops its coroutines, so clearing the flag lets OnEnable restart
		// CheckToBeDone.
		checking = false;
	}

	void OnEnable()
	{
		if (GetComponent<NetworkView> ().isMine) {
				StartCoroutine (RandomizeTarget ());
			if(!checking)
			StartCoroutine(CheckToBeDone());
			else
			{
				
			}
		}
	}
	
	private IEnumerator RandomizeTarget()
	{
		while (true) 
		{
			// Integer Random.Range(1, 4) gives 1 to 3, so a new hover offset is requested every
			// 0.5, 1 or 1.5 s.
			yield return new WaitForSeconds(UnityEngine.Random.Range(1, 4)*0.5f);
			randomizing = false;
		}
	}

	void Activate(Vector3 v)
	{
		mousePos = v;
		t.parent = null;
		mousePos = new Vector3 (mousePos.x, mousePos.y, 0);
		activated = true;
		StartCoroutine(Gather ());
		GetComponent<NetworkView> ().RPC ("AnimOff", RPCMode.All);
	}

	[RPC]
	void AnimOn()
	{
		animating = true;
	}

	[RPC]
	void AnimOff()
	{
		animating = false;
	}

	void Deactivate()
	{
		activated = false;
		GetComponent<NetworkView> ().RPC ("AnimOff", RPCMode.All);
	}

	IEnumerator Gather()
	{
		while (true) {
			if (!activated)
					break;
			yield return new WaitForSeconds(0.4f);


			// Each re-enable gives Unity a fresh trigger entry for whatever still overlaps, so a
			// hit can land every 0.8 s; the loop ends at the first check after activated turns
			// false.
			bc.enabled = !bc.enabled;

		}
	}

	[RPC]
	void Exile()
	{
		exiling = true;
		StartCoroutine(DieReal());
	}

	/// <summary>
	/// After 5 s, clears this view's buffered RPCs so late joiners don't replay them, then destroys
	/// the object on all peers.
	/// </summary>
	IEnumerator DieReal()
	{
		yield return new WaitForSeconds(5f);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}

	void SetStats(int[] st)
	{
		miningLevel = st [0];
		gatheringLevel = st [1];
		woodcuttingLevel = st [2];
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 10 && activated) {
			if(GetComponent<NetworkView>().isMine)
			{

				string target =  c.gameObject.name ;

					// A level of 0 skips that resource. The server applies the hit directly and a
					// client forwards it to the server; every peer plays the strike animation.
					if(miningLevel > 0 && target == "ore")
				{
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ore"),Menuu.soundLevel/10);
					idleCounter = 0;
					if(Network.isServer)
					c.gameObject.SendMessage("Hit", miningLevel);
					else
					c.gameObject.GetComponent<NetworkView>().RPC ("Hit", RPCMode.Server, miningLevel);
					
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}

				if(gatheringLevel > 0 && target == "plant")
				{
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plant"),Menuu.soundLevel/10);
					if(Network.isServer)
						c.gameObject.SendMessage("Hit", gatheringLevel);
					else
						c.gameObject.GetComponent<NetworkView>().RPC ("Hit", RPCMode.Server, gatheringLevel);
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}

				if(woodcuttingLevel > 0 && target == "tree")
				{
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/tree"),Menuu.soundLevel/10);
					if(Network.isServer)
						c.gameObject.SendMessage("Hit", woodcuttingLevel);
					else
						c.gameObject.GetComponent<NetworkView>().RPC ("Hit", RPCMode.Server, woodcuttingLevel);
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}

				// Bug spots have no level check and take woodcuttingLevel as the hit strength.
				if(target == "bugspot")
				{
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/netSwing"),Menuu.soundLevel/10);
					if(Network.isServer)
						c.gameObject.SendMessage("Hit", woodcuttingLevel);
					else
						c.gameObject.GetComponent<NetworkView>().RPC ("Hit", RPCMode.Server, woodcuttingLevel);
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}
			}
		}
	}

	void Update () {
		if (player && GetComponent<NetworkView> ().isMine) {
			if (!activated) {
				if (!randomizing) {
					randomizing = true;
					// x runs from -3.5 to 3.5 and y from 2.1 to 4.2 in 0.7 steps; Range results 2
					// and 4 place the droid 1.4 right of and 2.8 above the player.
					x = UnityEngine.Random.Range(-5, 6)*0.7f;
					y = UnityEngine.Random.Range(3, 7)*0.7f;
				}
				
				Vector3 target = new Vector3 (player.position.x + x, player.position.y + y, 0);
				// Lerping by 2·deltaTime closes a fixed share of the gap each frame, so the droid
				// eases in; the activated branch uses double the rate.
				t.position = Vector3.Lerp (t.position, target, 2f * Time.deltaTime);
			}
			else
			{
				t.position = Vector3.Lerp(t.position, mousePos, 4f * Time.deltaTime);
			}
		}
	
	}
}
