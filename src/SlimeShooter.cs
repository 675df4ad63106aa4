using UnityEngine;
using System.Collections;

public class SlimeShooter : MonoBehaviour {
	public GameObject b;
	private bool shooting;
	private GameObject target;
	void OnTriggerEnter(Collider c) {
		// only the server shoots, one volley at a time
		if(c.gameObject.layer == 8 && Network.isServer && !shooting) { // Player is in Sight!
			shooting = true;
			target = c.gameObject;
			ReadyShoot();
		}
	}
	[RPC]
	void A() {
		b.GetComponent<Animation>().Play();
	}
	void ReadyShoot() { // Ready the shot subroutine
		shooting = true;
		GetComponent<NetworkView>().RPC("A", RPCMode.All);
		StartCoroutine(Shoot());
	}
	
	IEnumerator Shoot() {
		yield return new WaitForSeconds(.5f);
		// a target destroyed during the wind-up gets no ball
		if(target) { // target hasn't died during animation, so shoot!
			GameObject ball = (GameObject) Network.Instantiate(Resources.Load("haz/slimeball"), transform.position, Quaternion.identity, 0);
				ball.SendMessage("Set", target);
		}
		yield return new WaitForSeconds(3f);
		shooting = false;
		// it shoots again every 3.5 seconds while the player is within 25 units across; otherwise
		// it waits for a new entry
		if(target && Mathf.Abs(target.transform.position.x - transform.position.x) < 25f) {
			ReadyShoot(); // Shoot again after 3 seconds if the player is still in range
		}
	}
	
	
}
