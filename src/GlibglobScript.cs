/*
 * Implements a ground enemy whose server-only Behavior loop turns it to face the other way every
 * 1.0–1.8 seconds after enabling gravity. Update, also server-only, maps the moving and yawning
 * flags to a networkR2 mode. While moving and not knocked back, it walks at 2 units per second in
 * the facing direction.
 */
using UnityEngine;
using System.Collections;

public class GlibglobScript : EnemyScript {
	public Material head1;
	public Material head2;
	bool moving;
	bool yawning;
	public GameObject head;
		void Awake()
	{
		networkR2 = (NetworkR2) gameObject.GetComponent("NetworkR2");
		b.GetComponent<Animation>()["i"].layer = 0;
		drops = new int[3] { 21,21,0 };
		Initialize(15,0,4,drops,0);
		if(Network.isServer)
		{
			StartCoroutine(Behavior());
		}
	}
	[RPC]void aud1()
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/glibglob"),Menuu.soundLevel/10);
	}
	private void GlibGlob()
	{
		StartCoroutine(GlibGlob2());
	}
	/// <summary>
	/// Swaps the head material to head2, head1, head2 and back to head1 over half a second.
	/// </summary>
	private IEnumerator GlibGlob2()
	{
		print("GLIBGLOBBING");
		head.GetComponent<Renderer>().material = head2;
		yield return new WaitForSeconds(0.2f);
		head.GetComponent<Renderer>().material = head1;
		yield return new WaitForSeconds(0.1f);
		head.GetComponent<Renderer>().material = head2;
		yield return new WaitForSeconds(0.2f);
		head.GetComponent<Renderer>().material = head1;
		
	}
	private IEnumerator Behavior()
	{
		yield return new WaitForSeconds(1);
		r.useGravity = true;
		while(true)
		{
			// Random.Range(5,10) on ints returns 5–9, so the wait is 1.0–1.8 s.
			yield return new WaitForSeconds(Random.Range(5,10)* 0.2f);
			// Euler(0,180,0) has a quaternion y of 1 and Euler(0,0,0) has 0, so this test tells
			// the two facings apart. Update uses the same test to pick +2 or −2 x velocity.
			if(e.transform.rotation.y > 0)
			{
				e.transform.rotation = Quaternion.Euler(0,0,0);
			}
			else
			{
				e.transform.rotation = Quaternion.Euler(0,180,0);
			}
			
		}
	}
	void Update()
	{
		if(Network.isServer)
		{
			
			if(moving && !knocking)
			{
				networkR2.mode = 5;
				if(e.transform.rotation.y > 0)
				{
					r.velocity = new Vector3(2,r.velocity.y,0);
				}
				else
				{
					r.velocity = new Vector3(-2,r.velocity.y,0);
				}
				
			}
			else if(yawning)
			{
				networkR2.mode = 1;
			}
			else
			{
				networkR2.mode = 0;
			}
		}
	}
}
