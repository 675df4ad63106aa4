/*
 * While a target is within 40 horizontal units, Update starts one Attack at a time; a farther
 * target is dropped and the body stopped. Attack sets a short lunge that Update applies as
 * velocity unless knocking.
 */
using UnityEngine;
using System.Collections;

public class SlugmotherScript : EnemyScript {
	private bool attacking;
	private Vector3 dir;
	private bool moving;
	private float spd;
	void Awake () {
		drops = new int[]{21,22,0};
		Initialize(50, 2,7, drops, 5);
	}
	void Update () {
		if(target) {
			if(Mathf.Abs(target.transform.position.x - t.position.x) < 40){
				if(!attacking) {
					attacking = true;
					StartCoroutine(Attack());
				}
			}
			else {
				target = null;
				r.velocity = new Vector3(0, 0, 0);
			}
		}
		if(moving && !knocking) {
			r.velocity = dir * spd;
		}
	}
	IEnumerator Attack(){
		if(target.transform.position.x > t.position.x) {
			e.transform.rotation = Quaternion.Euler(0,180,0);
		}
		else {
			e.transform.rotation = Quaternion.Euler(0,0,0);
		}
		spd = 2;
		
		// The full 3D difference is used, so the lunge follows vertical offset too.
		dir = target.transform.position - t.position;
		
		dir.Normalize();
		moving = true;
		// Integer Random.Range(2,5) gives 2 to 4, so the lunge lasts 0.2 to 0.4 seconds.
		yield return new WaitForSeconds(Random.Range(2,5)*.1f);
		moving = false;
		yield return new WaitForSeconds(.5f);
		attacking = false;
	}
}
