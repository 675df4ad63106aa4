/*
 * A networked shop stand. When it wakes, the server rolls a random item or chip and a price, then
 * broadcasts both with a buffered RPC so every peer, including ones that join later, shows the
 * same icon, name and price. Touching the trigger with a layer 8 collider shows a hover prompt. A
 * purchase goes through Request: a host spawns the reward itself, while a client asks the server
 * through RequestN, which spawns it and calls Success back on that client to charge it. Either
 * path ends with a buffered Deactivate that hides the stand on all peers.
 */
using UnityEngine;


public class ItemStandScript : MonoBehaviour {
	/// <summary>
	/// Switches every table this stand uses: chip or item id and cost rolls, the "cc/cc" or "i/i"
	/// material path, the name lookup, and whether the spawned pickup gets the "Chip" or the "Init"
	/// RPC.
	/// </summary>
	public bool isChipStand;
	public GameObject icon;
	/// <summary>
	/// Both entries always get the same string, because Set copies index 0 into index 1.
	/// </summary>
	public TextMesh[] txtName=new TextMesh[2];
	public TextMesh[] txtCost=new TextMesh[2];
	public GameObject hover;
	public GameObject currency;
	/// <summary>
	/// Rolled only on the server and then copied to every peer by Set. On a client, Success deducts
	/// this value.
	/// </summary>
	private int cost;
	private int itemID;
	/// <summary>
	/// Filled lazily from the main camera in Request. Success reads it without that lookup, and on
	/// a client Success only arrives after a Request has run there.
	/// </summary>
	private GameScript gameScript;
	/// <summary>
	/// Set by Deactivate so that OnTriggerEnter stops showing the hover prompt once the stand is
	/// sold.
	/// </summary>
	private bool deactivated;
	/// <summary>
	/// Only read and written in server-side code (the host branch of Request and RequestN), so the
	/// first accepted purchase wins and later requests do nothing.
	/// </summary>
	private bool purchased;
	
