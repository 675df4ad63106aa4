using UnityEngine;
public class SlimeballHit : MonoBehaviour { //the slimeball's hit, on its prefab beside Slimeball: the local player a flying ball runs into takes its damage and is knocked back from it, and the ball pops there

	public int dmg;

	void OnTriggerEnter(Collider c) {
		Slimeball ball = GetComponent<Slimeball>();
		// disabling the ball on its first pop, and skipping it while it plays slimeded, keeps one
		// ball from hitting twice
		if(ball.enabled && !ball.b.GetComponent<Animation>().IsPlaying("slimeded") && ProjectileScript.HitPlayer(c.gameObject, dmg, transform.position.x)) {
			ball.enabled = false; // pop! it stops, and goes when its time is up
			GetComponent<NetworkView>().RPC("A", RPCMode.All);
		}
	}
}
