/*
 * A networked enemy whose damage, knockback and drops are settled on the server. Initialize stores
 * the stats and freezes physics on clients. A hit arrives as TD, which plays effects on every
 * peer, applies knockback and subtracts health. At zero health the server spawns experience orbs
 * and items, broadcasts Die to hide the enemy and count the kill, then Exile destroys it 3 s
 * later. Eggs destroy themselves on contact, and a slugmother bursts and spawns once on its first
 * hit.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	public int[] drops = new int[4];
	
	public bool isShroom, isGlibglob, isSlugmother;
	public AudioClip enemyHit;
	public bool isEgg = false;
	public bool dontUseTrigger;
	public bool observing;
	public GameObject b, e;
	[HideInInspector]
	public bool canKnockback, isBoss, isFlying, initialized = false;
	public GameObject target;
	[HideInInspector]
	public Transform t;
	[HideInInspector]
	public Rigidbody r;
	[HideInInspector]
	public int hp;
	private int maxhp, exp, credits;
	private int atk;
	
	[HideInInspector]
	public bool dying;
	[HideInInspector]
	public NetworkR2 networkR2;

	public GameObject[] trig = new GameObject[2];

	[HideInInspector]
	public bool knocking;
	private float height;
	[HideInInspector]
	public bool dead;
	private bool slugmothered;
	public GameObject slugLarvae, slugEgg;

	public void Initialize(int hp, int atk, int exp, int[] drops, int credits)
	{
		t = transform;
		r = GetComponent<Rigidbody> ();
		observing = true;
		maxhp = hp;
		this.hp = maxhp;
		this.atk = atk;
		this.exp = exp;
		this.drops = drops;
		this.credits = credits;

		// The collider must be a BoxCollider; height is half its local y size.
		BoxCollider bc = (BoxCollider)gameObject.GetComponent<Collider>();
		height = bc.size.y * 0.5f;
		initialized = true;
		if (Network.isServer) {
			if (!dontUseTrigger) {
					StartCoroutine (TriggerAlternate ());
			}
		} else {
			// Only the server simulates the enemy; clients keep a kinematic, gravity-free body.
			r.useGravity = false;
			r.isKinematic = true;
		}
	}

	void K(float x)
	{
		if (canKnockback) {
			StartCoroutine (Knockback (x));
		}
	}

	[RPC]
	void aud()
	{
		GetComponent<AudioSource> ().PlayOneShot (enemyHit, Menuu.soundLevel / 10);
	}

	void SpawnSomething()
	{
			int i = Random.Range(0, 100);
			// Range(0, 100) gives 0 to 99, so 95% of the time a sluglord spawns; otherwise an item
			// with id 111, 112 or 113 drops.
			if(i < 95)
				Network.Instantiate((GameObject)Resources.Load("e/sluglord"), t.position, Quaternion.identity, 0);
			else
			{
				int[] temparray = new int[]{Random.Range(111, 114),0,0,0,0,0,0,0};
				GameObject g = (GameObject)Network.Instantiate(Resources.Load("i"), t.position, Quaternion.identity, 0);
				g.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[]{temparray});
			}
	}

	[RPC]
	void SlugBurst()
	{
		slugEgg.GetComponent<Renderer> ().material = (Material)Resources.Load ("mat/slugBurst");
		slugLarvae.SetActive (false);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/slugBurst"),Menuu.soundLevel/10);
		Instantiate (Resources.Load ("eggBurst"), t.position, Quaternion.identity);
	}


	[RPC]
	public void TD(float[] msg)
	{
		// Once dying is set, later hits do nothing, so drops and Die run only once.
		if (!dying && Network.isServer)
		{
			if(isSlugmother && !slugmothered)
			{
				slugmothered = true;
				GetComponent<NetworkView>().RPC("SlugBurst", RPCMode.AllBuffered);
				SpawnSomething();
			}

			if(enemyHit != null)
			{
				GetComponent<NetworkView>().RPC ("aud", RPCMode.All);
			}
			int dmg = (int)msg[0];
			float tx = msg[1];
			GetComponent<NetworkView>().RPC ("TDTEXT", RPCMode.All, new object[]{dmg});

			// msg[1] is the attacker's x; the value -100 skips knockback.
			if (canKnockback && tx != -100) {
				StartCoroutine (Knockback (tx));
			}

			hp -= dmg;
			if (hp <= 0)
			{
				DropEXP();
				DropItems();
				dying = true;
				GetComponent<NetworkView>().RPC("Die", RPCMode.All);
				StartCoroutine(Exile());
			}
		}
	}

	void DropItems()
	{
		Item item = new Item (0, 1, 0, 0, 0, new int[3]);
		if (isEgg) {
				item.q = Random.Range (2, 7);
		}
		int[] itemArray;
		GameObject itemObject;

		int x = Random.Range (0, 100);

		// One roll from 0 to 99 picks at most one tier, rarest first: drops[2] below 10, drops[1]
		// below 25, drops[0] below 50. A tier set to 0 falls through, so x = 7 with drops[2] = 0
		// yields drops[1].
		if (drops [2] > 0 && x < 10) {
				// The eight ints are id, q, exp, tier, corrupted and three aspects; they are sent
				// buffered so late joiners build the same item.
				itemArray = new int[8] {drops[2], item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2]};
				itemObject = (GameObject)Network.Instantiate(Resources.Load("i"), t.position, Quaternion.identity, 0);
				itemObject.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[]{itemArray});
		}
		else if (drops [1] > 0 && x < 25) {
			itemArray = new int[8] {drops[1], item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2]};
			itemObject = (GameObject)Network.Instantiate(Resources.Load("i"), t.position, Quaternion.identity, 0);
			itemObject.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[]{itemArray});
		}
		else if (drops [0] > 0 && x < 50) {
			itemArray = new int[8] {drops[0], item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2]};
			itemObject = (GameObject)Network.Instantiate(Resources.Load("i"), t.position, Quaternion.identity, 0);
			itemObject.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[]{itemArray});
		}
		// Credits always drop as id 52, with an amount from 1 to credits - 1, since integer Range
		// excludes the maximum.
		int[] itemArrayC = new int[8] {52, UnityEngine.Random.Range(1, credits), 0, 0, 0, 0, 0, 0};
		GameObject itemObjectC = (GameObject)Network.Instantiate (Resources.Load ("i"), t.position, Quaternion.identity, 0);
		itemObjectC.GetComponent<NetworkView> ().RPC ("Init", RPCMode.AllBuffered, new object[]{itemArrayC});
	}

	void DropEXP()
	{
		// Splits exp greedily into orbs worth 20, 15, 10, 5 and 1. Because the comparisons are
		// strict, 27 gives exp4, exp1 and two exp0, while exactly 20 gives exp3 plus five exp0.
		// exp ends at 0.
		while (exp > 0) {
			if(exp-20 > 0)
			{
				exp -= 20;
				Network.Instantiate(Resources.Load ("exp/exp4"), t.position, Quaternion.identity, 0);
			}
			else if(exp-15 > 0)
			{
				exp -= 15;
				Network.Instantiate(Resources.Load ("exp/exp3"), t.position, Quaternion.identity, 0);
			}
			else if(exp-10 > 0)
			{
				exp -= 10;
				Network.Instantiate(Resources.Load ("exp/exp2"), t.position, Quaternion.identity, 0);
			}
			else if(exp-5 > 0)
			{
				exp -= 5;
				Network.Instantiate(Resources.Load ("exp/exp1"), t.position, Quaternion.identity, 0);
			}
			else
			{
				exp --;
				Network.Instantiate(Resources.Load ("exp/exp0"), t.position, Quaternion.identity, 0);
			}
		}
	}

	public void SetTarget(GameObject g)
	{
		target = g;
	}

	[RPC]
	void TDTEXT(int a)
	{
		if(GetComponent<AudioSource>())
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/acube"),Menuu.soundLevel/10);
		if(isGlibglob)
			gameObject.SendMessage("GlibGlob");
		GameObject g = (GameObject)Object.Instantiate(Resources.Load("txt"), transform.position, Quaternion.Euler(0, 0, 0));
		g.SendMessage("Init", a);
	}

	IEnumerator Flash()
	{
		b.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		b.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		b.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		b.SetActive (true);
	}

	private IEnumerator Knockback(float tx) {
		knocking = true;
		observing = false;
		bool wasKinematic = false;
		// A kinematic body ignores velocity, so it is made dynamic for the push and restored
		// afterwards.
		if (r.isKinematic) {
			r.isKinematic = false;
			wasKinematic = true;
		}
		r.velocity = new Vector3(0, 0, 0);
		// Pushes away from the attacker: if tx lies to the right, the enemy goes left at 20
		// units/s, with an upward 2 after the zeroed velocity.
		if (tx > t.position.x) {
			r.velocity = new Vector3 (-20, r.velocity.y+2, 0);
		} else {
			r.velocity = new Vector3 (20, r.velocity.y+2, 0);
		}
		yield return new WaitForSeconds(0.2f);
		knocking = false;
		if(!r.isKinematic)
		{
			r.velocity = new Vector3(0, 0, 0);
		}
		yield return new WaitForSeconds (0.1f);
			observing = true;
		if (wasKinematic) {
			r.isKinematic = true;
		}
		yield return null;
	}

	[RPC]
	public void Die(){
		if(isShroom)
			Camera.main.SendMessage("Bully");
		dead = true;
		Menuu.characterStat [0]++;
		if (isBoss) {
			Menuu.characterStat [9]++;
		}
		// Every peer moves the body far off-screen; the server's Exile destroys it 3 s later.
		t.position = new Vector3 (-400, 400, 0);

	}

	public IEnumerator Exile()
	{
		yield return new WaitForSeconds (3f);
		Network.RemoveRPCs (GetComponent<NetworkView> ().viewID);
		Network.Destroy (gameObject);
	}

	[RPC]
	void AutoDie()
	{
		// Matches a killing TD, but Die is buffered so late joiners also see the enemy gone.
		if (!dying)
		{
			dying = true;
			hp = 0;
			DropEXP();
			DropItems();
			GetComponent<NetworkView>().RPC("Die", RPCMode.AllBuffered);
			StartCoroutine(Exile());
		}
	}

	private IEnumerator TriggerAlternate() {
		while(true)
		{
			if(initialized)
			{
				// trig[1] is active for 0.5 s, then trig[0] for 1 s, a 1.5 s cycle; before
				// initialization the loop only waits 1 s at a time.
				trig[0].SetActive(false);
				trig[1].SetActive(true);
				yield return new WaitForSeconds(0.5f);
				trig[1].SetActive(false);
				trig[0].SetActive(true);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	void OnCollisionEnter(Collision c) {
		// Only the peer that owns the touched object applies damage, so each contact is handled
		// once; a client egg asks the server to run AutoDie.
		if (c.gameObject.layer == 8 && c.gameObject.GetComponent<NetworkView>().isMine) {		
				if (atk > 0) {
					c.gameObject.SendMessage ("TD", atk);
					c.gameObject.SendMessage ("K", t.position.x);
				}
				if (isEgg) {
					if(Network.isServer)
					{
						AutoDie();
					}
					else
					GetComponent<NetworkView>().RPC("AutoDie", RPCMode.Server);
				}
		}

		if (isFlying && c.gameObject.layer == 11) {
			// After touching a layer-11 object once, a flying enemy never collides with that
			// object again.
			Physics.IgnoreCollision (GetComponent<Collider> (), c.gameObject.GetComponent<Collider> ());
		}
	}

	void OnTriggerEnter(Collider c){
		if (Network.isServer) {
				if (c.gameObject.layer == 8 || c.gameObject.layer == 26) {
					// A layer 8 or 26 object entering the trigger becomes the target and starts
					// TriggerAlternate's cycle.
					if(!initialized)
					{
						initialized = true;
					}
					target = c.gameObject;
				}
		}
	}

	void Wipe()
	{
		// Removes the enemy without dropping experience or items.
		if (Network.isServer && !dying) {
			dying = true;
			GetComponent<NetworkView>().RPC("Die", RPCMode.All);
			StartCoroutine(Exile());
		}
	}
}
