/*
 * On the server, two endless coroutines drive this enemy. Charge picks a horizontal direction
 * toward the target and sets jump velocity. Spit puffs the face on every peer through the MakeFace
 * RPC, then spawns a networked projectile aimed at the target and knocks itself back. Update reads
 * dir and charging each frame to push sideways and to cap falling speed. PuffFace raises knocking
 * for its one second, which stops Charge from starting a charge and Update from steering.
 */
using UnityEngine;
using System.Collections;

public class Shroomy2 : EnemyScript {
	/// <summary>
	/// 1 means the target is to the right, 0 to the left, 2 no target; Update only pushes for 1 or
	/// 0.
	/// </summary>
	private int dir = 2;
	public GameObject face;
	public Material s2;
	public Material s1;
	private Renderer faceRenderer;
	private bool charging;
	void Awake () {
		faceRenderer = face.GetComponent<Renderer>();

		b.GetComponent<Animation>()["i"].speed = 1;
		// Only the server runs the AI coroutines; other peers see its effects through RPCs.
		if(Network.isServer) {
			StartCoroutine(Charge());
			StartCoroutine(Spit());
		}
		else {
		}
		drops = new int[]{12,12,22};
		Initialize(80, 5,20, drops, 18);
		networkR2 = (NetworkR2) gameObject.GetComponent("NetworkR2");    
		t.position = new Vector3(t.position.x, t.position.y, .1f);
	}
	[RPC]
	void MakeFace(){
		StartCoroutine(PuffFace());
	}
	
	IEnumerator PuffFace(){
		// Set on every peer, because MakeFace is sent with RPCMode.All.
		knocking = true;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shroomBreath"), Menuu.soundLevel / 10f);
		faceRenderer.material = s2;
		yield return new WaitForSeconds(1);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shroom"), Menuu.soundLevel / 10f);
		faceRenderer.material = s1;
		knocking = false;
		
	}
	IEnumerator Spit(){
		while(true){
			// Random.Range(3,7) with ints yields 3 to 6, so the wait is 1.5 to 3 seconds.
			yield return new WaitForSeconds(Random.Range(3,7)*.5f);
			if(target) {
				GetComponent<NetworkView>().RPC("MakeFace", RPCMode.All);
				// Matches PuffFace's one second, so the shot leaves as the face returns to s1.
				yield return new WaitForSeconds(1);
				if(!target) continue; // the target died or left while it puffed its face
				GameObject p = (GameObject) Network.Instantiate(Resources.Load("proj/shroomProj"), t.position, Quaternion.identity, 0);
				p.SendMessage("EnemySet", target.transform.position, SendMessageOptions.DontRequireReceiver);
				// Recoil away from the target: a target on the right gives x -20, plus 4 added to
				// the current upward speed.
				if(target.transform.position.x > t.position.x){
					r.velocity = new Vector3(-20, r.velocity.y+4, 0);
				}
				else {
					r.velocity = new Vector3(20, r.velocity.y+4, 0);
				}
			}
		}
	}
	[RPC]
	void Au(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shroom"), Menuu.soundLevel/10f);
	}
	IEnumerator Charge(){
		while(true){
			// One cycle is 0.5 s wait, a jump if below the target, 1 s, a second jump only if the
			// target is over 8 units higher, then 0.5 s, so charging stays true for 1.5 s.
			if(target && !knocking) {
				yield return new WaitForSeconds(.5f);
				charging = true;
				float yPower = 15f;
				try {
				if(t.position.y < target.transform.position.y) {
					r.velocity = new Vector3(r.velocity.x, yPower, 0);
				}
				if(target.transform.position.x > t.position.x) {
					dir = 1;
				}
				else {
					dir = 0;
				}
				}
				catch {
					target = null;
				}
				yield return new WaitForSeconds(1);
				try {
				if(t.position.y + 8 < target.transform.position.y) {
					r.velocity = new Vector3(r.velocity.x, yPower, 0);
				}
				} catch {
					target = null;
				}
			} else {
				// No wait here, but the 0.5 s wait below still keeps the loop from spinning.
				dir = 2;
				
			}
			
			yield return new WaitForSeconds(.5f);
			charging = false;
			
			
		}
	}
	void Update () {
		if(Network.isServer) {
			if(target && !knocking && !dead) {
				if(dir == 1){
					if(charging) {
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0,180,0);
						r.velocity = new Vector3(3, r.velocity.y, 0);
					}
					else {
						networkR2.mode = 0;
					}
				}
				else if (dir == 0) {
					if(charging) {
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0,0,0);
						r.velocity = new Vector3(-3,r.velocity.y, 0);
					}
					else {
						networkR2.mode = 0;
					}
				}
				else {
					networkR2.mode = 0;
				}
				
			}
			// A fall faster than 20 is reset to 19.
			if(r.velocity.y < -20f) {
				r.velocity = new Vector3(r.velocity.x, -19, 0f);
			}
			
		}
	}
}
