/*
 * An enemy that keeps dashing straight at its target while the target stays within 40 horizontal
 * units. Attack sets the timing and direction, and Update applies the velocity each frame unless
 * knocked back.
 */
using UnityEngine;
using System.Collections;

public class Sploopy : EnemyScript {
	
	
	
	// Use this for initialization
	void Awake () {
		drops = new int[]{12, 12, 12};
		Initialize(40, 4, 20, drops, 15);
	}
	
	bool attacking = false;
	Vector3 dir;
	bool moving = false;
	float spd;

	// Update is called once per frame
	void Update () {
		if(target){
			if(Mathf.Abs(target.transform.position.x - t.position.x) < 40){
				if(!attacking){
					attacking = true;
					StartCoroutine(Attack());
				}
			}else{
				target = null;
				r.velocity = new Vector3(0,0,0);
			}
		}
		if(moving && !knocking){
			r.velocity = dir*spd;
		}
	}
	
	/// <summary>
	/// Faces the target, then dashes along the normalized direction at 7 units/s for 1.5 s,
	/// covering about 10.5 units. It waits 1 s before clearing attacking, which lets Update start
	/// the next dash.
	/// </summary>
	IEnumerator Attack(){
		if(target.transform.position.x > t.position.x){
			e.transform.rotation = Quaternion.Euler(0, 180, 0);
		}else{
			e.transform.rotation = Quaternion.Euler(0, 000, 0);
		}
		spd = 7;
		dir = target.transform.position - t.position;
		dir.Normalize();
		moving = true;
		yield return new WaitForSeconds(1.5f);
		moving = false;
		yield return new WaitForSeconds(1f);
		attacking = false;
	}
}
