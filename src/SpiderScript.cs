/*
 * A spider enemy whose server side waits, then charges toward its target in one-second bursts,
 * hopping when the target is higher. Charge sets dir and charging, and Update turns them into
 * velocity and networkR2.mode.
 */
using UnityEngine;
using System.Collections;

public class SpiderScript : EnemyScript {
	
	void Awake () {
		b.GetComponent<Animation>()["a"].speed = 1.5f;
		if(Network.isServer){
			StartCoroutine(Charge());
		}else{
		}
		drops = new int[]{21, 21, 21};
		Initialize(12, 1, 3, drops, 3);
		networkR2 = (NetworkR2) gameObject.GetComponent("NetworkR2");
	}
	
	bool charging = false;
	int dir = 2;

	/// <summary>
	/// With a target, each loop waits 0.5 s, turns charging on and jumps at 30 if the target is
	/// higher. After another 0.5 s it jumps again if still more than 8 units below. After a last
	/// 0.5 s charging turns off, giving a 1.5 s cycle with 1 s of charging.
	/// </summary>
	IEnumerator Charge(){
		while(true){
			if(target){
				yield return new WaitForSeconds(0.5f);
				charging=true;
				float yPower = 30;
				try{
					if(t.position.y < target.transform.position.y){
						r.velocity = new Vector3(r.velocity.x, yPower, 0);
					}
					if(target.transform.position.x > t.position.x){
						dir = 1;
					}else{
						dir = 0;
					}
				}catch{
					target = null;
				}
				yield return new WaitForSeconds(0.5f);
				try{
					if(t.position.y + 8 < target.transform.position.y){
						r.velocity = new Vector3(r.velocity.x, yPower, 0);
					}
				}catch{
					target = null;
				}
			}else{
				dir = 2;
			}
			yield return new WaitForSeconds(0.5f);
			charging=false;
		}
	}

	
	void Update () {
		if(Network.isServer){
			if(target && !knocking && !dead){
				if(dir == 1){
					if(charging){
						networkR2.mode = 1;
						e.transform.rotation = Quaternion.Euler(0, 180, 0);
						r.velocity = new Vector3(6, r.velocity.y, 0);
					}else{
						networkR2.mode = 0;
					}
				}else if(dir == 0){
					if(charging){
						networkR2.mode = 1;
						e.transform.rotation = Quaternion.Euler(0, 0, 0);
						r.velocity = new Vector3(-6, r.velocity.y, 0);
					}else{
						networkR2.mode = 0;
					}
				}else{
					networkR2.mode = 0;
				}
			}
			
			// Caps fall speed: anything below -20 is reset to -19.
			if(r.velocity.y < -20){
				r.velocity = new Vector3(r.velocity.x, -19, 0);
			}
		}
		
		
	}
	
}