	void Awake(){
		// Only the server rolls. Clients keep their defaults until the buffered Set arrives. The
		// cost roll depends on the id, so the id must be chosen first.
		if(Network.isServer){
			if(isChipStand){
				itemID=GetChip();
				cost=GetChipCost(itemID);
			}else{
				itemID=GetItem();
				cost=GetItemCost(itemID);
			}
			// Set reads index 0 as the id and index 1 as the cost. AllBuffered also runs Set on
			// the server itself and replays it to players who connect later.
			int[] p=new int[]{itemID, cost};
			GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, p);
		}
	}
	
	[RPC]
	void Set(int[] p){
		itemID=p[0];
		cost=p[1];
		if(isChipStand){
			icon.GetComponent<Renderer>().material=Resources.Load("cc/cc"+itemID) as Material;
		}else{
			icon.GetComponent<Renderer>().material=Resources.Load("i/i"+itemID) as Material;
		}
		txtCost[0].text=""+cost;
		txtCost[1].text=txtCost[0].text;
		if(isChipStand){
			txtName[0].text=""+GetChipName(itemID);
		}else{
			txtName[0].text=""+GetItemName(itemID);
		}
		txtName[1].text=txtName[0].text;
	}
	
	void OnTriggerEnter(Collider c){
		// Only layer 8 colliders react. The deactivated check keeps the prompt hidden after a
		// sale, even though the collider is also disabled.
		if(c.gameObject.layer==8 && !deactivated){
			hover.SetActive(true);
		}
	}
	
	[RPC]
	void Deactivate(){
		print ("deactivated");
		// Disabling the collider stops all further trigger enter and exit events for this stand.
		GetComponent<Collider>().enabled=false;
		deactivated=true;
		icon.SetActive(false);
		hover.SetActive(false);
	}
	
	void OnTriggerExit(Collider c){
		if(c.gameObject.layer==8){
			hover.SetActive(false);
		}
	}
	
	/// <summary>
	/// The balance is checked here on the buying peer. For a client, the charge is applied later by
	/// Success on that same peer, and only if the server accepts the request.
	/// </summary>
	void Request(){
		if(!gameScript){
			gameScript=(GameScript)Camera.main.GetComponent("GameScript");
		}
		int credits=gameScript.GetCredits();
		print ("your credits:"+credits+" and the cost:"+cost);
		if(credits>=cost){
			print ("You CAN purchase this.");
			// The host charges, spawns and deactivates in one step, using the same flag RequestN
			// checks. A host and a client therefore cannot both receive the stand's reward.
			if(Network.isServer){
				if(!purchased){
					purchased=true;
					// Volume is soundLevel divided by ten, e.g. a soundLevel of 7 plays at 0.7.
					GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/purchase") as AudioClip,Menuu.soundLevel/10f);
					gameScript.RemoveCredits(cost);
					// The buyer's characterStat[10] goes up by one per purchase, both here and in
					// Success.
					Menuu.characterStat[10]++;
					GameObject itemObj;
					if(isChipStand){
						// Spawns the shared pickup prefab "i" at the stand, in network group 0.
						// The buffered "Chip" RPC carries the chip id to all current and later
						// peers.
						itemObj=Network.Instantiate(Resources.Load("i"),transform.position,Quaternion.identity,0) as GameObject;
						itemObj.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered,itemID);
					}else{
						// Each of the three aspect values comes from the integer
						// Random.Range(0,5), whose upper bound is exclusive, so each is 0 to 4.
						Item newItem=new Item(itemID,1,0,0,0,new int[]{Random.Range(0,5),Random.Range(0,5),Random.Range(0,5)});
						// The item's fields are flattened into eight ints in a fixed order (id, q,
						// exp, tier, corrupted, then the three aspects) for the "Init" RPC.
						int[] p=new int[]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0],newItem.aspect[1],newItem.aspect[2]};
						itemObj=Network.Instantiate(Resources.Load("i"),transform.position,Quaternion.identity,0) as GameObject;
						itemObj.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered,p);
					}
					GetComponent<NetworkView>().RPC("Deactivate",RPCMode.AllBuffered);
				}
			}else{
				// The client sends its own NetworkPlayer so the server can address the Success
				// reply to it alone. No credits are removed until that reply comes.
				GetComponent<NetworkView>().RPC("RequestN",RPCMode.Server,Network.player);
			}
		}else{
			gameScript.Error(7);
		}
	}
	
	[RPC]
	void RequestN(NetworkPlayer p){
		if(!purchased){
			purchased=true;
			GameObject itemObj;
			if(isChipStand){
				itemObj=Network.Instantiate(Resources.Load("i"),transform.position,Quaternion.identity,0) as GameObject;
				itemObj.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered,itemID);
			}else{
				Item newItem=new Item(itemID,1,0,0,0,new int[]{Random.Range(0,5),Random.Range(0,5),Random.Range(0,5)});
				int[] itemData=new int[]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0],newItem.aspect[1],newItem.aspect[2]};
				itemObj=Network.Instantiate(Resources.Load("i"),transform.position,Quaternion.identity,0) as GameObject;
				itemObj.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered,itemData);
			}
			GetComponent<NetworkView>().RPC("Deactivate",RPCMode.AllBuffered);
			GetComponent<NetworkView>().RPC("Success",p);
		}
	}
	
	[RPC]
	void Success(){
		GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/purchase") as AudioClip,Menuu.soundLevel/10f);
		gameScript.RemoveCredits(cost);
		Menuu.characterStat[10]++;
	}
	
	/// <summary>
	/// The district level picks one of three tiers: below 5, 5 to 14, and 15 and up. Within a tier,
	/// ten cases are equally likely. Cases 0 to 7 pick an id from one of eight id families, and
	/// cases 8 and 9 give fixed ids. Integer Random.Range excludes its maximum, so Range(1,3) gives
	/// 1 or 2. Example: districtLevel 8 and i = 4 give Range(101,105), which is 101 to 104.
	/// </summary>
	int GetItem(){
		int id=0;
		if(GameScript.districtLevel<5){
			int i=Random.Range(0,10);
			switch(i){
			case 0:
				id=Random.Range(1,3);
				break;
			case 1:
				id=Random.Range(11,13);
				break;
			case 2:
				id=Random.Range(21,23);
				break;
			case 3:
				id=Random.Range(31,33);
				break;
			case 4:
				id=Random.Range(101,103);
				break;
			case 5:
				id=Random.Range(111,113);
				break;
			case 6:
				id=Random.Range(121,123);
				break;
			case 7:
				id=Random.Range(131,133);
				break;
			case 8:
				id=60;
				break;
			case 9:
				id=61;
				break;
			}
		}else if(GameScript.districtLevel<15){
			int i=Random.Range(0,10);
			switch(i){
			case 0:
				id=Random.Range(1,5);
				break;
			case 1:
				id=Random.Range(11,15);
				break;
			case 2:
				id=Random.Range(21,25);
				break;
			case 3:
				id=Random.Range(31,35);
				break;
			case 4:
				id=Random.Range(101,105);
				break;
			case 5:
				id=Random.Range(111,115);
				break;
			case 6:
				id=Random.Range(121,125);
				break;
			case 7:
				id=Random.Range(131,135);
				break;
			case 8:
				id=65;
				break;
			case 9:
				id=66;
				break;
			}
		}else{
			int i=Random.Range(0,10);
			switch(i){
			case 0:
				id=Random.Range(1,5);
				break;
			case 1:
				id=Random.Range(11,15);
				break;
			case 2:
				id=Random.Range(21,25);
				break;
			case 3:
				id=Random.Range(31,35);
				break;
			case 4:
				id=Random.Range(101,105);
				break;
			case 5:
				id=Random.Range(111,115);
				break;
			case 6:
				id=Random.Range(121,125);
				break;
			case 7:
				id=Random.Range(131,135);
				break;
			case 8:
				id=70;
				break;
			case 9:
				id=71;
				break;
			}
		}
		return id;
	}
	
	/// <summary>
	/// i is 0 to 99. Below 75 (75%) gives ids 1 to 17, 75 to 94 (20%) gives ids 52 to 57, and the
	/// remaining 5% gives ids 102 to 107.
	/// </summary>
	int GetChip(){
		int id=0;
		int i=Random.Range(0,100);
		if(i<75){
			id=Random.Range(1,18);
		}else if(i<95){
			id=Random.Range(52,58);
		}else{
			id=Random.Range(102,108);
		}
		return id;
	}
	/// <summary>
	/// An id below 100 costs 20 to 49, and 100 to 299 costs 50 to 199. Anything else keeps 0, but
	/// GetItem only yields ids below 300. Example: id 61 costs between 20 and 49.
	/// </summary>
	int GetItemCost(int id){
		int cost=0;
		if(id<100){//consumable
			cost=Random.Range(20,50);
		}else if(id<300){//material
			cost=Random.Range(50,200);
		}
		return cost;
	}
	
	/// <summary>
	/// The bands split at 51 and 101 to line up with GetChip's ranges: ids 1 to 17 cost 200 to 299,
	/// ids 52 to 57 cost 1000 to 1499, and ids 102 to 107 cost 4500 to 5499.
	/// </summary>
	int GetChipCost(int id){
		int cost=0;
		if(id<51){
			cost=Random.Range(200,300);
		}else if(id<101){
			cost=Random.Range(1000,1500);
		}else{
			cost=Random.Range(4500,5500);
		}
		return cost;
	}
	
	/// <summary>
	/// Ids with no listed name, and ids 86 to 100, give an empty string, so the stand's name text
	/// is blank for them.
	/// </summary>
	string GetItemName(int id){
		string n;
		switch(id){
			//consumable
		case 1:
			n="Planet Stone";
			break;
		case 2:
			n="Orichalcum";
			break;
		case 3:
			n="Galacticite";
			break;
		case 4:
			n="Zephyr";
			break;
		case 5:
			n="Flamethyst";
			break;
		case 6:
			n="Existence Gem";
			break;
		case 11:
			n="Tasty Herb";
			break;
		case 12:
			n="Glowshroom";
			break;
		case 13:
			n="Spicy Seed";
			break;
		case 14:
			n="Star Fruit";
			break;
		case 15:
			n="Aether Bulb";
			break;
		case 16:
			n="Chaos Leaf";
			break;
		case 21:
			n="Creature Eyeball";
			break;
		case 22:
			n="Monster Claw";
			break;
		case 23:
			n="Chitin Fragment";
			break;
		case 24:
			n="Beast Heart";
			break;
		case 25:
			n="Shiny Scale";
			break;
		case 26:
			n="Ectoplasm";
			break;
		case 31:
			n="Flutterfly";
			break;
		case 32:
			n="Dung Beetle";
			break;
		case 33:
			n="Ghast Bug";
			break;
		case 34:
			n="Thunderworm";
			break;
		case 35:
			n="Glowfly";
			break;
		case 36:
			n="Plasma Moth";
			break;
		case 50:
			n="Glob of Aether";
			break;
		case 51:
			n="World Fragment";
			break;
		case 52:
			n="Credit";
			break;
		case 53:
			n="Ashen Dust";
			break;
		case 60:
			n="Health Pack I";
			break;
		case 61:
			n="Mana Pack I";
			break;
		case 62:
			n="Energy Pack I";
			break;
		case 63:
			n="Droid Fuel";
			break;
		case 64:
			n="Anti-Poison";
			break;
		case 65:
			n="Health Pack II";
			break;
		case 66:
			n="Mana Pack II";
			break;
		case 67:
			n="Energy Pack II";
			break;
		case 68:
			n="Anti-Frost";
			break;
		case 69:
			n="Anti-Heat";
			break;
		case 70:
			n="Health Pack III";
			break;
		case 71:
			n="Mana Pack III";
			break;
		case 72:
			n="Energy Pack III";
			break;
		case 73:
			n="Elixir";
			break;
		case 74:
			n="Demonbrew";
			break;
		case 86:
			n="";
			break;
		case 87:
			n="";
			break;
		case 88:
			n="";
			break;
		case 89:
			n="";
			break;
		case 90:
			n="";
			break;
		case 91:
			n="";
			break;
		case 92:
			n="";
			break;
		case 93:
			n="";
			break;
		case 94:
			n="";
			break;
		case 95:
			n="";
			break;
		case 96:
			n="";
			break;
		case 97:
			n="";
			break;
		case 98:
			n="";
			break;
		case 99:
			n="";
			break;
		case 100:
			n="";
			break;
			//material
		case 101:
			n="Planet Emblem";
			break;
		case 102:
			n="Orichalcum Emblem";
			break;
		case 103:
			n="Galacticite Emblem";
			break;
		case 104:
			n="Zephyr Emblem";
			break;
		case 105:
			n="Flame Emblem";
			break;
		case 106:
			n="Existence Emblem";
			break;
		case 111:
			n="Herb Emblem";
			break;
		case 112:
			n="Shroom Emblem";
			break;
		case 113:
			n="Seed Emblem";
			break;
		case 114:
			n="Star Emblem";
			break;
		case 115:
			n="Aether Emblem";
			break;
		case 116:
			n="Chaos Emblem";
			break;
		case 121:
			n="Eyeball Emblem";
			break;
		case 122:
			n="Claw Emblem";
			break;
		case 123:
			n="Fragment Emblem";
			break;
		case 124:
			n="Beast Emblem";
			break;
		case 125:
			n="Shiny Emblem";
			break;
		case 126:
			n="Ectoplasm Emblem";
			break;
		case 131:
			n="Flutterfly Emblem";
			break;
		case 132:
			n="Beetle Emblem";
			break;
		case 133:
			n="Ghast Emblem";
			break;
		case 134:
			n="Thunderworm Emblem";
			break;
		case 135:
			n="Glowfly Emblem";
			break;
		case 136:
			n="Plasma Emblem";
			break;
			//Aetherblade
		case 300:
			n="Aetherblade";
			break;
		case 301:
			n="Bolt Edge";
			break;
		case 302:
			n="Colossus";
			break;
		case 303:
			n="Doomguard";
			break;
		case 304:
			n="Gadget Saber";
			break;
		case 305:
			n="Ragnarok";
			break;
		case 306:
			n="Helswath";
			break;
		case 307:
			n="Magemasher";
			break;
			//lance
		case 350:
			n="Aetherlance";
			break;
		case 351:
			n="Runelance";
			break;
		case 352:
			n="The Highwind";
			break;
		case 353:
			n="Gallatria's Spire";
			break;
		case 354:
			n="Abraxas";
			break;
		case 355:
			n="Cain's Lance";
			break;
		case 356:
			n="Dragon Tooth";
			break;
		case 357:
			n="White Piercer";
			break;
		//handgun
		case 400:
			n="Aethergun Mk.IV";
			break;
		case 401:
			n="Arcfire";
			break;
		case 402:
			n="Frost";
			break;
		case 403:
			n="Vengeance";
			break;
		case 404:
			n="Judgement";
			break;
		case 405:
			n="Golden Eye";
			break;
		case 406:
			n="Thrasher";
			break;
		case 407:
			n="Athena XVI";
			break;
		//cannon
		case 450:
			n="Aethercannon";
			break;
		case 451:
			n="Typhoon IX";
			break;
		case 452:
			n="Auto Rifle";
			break;
		case 453:
			n="Viking XXVII";
			break;
		case 454:
			n="Bazooka";
			break;
		case 455:
			n="The Wyvern";
			break;
		case 456:
			n="Aqualung";
			break;
		case 457:
			n="Heat Cannon";
			break;
		//knuckles
		case 500:
			n="Mage Gauntlet";
			break;
		case 501:
			n="Soul Reaver";
			break;
		case 502:
			n="Flame Lash";
			break;
		case 503:
			n="Wolt's Thunder";
			break;
		case 504:
			n="Gaia's Gale";
			break;
		case 505:
			n="Decimator";
			break;
		case 506:
			n="Dargon Idol";
			break;
		case 507:
			n="Red Lightning";
			break;
		//staff
		case 550:
			n="Aetherstaff";
			break;
		case 551:
			n="Pyroclasm";
			break;
		case 552:
			n="Astra";
			break;
		case 553:
			n="Thornwall";
			break;
		case 554:
			n="Seraphim";
			break;
		case 555:
			n="Nirvana";
			break;
		case 556:
			n="Conjurer's Staff";
			break;
		case 557:
			n="Wraithslayer";
			break;
		//shield
		case 600:
			n="Aethershield";
			break;
		case 601:
			n="Cadet Buckler";
			break;
		case 602:
			n="Aegis";
			break;
		case 603:
			n="Force Guard";
			break;
		case 604:
			n="Gallatria Sigil";
			break;
		case 605:
			n="Bolt Shield";
			break;
		case 606:
			n="Inferno Shield";
			break;
		case 607:
			n="Crest of Deephaven";
			break;
		//helmet
		case 700:
			n="Recruit Helm";
			break;
		case 701:
			n="Dunerider Helm";
			break;
		case 702:
			n="Behemoth Helm";
			break;
		case 703:
			n="Vorpal Helm";
			break;
		case 704:
			n="Titan Helm";
			break;
		case 705:
			n="Cadet Helmet";
			break;
		case 706:
			n="Admiral Helmet";
			break;
		case 707:
			n="Dunerider Helmet";
			break;
		case 708:
			n="Exarch Helmt";
			break;
		case 709:
			n="Aegis VII Helmet";
			break;
		case 710:
			n="Apprentice Hood";
			break;
		case 711:
			n="Prodigy Hood";
			break;
		case 712:
			n="Sandsteppe Hood";
			break;
		case 713:
			n="Revenant Hood";
			break;
		case 714:
			n="Wraith Hood";
			break;
		//Body
		case 800:
			n="Recruit Armor";
			break;
		case 801:
			n="Templar Armor";
			break;
		case 802:
			n="Behemoth Armor";
			break;
		case 803:
			n="Vorpal Armor";
			break;
		case 804:
			n="Titan Armor";
			break;
		case 805:
			n="Cadet Uniform";
			break;
		case 806:
			n="Admiral Uniform";
			break;
		case 807:
			n="Dunerider Uniform";
			break;
		case 808:
			n="Exarch Uniform";
			break;
		case 809:
			n="Aegis VII Uniform";
			break;
		case 810:
			n="Apprentice Robes";
			break;
		case 811:
			n="Prodigy Robes";
			break;
		case 812:
			n="Sandsteppe Robes";
			break;
		case 813:
			n="Revenant Robes";
			break;
		case 814:
			n="Wraith Robes";
			break;
		//accessory
		case 900:
			n="Ruby Ring";
			break;
		case 901:
			n="Power Patch";
			break;
		case 902:
			n="Basilisk Feather";
			break;
		case 903:
			n="TECWatch";
			break;
		case 904:
			n="Blue Ring";
			break;
		case 905:
			n="Purple Ring";
			break;
		case 906:
			n="Utility Belt";
			break;
		case 907:
			n="Aura Gadget";
			break;
		case 908:
			n="Life Bead";
			break;
		case 909:
			n="Necklace";
			break;
		case 910:
			n="Star Gauge";
			break;
		// C# matches switch cases by value, not position, so placing default here still lets ids
		// 1000 to 1002 reach their own cases below.
		default:
			n="";
			break;
		//droid
		case 1000:
			n="RCK 22";
			break;
		case 1001:
			n="FLWR 08";
			break;
		case 1002:
			n="BAT 17";
			break;
		}
		return n;
	}
	
	/// <summary>
	/// Unlisted ids return the empty initial value. Ids 51 and 101 share a name, but GetChip never
	/// rolls either of them.
	/// </summary>
	string GetChipName(int id){
		string n="";
		switch(id){
			//eight cell
		case 1:
			n="Swiftness";
			break;
		case 2:
			n="Vitality I";
			break;
		case 3:
			n="Strength I";
			break;
		case 4:
			n="Dexterity I";
			break;
		case 5:
			n="Tech I";
			break;
		case 6:
			n="Intelligence I";
			break;
		case 7:
			n="Faith I";
			break;
		case 8:
			n="Photon Blade";
			break;
		case 9:
			n="Dancing Slash";
			break;
		case 10:
			n="Triple Shot";
			break;
		case 11:
			n="Atalanta's Eye";
			break;
		case 12:
			n="Plasma Grenade";
			break;
		case 13:
			n="Gadget Turret";
			break;
		case 14:
			n="Blaze";
			break;
		case 15:
			n="Shock";
			break;
		case 16:
			n="Healing Ward";
			break;
		case 17:
			n="Bubble";
			break;
			//16 cell
		case 51:
			n="Alacrity";
			break;
		case 52:
			n="Vitality II";
			break;
		case 53:
			n="Strength II";
			break;
		case 54:
			n="Dexterity II";
			break;
		case 55:
			n="Tech II";
			break;
		case 56:
			n="Intelligence II";
			break;
		case 57:
			n="Faith II";
			break;
		case 101:
			n="Alacrity";
			break;
		case 102:
			n="Vitality X";
			break;
		case 103:
			n="Strength X";
			break;
		case 104:
			n="Dexterity X";
			break;
		case 105:
			n="Tech X";
			break;
		case 106:
			n="Intelligence X";
			break;
		case 107:
			n="Faith X";
			break;
		}
		return n;
	}
}
