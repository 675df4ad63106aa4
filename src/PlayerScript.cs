/*
 * Drives one networked player character. The owning client reads input in Update, moves the
 * Rigidbody, finds ground and walls by raycasts, and starts short coroutines for jumps, dashes,
 * phasing, attacks and interaction. Copies owned by other machines are made kinematic in Awake and
 * skip Update's input handling, so they only react to RPCs. Most actions run locally and then send
 * an RPC so other machines spawn their own copy of the projectile or effect, while turrets,
 * staves, lightning and gadgets go through Network.Instantiate on the server. Group travel is
 * counted on the server in MenuScript.playersReady and GameScript.teleporter, and once the host
 * plus every connection has beamed in, the server starts a mission or broadcasts ReloadLevel.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// Two name labels. SetName writes the same text to both, but the show and hide code in this
	/// class only ever toggles the first.
	/// </summary>
	public TextMesh[] txtName = new TextMesh[2];
	/// <summary>
	/// Raised each time Bubble2 starts a shield. Bubble3 keeps the value it started with, so an
	/// older 20 s timer leaves a newer shield alone.
	/// </summary>
	private int bubbleCounter;
	/// <summary>
	/// Damage the bubble absorbs, taken from Bubble2's fth argument and subtracted in TD.
	/// </summary>
	private int bubbleStat;
	public GameObject bubbleShield;
	/// <summary>
	/// Run speed in units per second. Swiftness2 adds 7 on the owner for 15 s, so 9 becomes 16.
	/// </summary>
	private int spd = 9;
	private bool swiftnessBool;
	public GameObject particleTriple;
	public int jumpValue = 29;
	public GameObject photonBlades;
	public GameObject swiftness;
	/// <summary>
	/// Set by Beam(0) and cleared by Beam(1) on the owner. While it is set, movement input,
	/// attacks, jumps and dash velocity are all skipped.
	/// </summary>
	private bool beaming;
	private bool usingItem;
	/// <summary>
	/// Three droid slots whose on and off state is held in activated. ActivateDroid indexes both
	/// arrays, so its argument must be 0 to 2.
	/// </summary>
	private GameObject[] droid = new GameObject[3];
	private bool[] activated = new bool[3];
	private int maxJumps = 3;
	public GameObject levelup,
	attackCube2,
	particleColossus;
	/// <summary>
	/// Static, so one value is shared by every player object in the process. Interact cases 16 and
	/// 53 and Revive send their messages to it.
	/// </summary>
	public static GameObject curInteractObj;
	public bool immobile;
	public static Transform missionTarget;
	public GameObject projectileMaker;
	public Transform shot;
	public static GameObject mCamera;
	public GameObject attackCube,b,e,trigObj;
	private PlayerTrigger trigger;
	public GameObject w,weaponObj,offhandObj,headObj,hairObj,helmObj,bodyObj,legObj,arm1Obj,arm2Obj;
	private bool canAttack;
	private Transform t;
	private Rigidbody r;
	private bool jumping,grounded,trickFlipping,phasing;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 realPosition;
	private Quaternion realRotation;
	private PlayerTrigger playerTrigger;
	private int curNPC;
	private bool interacting,canInteract,savage,triple;
	/// <summary>
	/// Scene index read once in Awake. Because the object survives scene loads, it keeps that first
	/// value, and the fall recovery in Update only applies when it is 0.
	/// </summary>
	private int lastScene;
	private NetworkPlayerN networkPlayerN;
	private GameScript gameScript;
	/// <summary>
	/// Static, so every player object in this process shares one flag. While it holds, Update pins
	/// the owner in place and blocks movement, dashes and jumps.
	/// </summary>
	public static bool beamed;
	private bool startingMission,requesting;
	private GameObject fadeObj;
	private SpawnerScript spawner;
	private bool canInteract2,attacking,takingDamage,knocking;
	/// <summary>
	/// Horizontal speed chosen each frame from spd, halved while attacking.
	/// </summary>
	private int fspd;
	private bool dashing;
	private int jumps;
	private bool wallLeft,wallRight;
	/// <summary>
	/// Clears the chosen NPC id and both interaction flags. Up presses then do nothing until W(0)
	/// sets canInteract again.
	/// </summary>
	void ResetCurNPC(){
		curNPC = 0;
		canInteract = false;
		interacting = false;
	}
	/// <summary>
	/// Hides w. The W(int) overload further down both shows and hides it and also switches
	/// canInteract.
	/// </summary>
	public void W(){
		w.gameObject.SetActive(false);
	}

	/// <summary>
	/// Caches components and keeps the player across scene loads. The local player keeps physics
	/// and caches its PlayerTrigger. A remote copy moves to layer 26, becomes kinematic and has its
	/// trigger object disabled.
	/// </summary>
	void Awake(){
		canAttack = true;
		mCamera = Camera.main.gameObject;
		networkPlayerN = gameObject.GetComponent("NetworkPlayerN") as NetworkPlayerN;
		DontDestroyOnLoad(gameObject);
		lastScene = (Application.loadedLevel);
		t = transform;
		r = GetComponent<Rigidbody>();
		gameScript = Camera.main.gameObject.GetComponent("GameScript") as GameScript;
		spawner = Camera.main.gameObject.GetComponent("SpawnerScript") as SpawnerScript;
		if (GetComponent<NetworkView>().isMine){
			fadeObj = gameScript.fadeObj;
			playerTrigger = trigObj.GetComponent("PlayerTrigger") as PlayerTrigger;
		}
		else {
			gameObject.layer = (26);
			r.isKinematic = (true);
			trigObj.SetActive(false);
		}
		// The ready count is reset whenever any player object wakes, remote copies included.
		MenuScript.playersReady = (0);
		if (MenuScript.selectedMultiplayer){
			if (GetComponent<NetworkView>().isMine){
					print("SETTING NAME");
					// A null name falls back to a default. The buffered RPC means players who join
					// later still receive this name.
					if (Menuu.curName == null){
						Menuu.curName = "Wanderer";
					}
				GetComponent<NetworkView>().RPC("SetName", RPCMode.AllBuffered, Menuu.curName);
			}
		}
		else {
			txtName[0].gameObject.SetActive(false);
		}
	}
	public void UnImmobile(){
		immobile = (false);
	}
	/// <summary>
	/// Clears the interaction, request and travel flags. It leaves beaming and the physics settings
	/// as they are.
	/// </summary>
	void Reset(){
		interacting = (false);canInteract = (false);
		requesting = (false);
		beamed = (false);
		startingMission = (false);
	}
	/// <summary>
	/// After each scene load the owner takes the new scene's GameScript and fade object, zeroes
	/// teleporter counters 0 to 9, and hands itself to the camera through StartCamera.
	/// </summary>
	void OnLevelWasLoaded(){
		if (GetComponent<NetworkView>().isMine){
			gameScript = Camera.main.gameObject.GetComponent("GameScript") as GameScript;
			for (int i = (0); i < 10; i++){
				GameScript.teleporter[i] = (0);
			}
			Camera.main.SendMessage("StartCamera",gameObject);
			fadeObj = gameScript.fadeObj;
		}
	}
	/// <summary>
	/// When a client leaves, the host's own player clears every teleporter count. The threshold in
	/// CheckToProceed depends on the number of connections, which has just changed.
	/// </summary>
	void OnPlayerDisconnected(){
		if (Network.isServer && GetComponent<NetworkView>().isMine){
			for (int i = (0); i < 10; i++){
				GameScript.teleporter[i] = (0);
			}
		}
	}
	/// <summary>
	/// Runs only on the owner, and the whole body is skipped while a mission is starting or a
	/// knockback is active. The forced velocities come first, so velocity set from input later in
	/// the same frame overrides them.
	/// </summary>
	void Update(){
		if (GetComponent<NetworkView>().isMine && !startingMission && !knocking){
			if (beamed){
				// A beamed player is held still every frame.
				r.velocity = (new Vector3(00.0f,0.0f,00.0f));
			}

			// While dashing, vertical speed is forced to 2 every frame. A grounded dash's upward
			// 15 is therefore replaced from the next frame on.
			if (dashing){
				r.velocity = (new Vector3(r.velocity.x,2.0f,0));
			}
			// During the 0.2 s jump window horizontal speed is zeroed here, but a held Left or
			// Right below sets it again in the same frame.
			if (jumping){
				r.velocity = (new Vector3(0.0f,r.velocity.y,0.0f));
			}
			Vector3 down = t.TransformDirection(Vector3.down);
			Debug.DrawRay(transform.position, Vector3.down, Color.green);
			// Ground probe of 1 unit downward against the layer mask. The player counts as
			// grounded only on layer 11, 9 or 23 and with vertical speed below 5, so rising fast
			// past a floor still counts as airborne. Landing resets jumps to 0.
			if (Physics.Raycast(t.position, down, out hit, (1.0f),8391168)){
				if (hit.transform.gameObject.layer == (11) || hit.transform.gameObject.layer == (9) || hit.transform.gameObject.layer == (23)){
						if (r.velocity.y < 5.0f){
						jumps = 0;grounded = (true);Animate(0);
					}
					else {
						grounded = (false);Animate(2);
					}
				}
				else {
					grounded = (false);Animate(2);
				}
			}
			else {
				grounded = (false);Animate(2);
			}
			// Side probes of 0.8 units. A wall on the held side sets horizontal speed to 0 instead
			// of pushing into it.
			if (Physics.Raycast(t.position,Vector3.right,out hit,(0.8f),8391168)){
				wallRight = true;
			}
			else {
				wallRight = false;
			}
			if (Physics.Raycast(t.position,Vector3.left,out hit,(0.8f),8391168)){
				wallLeft = true;
			}
			else {
				wallLeft = false;
			}
			// This probe starts 1.3 above the player and reaches 1 unit down, so it only hits
			// layer 11 between 0.3 and 1.3 above the player's position. Unless the player is
			// phasing, a hit starts TrickFlip.
			Vector3 pos = new Vector3(t.position.x,t.position.y+1.3f,0.0f);
			if (Physics.Raycast(pos,down,out hit,(1.0f),(1 << 11))){
				if (!phasing){
				trickFlipping = (true);StartCoroutine(TrickFlip());
				}
			}

			if (!GameScript.pausing && !GameScript.dead){
				/* pointing */
				if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x){
					e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x,(180.0f),e.transform.rotation.z));}
				else {
					e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x,(0.0f),e.transform.rotation.z));
				}
				/* move */
				if (Input.GetButtonDown("Right")){
					dashing = (false);
				}
				if (Input.GetButtonDown("Left")){
					dashing = (false);
				}

			
				// Speed is halved and truncated while attacking: 9 gives 4, and 16 under swiftness
				// gives 8.
				if (Input.GetButton("Left") && !beamed && !immobile && !dashing && !beaming){
					if (!wallLeft){
						if (attacking){
							fspd = (int)(spd*0.5f);
						}
						else {
							fspd = spd;
						}
						r.velocity = (new Vector3(-fspd,r.velocity.y,0.0f));if (grounded){Animate(1);}
					}
					else {
						r.velocity = (new Vector3(0,r.velocity.y,0.0f));
					}
				}
				if (Input.GetButton("Right") && !beamed && !immobile && !dashing && !beaming){
					if (!wallRight){
						if (attacking){
							fspd = (int)(spd*0.5f);
						}
						else {
							fspd = spd;
						}
						r.velocity = (new Vector3(fspd,r.velocity.y,0.0f));if (grounded){Animate(1);}
					}
					else {
						r.velocity = (new Vector3(0,r.velocity.y,00.0f));
					}
				}
				// Letting go of a direction returns to the idle animation only on the ground and
				// only when not phasing.
				if (Input.GetButtonUp("Left") && !phasing && grounded){Animate(0);}
				if (Input.GetButtonUp("Right") && !phasing && grounded){Animate(0);}
				/* interact */
				if (Input.GetButtonDown("Up") && !immobile && !GameScript.talking){
					w.SetActive(false);
					if (!interacting && canInteract){
						interacting = (true);
						StartCoroutine(Interact(curNPC));
					}
				}
				/* phase */
				if (Input.GetButtonDown("Down") && !immobile && grounded && !phasing){
					phasing = (true);
					StartCoroutine(Phase());
				}
				/* dash left */
				if (Input.GetButtonDown("Dash Left") && !beamed && !immobile){
					if (GameScript.energy > (0)){
						GameScript.energy --;
						gameScript.UpdateEnergy();
						dashing = (true);jumping = (false);
						StartCoroutine(DashLeft());
					}
					else {
						Error(1);
					}
				}
				/* dash right */
				else if (Input.GetButtonDown("Dash Right") && !beamed && !immobile){
					if (GameScript.energy > (0)){
						GameScript.energy --;
						gameScript.UpdateEnergy();
					dashing = (true);jumping = (false);
						StartCoroutine(DashRight());
					}
					else {
						Error(1);
					}
				}
				/* jump */
				if (Input.GetButtonDown("Jump") && !jumping && !beamed && !immobile){
					if (GameScript.energy > (0)){
						GameScript.energy --;
						gameScript.UpdateEnergy();
						phasing = false;
						jumping = (true);dashing = (false);
						StartCoroutine(Jump());}
					else {
						Error(1);
					}
				}
				
				// Only in combat mode. Attack itself also checks canAttack, weapon switching and
				// beaming.
				if (Input.GetMouseButtonDown(0) && !immobile && !attacking && gameScript.combatMode){
					StartCoroutine(Attack());
				}

			}
			// Fall recovery: below y -500 the player is moved to (300, 20, 0).
			if (lastScene == 0){
				if (t.position.y < -500.0f){
					t.position = new Vector3 (300,20,0);
				}
			}

		}
	}
	/// <summary>
	/// Caps falling speed on every copy, not just the owner. A vertical speed of -30 becomes -24.
	/// </summary>
	void FixedUpdate(){
		if (r.velocity.y < -25.0f){
			r.velocity = (new Vector3(r.velocity.x,-24.0f,0.0f));
		}
	}
	/// <summary>
	/// Sets animation mode 6 directly, without the guards in Animate.
	/// </summary>
	void CM(){
		networkPlayerN.mode = (6);
	}
	/// <summary>
	/// Plays animation 3 and holds usingItem for 0.5 s. During that time Animate ignores modes 0 to
	/// 2.
	/// </summary>
	void Use(){
		usingItem = true;
		Animate(3);
		StartCoroutine(StopUsing());
		}
	IEnumerator StopUsing(){
		yield return new WaitForSeconds(0.5f);
		usingItem = false;
	}
	/// <summary>
	/// Spawns the shock projectile locally with damage from GetFinalStat(4) and the equipped weapon
	/// id. Shock2 then makes other machines spawn their own local copy with the same origin and
	/// damage.
	/// </summary>
	void Shock(){
		GetComponent<NetworkView>().RPC("AnimE",RPCMode.All,0);
		// Volume is soundLevel divided by 10, so a level of 7 plays at 0.7. Every sound in this
		// class uses this scale.
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel/(10.0f));
		int d = gameScript.GetFinalStat(4);
		Vector3 pos = transform.position;
		Package2 pal = new Package2 (pos,d,GameScript.equippedIDs[0]);
		GameObject gg = (GameObject)Instantiate(Resources.Load("proj/shock"),transform.position,Quaternion.identity);
		gg.SendMessage("Set",pal);
		GetComponent<NetworkView>().RPC("Shock2",RPCMode.Others,pos,d,GameScript.equippedIDs[0]);
	}
	[RPC]
	void Shock2(Vector3 pos,int d,int id){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel/(10.0f));
		Package2 pal2 = new Package2 (pos,d,id);
		GameObject gg2 = (GameObject)Instantiate(Resources.Load("proj/shock"),transform.position,Quaternion.identity);
		gg2.SendMessage("Set",pal2);
	}
	/// <summary>
	/// Aims from the player toward the cursor's world point and spawns at the shot transform. Other
	/// machines rebuild the shot through ShootProjectile with id 1002, which picks the blaze prefab
	/// and sound.
	/// </summary>
	void Blaze(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/blaze"), Menuu.soundLevel/(10.0f));
		int d = gameScript.GetFinalStat(4);
		Vector3 dir = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position);
		Package2 pal = new Package2 (dir,d,GameScript.equippedIDs[0]);
		GameObject gg = (GameObject)Instantiate(Resources.Load("proj/blaze"),shot.transform.position,Quaternion.identity);
		gg.SendMessage("Set",pal);
		GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.Others,1002,dir,d);
	}
	[RPC]
	void Photon(){
		StartCoroutine(Photon2());
	}
	/// <summary>
	/// Shows the photon blades for 20 s on whichever machine runs it.
	/// </summary>
	IEnumerator Photon2(){
		photonBlades.SetActive(true);
		yield return new WaitForSeconds(20.0f);
		photonBlades.SetActive(false);
	}
	[RPC]
	void TripleS(){
		Instantiate(Resources.Load("ex1"),t.position, Quaternion.identity);
		particleTriple.SetActive(true);
		if (GetComponent<NetworkView>().isMine){
			triple = true;
		}
	}
	[RPC]
	void TripleOff(){
		particleTriple.SetActive(false);
	}
	[RPC]
	void Savage(){
		if (GetComponent<NetworkView>().isMine){
			StartCoroutine(Savage2());
		}
	}
	/// <summary>
	/// Launches the owner at speed 30 toward the cursor, with 5 added to the vertical aim before
	/// normalising. A cursor 10 to the right and level gives (10, 5), about (0.89, 0.45), so the
	/// velocity is about (26.8, 13.4). The blade points the opposite way with twice GetFinalStat(1)
	/// as damage. It is sent with RPCMode.All, so the owner's own ShootProjectile also spawns it
	/// along with the id 900 explosion.
	/// </summary>
	IEnumerator Savage2(){
		savage = true;
		Vector3 mospos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 savagedir = (mospos - t.position);
		Vector3 savageblade = (t.position - mospos);
		savagedir = new Vector3(savagedir.x,savagedir.y+5.0f,0.0f);
		savagedir.Normalize();
		savageblade.Normalize();
		int strbonus = gameScript.GetFinalStat(1)*2;
		GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.All,900,savageblade,strbonus);
		if (!r.isKinematic){
			r.velocity = (savagedir*(30.0f));
		}
		yield return new WaitForSeconds(0.2f);
		savage = false;
	}
	[RPC]
	void Swiftness(){
		if (GetComponent<NetworkView>().isMine){
			if (!swiftnessBool){
				swiftnessBool = (true);
				StartCoroutine(Swiftness2());
			}
		}
		else {
			StartCoroutine(Swiftness2());
		}
	}
	IEnumerator Swiftness2(){
		if (	GetComponent<NetworkView>().isMine){
			spd += 7;
		}
		swiftness.SetActive(true);
		yield return new WaitForSeconds(15f);
		swiftness.SetActive(false);
		if (GetComponent<NetworkView>().isMine){
			spd -= 7;
			swiftnessBool = (false);
		}
	}
	/// <summary>
	/// Places the text relative to MenuScript.player, not this object. Code 0 appears 10 right and
	/// 4 up, code 1 one unit below, and other codes at the player position.
	/// </summary>
	void Error(int a){
		string t = string.Empty;
		Vector3 p = MenuScript.player.transform.position;
		switch(a){
		case 0:
			t = "Cannot place that there!";
			p = new Vector3(p.x+10,p.y+4,0);
			break;
		case 1:
			t = "Not enough Energy!";
			p = new Vector3(p.x,p.y-1,0);
			break;
		default:break;
		}
		GameObject g = (GameObject)Instantiate(Resources.Load ("txtError"), p, Quaternion.identity);
		g.SendMessage("InitError",t);
	}
	[RPC]
	void Turret(int a){
		Vector3 v = new Vector3 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y,0);
		GameObject t = (GameObject)Network.Instantiate(Resources.Load ("proj/turret"),v, Quaternion.identity,0);
		t.SendMessage("Set",a);
	}
	[RPC]
	void Turret2(int a,Vector3 pos){
		if (Network.isServer){
			GameObject t = (GameObject)Network.Instantiate(Resources.Load ("proj/turret"),pos, Quaternion.identity,0);
			t.SendMessage("Set",a);
		}
	}
	/// <summary>
	/// Damage is twice GetFinalStat(3). The projectile gets the cursor point as its target rather
	/// than a direction, and other machines rebuild it through ShootSpecial with id 1001.
	/// </summary>
	void Plasma(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plasma1"), Menuu.soundLevel/(10.0f));

		int dmg = gameScript.GetFinalStat(3) * 2;
		Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		PackPlasma pp = new PackPlasma (dmg,targ);
		GameObject g = (GameObject)Instantiate(Resources.Load ("proj/plasma"),shot.transform.position,Quaternion.identity);
		g.SendMessage("Plasma2",pp);
		GetComponent<NetworkView>().RPC("ShootSpecial",RPCMode.Others,1001,targ,dmg);
	}
	/// <summary>
	/// Plays the equipped weapon's sound, loaded by its id, 0.3 s after the click, when Attack's
	/// hit or shot also happens.
	/// </summary>
	IEnumerator ATKSOUND(){
		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel/(10.0f));
	}
	[RPC]
	void GadgetSpawn(){
		Network.Instantiate (Resources.Load ("proj/gadget"), shot.transform.position, Quaternion.identity, 0);
	}
	
	/// <summary>
	/// Weapon 301 fires a server-spawned lightning bolt 0.2 s after the swing, along the cursor
	/// direction taken before the wait. Weapon 304 spawns a gadget one time in four, since
	/// Random.Range(0,4) gives 0 to 3. Clients reach the server through RPCs so that the networked
	/// object is created there.
	/// </summary>
	IEnumerator SwordEffects(int id){
		switch (id){
		case 301:
			Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
			Package4 pala = new Package4(id,gameScript.GetFinalStat(4),Network.player);
			yield return new WaitForSeconds(0.2f);
			if (Network.isServer){
				NetworkedProjectile(id,gameScript.GetFinalStat(4),Network.player,dir);
			}
			else {
				GetComponent<NetworkView>().RPC("NetworkedProjectile",RPCMode.Server,id,gameScript.GetFinalStat(4),Network.player,dir);
			}
			break;
		case 304:
			int p = Random.Range(0,4);
			if (p == 0){
				if (Network.isServer){
					Network.Instantiate(Resources.Load ("proj/gadget"),shot.transform.position,Quaternion.identity,0);
				}
				else {
					GetComponent<NetworkView>().RPC("GadgetSpawn",RPCMode.Server);
				}
			}
			break;
		}
		yield return null;
	}
	/// <summary>
	/// A lance attack made on the ground lunges: 20 is added to horizontal speed toward the
	/// cursor's side and 5 upward. Id 351 then fires a rune lance 0.3 s later with a burst offset
	/// of -5, 0 or 5 on each axis and local damage of 3 to 7. Remote copies use their own damage,
	/// GetFinalStat(1) plus -2 to 4.
	/// </summary>
	IEnumerator LanceEffects(int id){
		if (grounded){
			if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x){
				r.velocity = new Vector3(r.velocity.x+20,r.velocity.y+5,0);
			}
			else {
				r.velocity = new Vector3(r.velocity.x-20,r.velocity.y+5,0);
			}
		}
		switch (id){
		case 350:
			break;
		case 351:
				yield return new WaitForSeconds(0.3f);
				Vector3 burst = new Vector3((float)(Random.Range(-1,2)*5),(float)(Random.Range(-1,2)*5),0.0f);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Package3 pack = new Package3 (targ,burst,3+Random.Range(0,5));
				GameObject proj = (GameObject)Instantiate(Resources.Load ("proj/runelance"),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set2",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile2",RPCMode.Others,id,targ,gameScript.GetFinalStat(1)+Random.Range(-2,5),burst);
			break;
		default:break;
		}
		yield return null;
	}
	/// <summary>
	/// Uses up the triple charge and turns the effect off on every copy. It then fires two more
	/// shots 0.2 s apart, reading the cursor again before each one so they follow the aim, with
	/// damage fixed from GetFinalStat(2).
	/// </summary>
	IEnumerator TripleShot(){
			triple = false;
				int wepID = GameScript.equippedIDs[0];
				GetComponent<NetworkView>().RPC("TripleOff",RPCMode.All);
				yield return new WaitForSeconds(0.2f);
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel/(10.0f));		
				int dmg = gameScript.GetFinalStat(2);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				Package2 pack = new Package2 (targ,dmg,GameScript.equippedIDs[0]);
				GameObject proj = (GameObject)Instantiate(Resources.Load ("proj/shot"+GameScript.equippedIDs[0]),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.Others,wepID,targ,dmg);
				yield return new WaitForSeconds(0.2f);				
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel/(10.0f));		
				targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				pack = new Package2 (targ,dmg,GameScript.equippedIDs[0]);
				proj = (GameObject)Instantiate(Resources.Load ("proj/shot" + GameScript.equippedIDs[0]),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.Others,wepID,targ,dmg);
	}
	/// <summary>
	/// Picks a branch by equipped weapon id: below 350 sword, 350–399 lance, 400–449 pistol,
	/// 450–499 SMG, 500–549 machine pistol, 550–599 staff. At 600 or above only the swing sound
	/// plays. Each branch acts 0.3 s after the click, attacking clears when the branch ends, and
	/// canAttack returns 0.2 s later. A sword can therefore attack again after 0.3 + 0.2 + 0.2 =
	/// 0.7 s, and a pistol after 0.3 + 0.3 + 0.2 = 0.8 s.
	/// </summary>
	IEnumerator Attack(){
		if (!attacking && canAttack && !gameScript.combatSwitching && !beaming){
			int wepID = GameScript.equippedIDs[0];
			canAttack = (false);
			attacking = (true);
			/* Sword */
			StartCoroutine(ATKSOUND());
			if (wepID < 350){
				StartCoroutine(SwordEffects(wepID));
				Animate(3);
				yield return new WaitForSeconds(0.3f);
				// Weapon 302 enables attackCube2, and every other sword enables attackCube, for
				// 0.2 s.
				if (wepID == 302){
					attackCube2.SetActive(true);
				}
				else {
					attackCube.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				if (wepID == 302){
					attackCube2.SetActive(false);
				}
				else {
					attackCube.SetActive(false);
				}

			}
			//Lance
			else if (wepID < 400) {
				StartCoroutine(LanceEffects(wepID));
				Animate(5);
				yield return new WaitForSeconds(0.3f);
				attackCube.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				attackCube.SetActive(false);
			}
			//Pistol
			else  if (wepID < 450) {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel/(10.0f));

				Animate(4);
				yield return new WaitForSeconds(0.3f);
				int dmg = gameScript.GetFinalStat(2);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				Package2 pack = new Package2 (targ,dmg,GameScript.equippedIDs[0]);
				GameObject proj = (GameObject)Instantiate(Resources.Load ("proj/shot"+GameScript.equippedIDs[0]),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.Others,wepID,targ,dmg);
				if (triple){StartCoroutine(TripleShot());}
				yield return new WaitForSeconds(0.3f);
			}
			//SMG
			else if (wepID < 500) {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel/(10.0f));

				Animate(4);
				yield return new WaitForSeconds(0.3f);
				int dmg = gameScript.GetFinalStat(2);
				print("setting damage " + dmg);
				// Recoil sets horizontal speed to 10 away from the cursor, replacing any current
				// horizontal speed, and adds 5 upward.
				if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x){
					r.velocity = new Vector3(-10,r.velocity.y+5,0);
				}
				else {
					r.velocity = new Vector3(10,r.velocity.y+5,0);
				}
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				Package2 pack = new Package2 (targ,dmg,GameScript.equippedIDs[0]);
				GameObject proj = (GameObject)Instantiate(Resources.Load ("proj/shot"+GameScript.equippedIDs[0]),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile",RPCMode.Others,wepID,targ,dmg);
				if (triple){StartCoroutine(TripleShot());}
				yield return new WaitForSeconds(0.3f);
			}
			// Machine Pistol
			else if (wepID < 550){
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel/(10.0f));

				Animate(3);
				yield return new WaitForSeconds(0.3f);
				int dmg = gameScript.GetFinalStat(4);
				// Random.Range with ints leaves out the upper bound, so the offset is -5, 0 or 5
				// on each axis. Here targ is the cursor point itself, not a direction as in the
				// pistol branch.
				Vector3 burst = new Vector3((float)(Random.Range(-1,2)*5),(float)(Random.Range(-1,2)*5),0.0f);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Package3 pack = new Package3 (targ,burst,dmg);
				GameObject proj = (GameObject)Instantiate(Resources.Load ("proj/shot"+wepID),shot.transform.position,Quaternion.identity);
				proj.SendMessage("Set2",pack);
				GetComponent<NetworkView>().RPC("ShootProjectile2",RPCMode.Others,wepID,targ,dmg,burst);
				yield return new WaitForSeconds(0.3f);
			}
			//Staves
			else if (wepID < 600){
				Animate(3);
				yield return new WaitForSeconds(0.3f);
				// Staff damage comes from GetFinalStat(5). The server spawns the networked
				// projectile directly, while a client asks the server through the Staff RPC.
				int dmg = gameScript.GetFinalStat(5);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				Package4 pp = new Package4 (wepID,dmg,Network.player);
				if (Network.isServer){
					Staff(wepID,dmg,Network.player);
				}
				else{
					GetComponent<NetworkView>().RPC("Staff",RPCMode.Server,wepID,dmg,Network.player);
				}
				yield return new WaitForSeconds(0.3f);
			}
		attacking = (false);
		yield return new WaitForSeconds(0.2f);
		canAttack = (true);
		}
	}
	[RPC]
	void NetworkedProjectile(int id, int dmg,NetworkPlayer pp,Vector3 dir){
		GameObject g;
		Package2 pal = new Package2(dir,dmg,id);
		if (id == 301){
			g = (GameObject)Network.Instantiate(Resources.Load ("proj/lightning"),shot.transform.position,Quaternion.identity,0);
		}
		else {
			g = (GameObject)Network.Instantiate(Resources.Load ("proj/shot" + id),shot.transform.position,Quaternion.identity,0);
		}

		g.GetComponent<NetworkView>().RPC("SetNetworked",RPCMode.AllBuffered,dmg,id,dir);
	}
	[RPC]
	void Staff(int id, int dmg,NetworkPlayer pp){
		GameObject g;
		Package4 pal = new Package4(id,dmg,pp);
		g = (GameObject)Network.Instantiate(Resources.Load ("proj/shot" + id),shot.transform.position,Quaternion.identity,0);
		g.GetComponent<NetworkView>().RPC("SetStaff",RPCMode.AllBuffered,dmg,pp);
	}
	[RPC]
	void ShootProjectile2(int id, Vector3 targ, int dmg,Vector3 burst){
		Package3 pack = new Package3 (targ,burst,dmg);
		GameObject g;
		if (id == 351){
			g = (GameObject)Instantiate(Resources.Load ("proj/runelance"),shot.transform.position,Quaternion.identity);
		}
		else {
			g = (GameObject)Instantiate(Resources.Load ("proj/shot" + id),shot.transform.position,Quaternion.identity);
		}
		g.SendMessage("Set2",pack);
	}
	[RPC]
	void ShootProjectile(int id, Vector3 targ, int dmg){
		if (id == 900){
			Instantiate(Resources.Load("explode"),transform.position,Quaternion.identity);

		}
		GameObject g;
		if (id == 301){
			g = (GameObject)Instantiate(Resources.Load ("proj/lightning"),shot.transform.position,Quaternion.identity);
		}
		else if (id == 1002){
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/blaze"), Menuu.soundLevel/(10.0f));	
			g = (GameObject)Instantiate(Resources.Load ("proj/blaze"),shot.transform.position,Quaternion.identity);
		}
		else {
			g = (GameObject)Instantiate(Resources.Load ("proj/shot" + id),shot.transform.position,Quaternion.identity);

		}
		Package2 pack = new Package2 (targ,dmg,id);
		g.SendMessage("Set",pack);
	}
	[RPC]
	void ShootSpecial(int id, Vector3 targ, int dmg){
		string s = string.Empty;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plasma1"), Menuu.soundLevel/(10.0f));
		if (id == 1001){
			s = "plasma";
		}
		GameObject g = (GameObject)Instantiate(Resources.Load ("proj/"+s),shot.transform.position,Quaternion.identity);
		PackPlasma pack = new PackPlasma (dmg,targ);
		g.SendMessage("Plasma2",pack);
	}
	
	IEnumerator CastSpell(int id){
		yield return null;
	}	
	/// <summary>
	/// Sets vertical speed to jumpValue and keeps horizontal speed, unless the player is in a beam.
	/// The jump sound plays only in that case.
	/// </summary>
	IEnumerator Jump(){
		if (!beamed && !beaming){
		r.velocity = new Vector3(r.velocity.x,jumpValue,0);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jump"), Menuu.soundLevel/(10.0f));
		}
		yield return new WaitForSeconds(0.2f);
		jumping = (false);
	}
	/// <summary>
	/// Each call flips slot a. Turning a slot on sends the cursor's world point with Activate, and
	/// turning it off sends Deactivate.
	/// </summary>
	void ActivateDroid(int a){
		if (!activated[a]){
			activated[a] = (true);
			droid[a].SendMessage("Activate",(Camera.main.ScreenToWorldPoint(Input.mousePosition)));
		}
		else {
			activated[a] = (false);
			droid[a].SendMessage("Deactivate");
		}
	}
	/// <summary>
	/// Plays the flip on all copies outside combat mode. It then ignores collisions between layers
	/// 8 and 11 for 0.35 s. This setting applies to the whole physics engine on this machine, not
	/// only to this player, and both flags are cleared at the end.
	/// </summary>
	IEnumerator Phase(){
		if (!gameScript.combatMode){
			GetComponent<NetworkView>().RPC("AnimE",RPCMode.All,0);
		}
		Physics.IgnoreLayerCollision(8,11,true);
		yield return new WaitForSeconds(0.35f);
		Physics.IgnoreLayerCollision(8,11,false);
		trickFlipping = false;
		phasing = false;
	}
	[RPC]
	void AnimE(int anim){
		e.GetComponent<Animation>().Play("flip");
		b.GetComponent<Animation>().Play("j");
	}
	/// <summary>
	/// Lowers jumps by one if it is above 0 and sets vertical speed to 20, keeping horizontal
	/// speed. The flip and phase flags clear 0.5 s later.
	/// </summary>
	IEnumerator TrickFlip(){
		if (jumps > 0){
			jumps --;
		}
		if (!gameScript.combatMode){
			GetComponent<NetworkView>().RPC("AnimE",RPCMode.All,0);
		}
		r.velocity = new Vector3(r.velocity.x,20.0f,0.0f);
			yield return new WaitForSeconds(0.5f);
		trickFlipping = false;
		phasing = false;
	}
	/// <summary>
	/// A grounded dash sets velocity to (-20, 15), while an airborne one keeps vertical speed and
	/// plays the flip outside combat mode. dashing stays true for 0.4 s, which blocks direction
	/// input in Update. DashRight is the mirror image with +20.
	/// </summary>
	IEnumerator DashLeft(){
		dashing = (true);
		if (!beamed && !beaming){
			if (grounded){
				r.velocity = new Vector3(-20.0f,15.0f,0);
			}
			else {
				if (!gameScript.combatMode){GetComponent<NetworkView>().RPC("AnimE",RPCMode.All,0);}
				r.velocity = new Vector3(-20.0f,r.velocity.y,0);
			}
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jetpack"), Menuu.soundLevel/(10.0f));
		}
		yield return new WaitForSeconds(0.4f);
		dashing = (false);
	}
	IEnumerator DashRight(){
		dashing = (true);
		if (!beamed && !beaming){
			if (grounded){
				r.velocity = new Vector3(20.0f,15.0f,0);
			}
			else {
				if (!gameScript.combatMode){GetComponent<NetworkView>().RPC("AnimE",RPCMode.All,0);}
				r.velocity = new Vector3(20.0f,r.velocity.y,0);
			}
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jetpack"), Menuu.soundLevel/(10.0f));
		}
		yield return new WaitForSeconds(0.4f);
		dashing = (false);
	}
	/// <summary>
	/// Stops the player, leaves combat mode through ExitCM2 for ids 20–49, ExitCM3 for id 17 or
	/// ExitCM for all others, and leaves build mode. It then dispatches on the id. interacting
	/// clears 0.5 s later.
	/// </summary>
	IEnumerator Interact(int id){
		r.velocity = (new Vector3(0.0f,0.0f,0.0f));
		if (gameScript.combatMode){
			if (id >= 20 && id < 50){
				gameScript.ExitCM2();
			}
			else if (id == 17){
				gameScript.ExitCM3();
			}
			else {
				gameScript.ExitCM();
			}
		}
		if (GameScript.buildMode){
			gameScript.ExitBuildMode();
		}
		// Id 6 leaves w visible, and every other id hides it.
		if (id != 6){
			w.SetActive(false);
		}
		switch (id){
		// Ids 0, 1 and 2 use teleporters 0 to 2. Ids 7 and 15 both use teleporter 9, where Portal
		// also sets nextBiome to 99.
		case 0:
			Portal(0);
			break;
		case 1:
			Portal(1);
			break;
		case 2:
			Portal(2);
			break;
		case 15:
			Portal(9);
			break;
		// The host switches its own beam state and the readiness count directly. A client sends
		// one request, and requesting blocks repeats until AnswerBeam or AnswerUnBeam clears it.
		case 3:
			if (Network.isServer){
				if (!startingMission){
					if (beamed){
						beamed = (false);
						RemovePlayer();
						GetComponent<NetworkView>().RPC("Beam",RPCMode.All,1);
					}
					else {
						beamed = (true);
						AddPlayer();
						r.velocity = (new Vector3(0.0f,0.0f,0.0f));
						GetComponent<NetworkView>().RPC("Beam",RPCMode.All,0);
						CheckToStartMission();
					}
				}
			}
			else {
				if (!requesting){
					requesting = (true);
					if (beamed){
						GetComponent<NetworkView>().RPC("RequestUnBeam",RPCMode.Server,Network.player);
					}
					else {
						GetComponent<NetworkView>().RPC("RequestBeam",RPCMode.Server,Network.player);
					}
				}
			}
			break;
		case 4:
			t.position = new Vector3 (-221.5f,9.5f,0);
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel/(10.0f));
			break;
		case 5:
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel/(10.0f));
				t.position = new Vector3 (-23.5f,-6.5f,0);
			break;
		case 6:
			gameScript.Planets();
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pc"), Menuu.soundLevel/(10.0f));
			break;
		case 7: 
			Portal(9);
			break;
		case 8:
			gameScript.Storage();
			break;
		case 9:
			gameScript.EmblemForge();
			break;
		case 10:
			gameScript.GearForge();
			break;
		case 11:
			gameScript.Cooking();
			break;
		case 12:
			gameScript.Alchemy();
			break;
		case 13:
			Revive();
			break;
		case 14:
			gameScript.Gather();
			break;
		case 16:
			if (Network.isServer){
				curInteractObj.SendMessage("Open");
			}
			else {
				curInteractObj.GetComponent<NetworkView>().RPC("Open",RPCMode.Server);
			}
			break;
		case 17:
			gameScript.CombatChipMenu();
			break;
		case 18:
			t.position = new Vector3 (-243.5f,94,0);
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel/(10.0f));
			break;
		case 19:
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel/(10.0f));
			t.position = new Vector3(-284,2,0);
			break;
		case 20:
			gameScript.NPCHelpBot();
			break;case 21:
			gameScript.NPCAtlas();
			break;
		case 22:
			gameScript.NPCWorkBot();
			break;
		case 23:
			gameScript.NPCGafgard();
			break;
		case 24:
			gameScript.NPCFlora();
			break;
		case 25:
			gameScript.NPCOdin();
			break;
		case 26:
			gameScript.NPCKylocke();
			break;
		//text npcs
		case 50:
			immobile = (true);
			gameScript.ActivateWait();
			break;
		case 53:
			curInteractObj.SendMessage("Request");
			break;
		}
		yield return new WaitForSeconds(0.5f);
		interacting = (false);
	}
	/// <summary>
	/// Sends TryToRevive only when curInteractObj is set, and does not need a receiver to exist.
	/// </summary>
	void Revive(){
		if (curInteractObj){
			curInteractObj.SendMessage("TryToRevive",SendMessageOptions.DontRequireReceiver);
		}
	}
	[RPC]
	public void ReviveFinal(){
		if (GetComponent<NetworkView>().isMine){
			gameScript.Revive();
			usingItem = true;
			StartCoroutine(StopUsing());
			networkPlayerN.mode = 1;
		}
	}
	/// <summary>
	/// Dead players always get mode 99. Otherwise modes 0 to 2 are ignored while an item is in use
	/// or an attack is running, and nothing changes during weapon switching. For example,
	/// Animate(1) mid-swing is dropped but Animate(3) goes through.
	/// </summary>
	public void Animate(int a){
		if (GameScript.dead){
			networkPlayerN.mode = (99);
		}
		else {
			if (!usingItem || a > 2){
				if (!attacking || a > 2){
					if (!gameScript.combatSwitching){
						networkPlayerN.mode = a;
					}
				}
			}
		}
	}
	/// <summary>
	/// Pushes the player onto one edge at ±90: 0 sets y to -90, 1 sets x to -90, 2 sets y to 90 and
	/// 3 sets x to 90. Other values do nothing.
	/// </summary>
	public void Limit(int a){
		switch(a){
		case 0:
			t.position = new Vector3(t.position.x,-90.0f,0.0f);
			break;
		case 1:
			t.position = new Vector3(-90.0f,t.position.y,0);
			break;
		case 2:
			t.position = new Vector3(t.position.x,90.0f,0);
			break;
		case 3:
			t.position = new Vector3(90.0f,t.position.y,0);
			break;
		}
	}
	/// <summary>
	/// Plays the heal sound and effect, then restores h HP through gameScript.
	/// </summary>
	private void WardHeal(int h){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/heal"), Menuu.soundLevel/(10.0f));

		print("WardHeal");
		Instantiate (Resources.Load ("ex3"), transform.position, Quaternion.identity);
		gameScript.RecoverHP(h);
	}
	/// <summary>
	/// Spawns a bubble projectile at the player and passes it GetFinalStat(5).
	/// </summary>
	void Bubble(){
		GameObject g = (GameObject)Instantiate(Resources.Load("proj/bubble"),transform.position,Quaternion.identity);
		g.SendMessage("Set",gameScript.GetFinalStat(5));
	}
	[RPC]
	void Bubble2(int fth){
		if (!bubbleShield.activeSelf){
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bubble"), Menuu.soundLevel/(10.0f));
		bubbleStat = fth;
		bubbleCounter ++;
		StartCoroutine(Bubble3());}
	}
	/// <summary>
	/// Keeps the shield for 20 s, then shatters it only if no newer shield has started since. A
	/// shield already broken by Bub is just kept hidden, with no shatter effect.
	/// </summary>
	IEnumerator Bubble3(){
		int cc = bubbleCounter;
		bubbleShield.SetActive(true);
		yield return new WaitForSeconds(20f);
		if (cc == bubbleCounter){
			if (bubbleShield.activeSelf){
				Instantiate(Resources.Load("ex4"),transform.position,Quaternion.identity);
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shatter"), Menuu.soundLevel/(10.0f));
			}
			bubbleShield.SetActive(false);
		}
	}
	[RPC]
	void Ward(int fth){
		print("ward called");
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ward"), Menuu.soundLevel/(10.0f));
		GameObject g = (GameObject)Instantiate(Resources.Load("proj/ward"),transform.position,Quaternion.identity);
		g.SendMessage("Set",fth);
	}
	[RPC]
	void LevelUp(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/levelup"), Menuu.soundLevel/(10.0f));
		StartCoroutine(ShowLevelUp());
	}
	/// <summary>
	/// Shows the level-up object for 2.5 s.
	/// </summary>
	IEnumerator ShowLevelUp(){
		levelup.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		levelup.SetActive(false);
	}
	/// <summary>
	/// Moves this player into or out of teleporter a. The host changes its own counter, collision,
	/// gravity and Beam state directly, then checks whether everyone has arrived. A client flips
	/// beamed at once, asks the server through BeamP or UnBeamP, and requesting blocks further
	/// requests until an answer arrives.
	/// </summary>
	void Portal(int a){
		if (a == 9){
			GameScript.nextBiome = 99;
		}
		if (Network.isServer){
			if (beamed){
				beamed = (false);
				RemovePlayerPort(a);
				GetComponent<Collider>().enabled = (true);
				r.detectCollisions = (true);
				r.useGravity = (true);
				GetComponent<NetworkView>().RPC("Beam",RPCMode.All,1);
			}
			else {
				beamed = (true);
				AddPlayerPort(a);
				r.velocity = (new Vector3(0.0f,0.0f,0.0f));
				GetComponent<Collider>().enabled = (false);
				r.detectCollisions = (false);
				r.useGravity = (false);
				GetComponent<NetworkView>().RPC("Beam",RPCMode.All,0);
				CheckToProceed();
			}
		}
		else {
			print("is client");
			if (!requesting){
				print("not requesting, GOOD");
				requesting = (true);
				if (beamed){
					beamed = (false);
					print("was beamed already");
					GetComponent<NetworkView>().RPC("UnBeamP",RPCMode.Server,Network.player,a);
				}
				else {
					beamed = (true);
					print("wasn't beamed, GOOD");
					GetComponent<NetworkView>().RPC("BeamP",RPCMode.Server,Network.player,a);
				}
			}
		}
	}
	[RPC]
	void RequestBeam(NetworkPlayer n){
		print ("requesting beam");
		if (!startingMission){
			print("not starting mission, GOOD!");
			GetComponent<NetworkView>().RPC("AnswerBeam",n);
			AddPlayer();
			CheckToStartMission();
		}
	}
	[RPC]
	void RequestUnBeam(NetworkPlayer n){
		print ("requesting un beam");
		if (!startingMission){
			print("not starting mission, GOOD!");
			GetComponent<NetworkView>().RPC("AnswerUnBeam",n);
			RemovePlayer();
		}
	}
	[RPC]
	void BeamP(NetworkPlayer n, int a){
		if (Network.isServer){print("player is requesting");}
		if (!startingMission){
			GetComponent<NetworkView>().RPC("AnswerBeam",n);
			print("adding player");
			AddPlayerPort(a);
			CheckToProceed();
		}
		else {
			print("already started mission");
		}
	}
	[RPC]
	void SetName(string n){
		if (MenuScript.selectedMultiplayer){
			txtName[0].text = n;
			txtName[1].text = n;
		}
		else {
			txtName[0].gameObject.SetActive(false);
		}
	}
	[RPC]
	void UnBeamP(NetworkPlayer n, int a){
		if (!startingMission){
			GetComponent<NetworkView>().RPC("AnswerUnBeam",n);
			RemovePlayerPort(a);
		}
	}
	[RPC]
	void AnswerBeam(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam"), Menuu.soundLevel/(10.0f));
		print("answer beam!");
		requesting = (false);
		r.velocity = (new Vector3(0.0f,0.0f,0.0f));
		GetComponent<Collider>().enabled = (false);
		r.detectCollisions = (false);
		r.useGravity = (false);
		GetComponent<NetworkView>().RPC("Beam",RPCMode.All,0);
	}
	[RPC]
	void AnswerUnBeam(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam2"), Menuu.soundLevel/(10.0f));
		requesting = (false);
		GetComponent<Collider>().enabled = (true);
		r.detectCollisions = (true);
		r.useGravity = (true);
		GetComponent<NetworkView>().RPC("Beam",RPCMode.All,1);
	}
	void AddPlayer(){
		MenuScript.playersReady ++;
	}
	void RemovePlayer(){
		MenuScript.playersReady --;
	}
	/// <summary>
	/// Only the server counts. The reset loops elsewhere cover indices 0 to 9.
	/// </summary>
	void AddPlayerPort(int a){
		if (Network.isServer){
			GameScript.teleporter[a] ++;
			print("Added Player. Teleporter " + a + " has " + GameScript.teleporter[a]);
		}
	}
	/// <summary>
	/// The count never drops below 0, so a duplicate removal has no effect.
	/// </summary>
	void RemovePlayerPort(int a){
		if (Network.isServer){
			if (GameScript.teleporter[a] > (0)){
				GameScript.teleporter[a] --;
			}
			print("Removed Player. Teleporter " + a + " has " + GameScript.teleporter[a]);
		}
	}
	/// <summary>
	/// Starts once the ready count reaches the number of connections plus one for the host. With 2
	/// clients connected, the third ready player triggers it.
	/// </summary>
	void CheckToStartMission(){
		if (Network.isServer){
			if (MenuScript.playersReady >= Network.connections.Length+1){
				startingMission = (true);
				StartMission();
			}
		}
	}
	/// <summary>
	/// Scans all 10 teleporters. ContinueMission resets every counter, so once one reaches the
	/// threshold, the rest of the loop finds zeros.
	/// </summary>
	void CheckToProceed(){
		if (Network.isServer){
			for (int i = (0); i < 10; i ++){
				if (GameScript.teleporter[i] >= Network.connections.Length+1){
					ContinueMission();
				}
			}
		}
	}
	/// <summary>
	/// On the server, generates a new seed and clears every count. startingMission, set by the
	/// caller, stays true until Beam(1) or Initialize clears it, and until then Update's input
	/// handling stays off.
	/// </summary>
	void StartMission(){
		canInteract = (false);
		if (Network.isServer){
			spawner.GenerateSeed();
			MenuScript.playersReady = (0);
			for (int i = (0); i < 10; i ++){
				GameScript.teleporter[i] = (0);
			}

		}
	}
	/// <summary>
	/// Marks the game as in an instance, clears every count and has all machines run ReloadLevel.
	/// </summary>
	void ContinueMission(){
		canInteract = false;
		if (Network.isServer){
			GameScript.inInstance = (true);
			MenuScript.playersReady = (0);
			for (int i = (0); i < 10; i ++){
				GameScript.teleporter[i] = (0);
			}
			GetComponent<NetworkView>().RPC("ReloadLevel",RPCMode.All);
		}
	}
	void Initialize(){
		canInteract = (false);
		phasing = (false);
		startingMission = false;
		trickFlipping = false;
	}
	[RPC]
	void ReloadLevel(){
		canInteract = (false);
		phasing = (false);
		trickFlipping = false;
		gameScript = Camera.main.gameObject.GetComponent("GameScript") as GameScript;
		gameScript.fadeObj.SendMessage("fadeOut2");
		spawner.DestroyWorld(1);
	}
	/// <summary>
	/// 0 shows w, hides the first name label and allows interaction. Any other value closes the NPC
	/// through gameScript, hides w, shows the label again in multiplayer and blocks interaction.
	/// </summary>
	public void W(int a){
		if (a == 0){
			txtName[0].gameObject.SetActive(false);
			w.SetActive(true);
			canInteract = (true);
		}
		else {
			gameScript.LeaveNPC();
			w.SetActive(false);
			if (MenuScript.selectedMultiplayer){
				txtName[0].gameObject.SetActive(true);
			}
			canInteract = false;
		}
	}
	/// <summary>
	/// Sets the id that the next Interact will use.
	/// </summary>
	public void SetCurrentNPC(int n){
		curNPC = n;
	}
	[RPC]
	void Beam(int a){
		w.SetActive(false);
		Instantiate(Resources.Load("beam"), new Vector3(t.position.x,t.position.y,0.0f), Quaternion.identity);
		if (a == 0){
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam2"), Menuu.soundLevel/(10.0f));
			e.SetActive (false);
			if (GetComponent<NetworkView>().isMine){
				canInteract2 = (true);
				beaming = (true);
				beamed = (true);
				txtName[0].gameObject.SetActive(false);
				// The player snaps to the portal only when the trigger currently reports one, and
				// otherwise stays where it is.
				if (GetComponent<NetworkView>().isMine && t && playerTrigger.portal){
					r.velocity = new Vector3(0,0,0);
					t.position = new Vector3(playerTrigger.portal.transform.position.x,playerTrigger.portal.transform.position.y,0);
				}
			}
		}
		else {
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam"), Menuu.soundLevel/(10.0f));
			e.SetActive (true);
			if (GetComponent<NetworkView>().isMine){
				if (MenuScript.selectedMultiplayer){
					txtName[0].gameObject.SetActive(true);
				}
				canInteract2 = (false);
				beamed = (false);
				trickFlipping = false;
				phasing = false;
				startingMission = false;
				GetComponent<Collider>().enabled = (true);
				r.detectCollisions = (true);
				beaming = (false);
				r.useGravity = (true);
			}
				
		}
	}
	[RPC]
	void Bub(){
	bubbleShield.SetActive(false);
	}
	/// <summary>
	/// Owner-only damage entry, ignored while dead or while the last hit's 0.7 s flash is running.
	/// An active bubble breaks on all copies and takes off bubbleStat, never going below 0: 30
	/// damage against 12 gives 18, and against 40 gives 0. The final number is shown on every copy
	/// and applied through gameScript.TD.
	/// </summary>
	void TD(int dmg){
		if (GetComponent<NetworkView>().isMine && !takingDamage && !GameScript.dead){
			takingDamage = (true);
			if (bubbleShield.activeSelf){
				Instantiate(Resources.Load("ex4"),transform.position,Quaternion.identity);
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shatter"), Menuu.soundLevel/(10.0f));
				GetComponent<NetworkView>().RPC("Bub",RPCMode.All);
				print("reducing damage by " + bubbleStat);
				dmg -= bubbleStat;
				if (dmg < 0){
					dmg = 0;
				}
			}
			GetComponent<NetworkView>().RPC("TDTEXT",RPCMode.All,dmg);
			gameScript.TD(dmg);
		}
	}
	/// <summary>
	/// Knockback from a source at x position tx. Velocity is set to 25 away from it with 3 upward,
	/// and knocking pauses Update for 0.1 s so input cannot cancel the push.
	/// </summary>
	IEnumerator K(float tx){
		if (!GameScript.dead){
			knocking = (true);
			r.velocity = new Vector3(0,0,0);
			if (tx > t.position.x){
				r.velocity = (new Vector3(-25.0f,r.velocity.y+3.0f,0));
			}
			else {
				r.velocity = (new Vector3(25.0f,r.velocity.y+3.0f,0));
			}
			yield return new WaitForSeconds(0.1f);
			knocking = (false);
			yield return null;
		}
	}
	[RPC]
	void TDTEXT(int a){
		StartCoroutine(Flash());
		GameObject t = (GameObject)Instantiate (Resources.Load ("txt2"), transform.position, Quaternion.Euler (0, 0, 0));
		t.SendMessage("Init",a);
	}
	[RPC]
	void HEALTEXT(int a){
		GameObject t = (GameObject)Instantiate (Resources.Load ("txt3"), transform.position, Quaternion.Euler (0, 0, 0));
		t.SendMessage("Init",a);
	}
	[RPC]
	void MANATEXT(int a){
		GameObject t = (GameObject)Instantiate (Resources.Load ("txt4"), transform.position, Quaternion.Euler (0, 0, 0));
		t.SendMessage("Init",a);
	}
	/// <summary>
	/// Blinks b off and on three times in 0.1 s steps and then waits 0.2 s, 0.7 s in all, before
	/// the owner can take damage again.
	/// </summary>
	IEnumerator Flash(){
		b.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		b.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		b.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		b.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		b.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		b.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		takingDamage = (false);
	}
	[RPC]
	void Invis(){
		e.SetActive (false);
		if (GetComponent<NetworkView>().isMine){
			beamed = (true);
		}
	}
	/// <summary>
	/// When this machine loses the server, remote player copies are destroyed, while the local
	/// player, kept across scene loads, remains.
	/// </summary>
	void OnDisconnectedFromServer(){
		if (!GetComponent<NetworkView>().isMine){
			Destroy(gameObject);
		}
	}
}
