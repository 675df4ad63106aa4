/*
 * On the server the ball moves straight toward where its target stood when Set ran. After 5
 * seconds it pops on every peer, moves far away, and is then destroyed together with its buffered
 * RPCs. It stays still until Set is called.
 */
using UnityEngine;
using System.Collections;
public class Slimeball : MonoBehaviour { //the ball shot from SlimeShooter, flies toward given object and destoy

	public GameObject b;
	private Vector3 dir;
	private GameObject target;
	private Transform t;
	private bool dead;
	private bool moving;
	private float speed;
	
	void Awake(){
		t = transform;
	}
	void Update() {
		if(Network.isServer && moving && !dead) {
			t.Translate(dir*speed*Time.deltaTime);
		}
	}
	void Set(GameObject tar) {
		target = tar;
		dir = target.transform.position - transform.position;
		// Z is zeroed before normalizing, so the unit direction lies in the XY plane.
		dir = new Vector3(dir.x, dir.y, 0);
		dir.Normalize();
		// Integer Random.Range(5,10) gives a speed of 5 to 9.
		speed = Random.Range(5,10);
		moving = true;
		StartCoroutine(Die());
	}
	[RPC]
	void A() {
		b.GetComponent<Animation>().Play("slimeded");
	}
	IEnumerator Die() { //pop!
		yield return new WaitForSeconds(5f);
		dead = true;
		GetComponent<NetworkView>().RPC("A", RPCMode.All);
		yield return new WaitForSeconds(1f);
		transform.position = new Vector3(200,200,200);
		yield return new WaitForSeconds(3);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
		
	}
}
