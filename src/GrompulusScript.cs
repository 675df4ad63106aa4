/*
 * Implements an enemy driven by two loops. A server-only Shoot coroutine fires a networked egg
 * every 2 seconds at a target within 10 units on both x and y. Update dashes the enemy toward a
 * target within 40 units on x. The shooting flag set by Shoot makes Update replace the dash
 * velocity with a slow retreat from the target.
 */
using UnityEngine;
using System.Collections;

public class GrompulusScript : EnemyScript {
	bool attacking = false;
	public GameObject egg;
	Vector3 dir;
	bool moving;
	float spd;
	bool shooting;
	GameObject p;
	void Awake()
	{
		drops = new int[3] { 21,21,22 };
		Initialize(21,2,7,drops,5);
		networkR2 = (NetworkR2) gameObject.GetComponent("NetworkR2");
		if(Network.isServer)
		{
			StartCoroutine(Shoot());
		}
	}
	[RPC]void Au()
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/slugShot"),Menuu.soundLevel/10);
	}
	private IEnumerator Shoot()
	{
		while(true)
		{
			yield return new WaitForSeconds(2);
			if(target)
			{
				if(Mathf.Abs(target.transform.position.x - t.position.x) <= 10 && Mathf.Abs(target.transform.position.y - t.position.y) <= 10)
				{
					shooting = true;
					r.velocity = new Vector3(0,0,0);
					networkR2.mode = 1;
					// The target position is captured before the half-second windup, so the egg
					// aims where the target stood then.
					Vector3 targetPos = target.transform.position;
					yield return new WaitForSeconds(0.5f);
					GetComponent<NetworkView>().RPC("Au",RPCMode.All);
					p = (GameObject) Network.Instantiate(egg,t.position,Quaternion.identity,0);
					// DontRequireReceiver stops the call from raising an error when the egg has no
					// EnemySet handler.
					p.SendMessage("EnemySet",targetPos,SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(0.5f);
					shooting = false;
				}
			}
			

		}
	}
	void Update()
	{ if(target)
		{
		if(Mathf.Abs(target.transform.position.x - t.position.x) < 40)
		{
		
			if(!attacking)
			{
				attacking = true;
				StartCoroutine(Attack());
			}
		}
		else
		{
			target = null;
			r.velocity = new Vector3(0,0,0);
		}
		}
		// The target may have just been cleared above. The shooting branch rechecks target so it
		// never reads one that is gone.
		if(moving && !knocking  && !shooting)
		{
			r.velocity = dir * spd;
		}
		else if(shooting && target&& !knocking)
		{
			// Pointing from the target to this enemy with z zeroed makes it back away in the x–y
			// plane at speed 1 while shooting.
			Vector3 dir2 = t.position - target.transform.position;
			dir2.z = 0;
			dir2.Normalize();
			r.velocity = dir2 * 1;
		}
	
	}
   private IEnumerator Attack()
	{
		if(target.transform.position.x > t.position.x)
		{
			e.transform.rotation = Quaternion.Euler(0,180,0);
		}
		else
		{
			e.transform.rotation = Quaternion.Euler(0,0,0);
		}
		spd = 6;
		dir = target.transform.position - t.position;
		dir.Normalize();
		moving = true;
		// Random.Range(2,5) gives 2–4, so the dash lasts 0.2–0.4 s. A 0.5 s pause follows before
		// attacking clears and Update can start another dash.
		yield return new WaitForSeconds(Random.Range(2,5) * 0.10f);
		moving = false;
		yield return new WaitForSeconds(0.5f);
		attacking = false;
	}
}
