/*
 * A purchasable stand that shows one item with its price and lets a player buy it over Unity's
 * legacy networking. Awake, or the Set RPC, fills the icon material and both copies of the name
 * and cost labels from itemID and cost, and the trigger callbacks show a hover object while a
 * layer-8 collider is inside. Request checks the local balance through GameScript, which it finds
 * on the main camera. The server spawns the item and deducts the cost itself. A client sends
 * RequestN to the server, and the server's Success reply makes the client deduct the cost and play
 * the purchase sound.
 */
using UnityEngine;
using System.Collections;

public class KylockeStand : MonoBehaviour {

	/// <summary>
	/// Selects the currency: scraps when true, fragments when false; it also selects which error
	/// code Request reports when funds are short.
	/// </summary>
	public bool isBuild;
	public int itemID;
	public int cost;
	public GameObject icon;
	public GameObject hover;
	public GameObject currency;
	/// <summary>
	/// Assigned lazily in Request, not in Awake. Success uses it without looking it up, so on a
	/// client it depends on Request having run there first.
	/// </summary>
	private GameScript gameScript;
	/// <summary>
	/// Set only by Deactivate; once true, OnTriggerEnter no longer shows the hover object.
	/// </summary>
	private bool deactivated;
	/// <summary>
	/// Acts as a short lock on the machine that spawns the item, so purchases arriving within half
	/// a second of each other spawn only one item.
	/// </summary>
	private bool purchased;
	/// <summary>
	/// Both array entries always receive the same string; each array must hold two assigned
	/// TextMesh objects, or the writes in Awake and Set fail.
	/// </summary>
	public TextMesh[] txtName = new TextMesh[2];
	public TextMesh[] txtCost = new TextMesh[2];

	/// <summary>
	/// Builds the display from inspector values; for example itemID 65 loads the material at
	/// "i/i65" and shows the name "Health Pack II".
	/// </summary>
	private void Awake(){
		icon.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + itemID);
		txtCost[0].text = "" + cost;
		txtCost[1].text = txtCost[0].text;
		txtName[0].text = "" + GetItemName(itemID);
		txtName[1].text = txtName[0].text;
	}

	/// <summary>
	/// Lets the network overwrite the stand's item and price. p must have at least two entries:
	/// index 0 is the item id and index 1 is the cost; any further entries are ignored. The display
	/// refresh repeats Awake's steps.
	/// </summary>
	[RPC]
	private void Set(int[] p){
		itemID = p[0];
		cost = p[1];
		
		icon.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + itemID);
		txtCost[0].text = "" + cost;
		txtCost[1].text = txtCost[0].text;
		txtName[0].text = "" + GetItemName(itemID);
		txtName[1].text = txtName[0].text;
	}

	/// <summary>
	/// Only objects on layer 8 trigger the hover, and a deactivated stand shows nothing.
	/// </summary>
	void OnTriggerEnter(Collider c){
		if(c.gameObject.layer == 8 && !deactivated){
			hover.SetActive(true);
		}
	}

	/// <summary>
	/// Turns the stand off for good by disabling its collider, so no trigger callbacks fire
	/// afterwards, and hiding both the icon and the hover object. It also adds one to
	/// Menuu.characterStat[10].
	/// </summary>
	[RPC]
	private void Deactivate(){
		print("deactivated");
		Menuu.characterStat[10] ++;
		GetComponent<Collider>().enabled = false;
		deactivated = true;
		icon.SetActive(false);
		hover.SetActive(false);
	}

	/// <summary>
	/// Hides the hover object even on a deactivated stand, where Deactivate has already hidden it.
	/// </summary>
	void OnTriggerExit(Collider c){
		if(c.gameObject.layer == 8){
			hover.SetActive(false);
		}
	}

	/// <summary>
	/// Releases the purchase lock after 0.5 s. The stand stays active, so the same item can be
	/// bought again afterwards.
	/// </summary>
	IEnumerator EndPurchased(){
		yield return new WaitForSeconds(0.5f);
		purchased = false;
	}

	/// <summary>
	/// Checks the balance only on the local machine. When funds are short it reports an error
	/// through GameScript; otherwise it takes the server path or the client path below.
	/// </summary>
	private void Request(){
		// The component is looked up by string name and cast with "as", so gameScript is null if
		// the main camera has no GameScript.
		if(!gameScript){gameScript = Camera.main.GetComponent("GameScript") as GameScript;}
		int funds = 0;
		if(isBuild){
			funds = gameScript.GetScraps();
		}else{
			funds = gameScript.GetFragments();
		}

		print("your credits:" + funds + " and the cost:" + cost);
		// An equal balance is enough; for example 30 fragments buy an item that costs 30.
		if(funds >= cost){
			print("You CAN purchase this.");
			// The host spends and spawns directly without sending any RPC to itself.
			if(Network.isServer){
				// While the lock is held, a second Request does nothing, so nothing is spent or
				// spawned.
				if(!purchased){
					purchased = true;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchase"), Menuu.soundLevel / 10);
					if(isBuild){
						gameScript.RemoveScraps(cost);
					}else{
						gameScript.RemoveFragments(cost);
					}
					
					// Builds a new item with quantity 1 and zeros in the next three fields. Its
					// three aspects are each rolled with Random.Range(0, 5), which gives integers
					// from 0 to 4.
					Item newItem = new Item(itemID, 1, 0, 0, 0, new int[3]{Random.Range(0, 5),Random.Range(0, 5),Random.Range(0, 5)});
					// Flattens the item into eight ints in field order (id, q, exp, tier,
					// corrupted, then the three aspects) so it can be sent as RPC arguments.
					int[] p = new int[8]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2]};
					
					// Spawns the "i" prefab on every peer at the stand's position, in network
					// group 0.
					GameObject itemObj = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position, Quaternion.identity, 0);
					// AllBuffered stores the Init call, so players who join later also receive the
					// item's data.
					itemObj.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, p);
					
					StartCoroutine(EndPurchased());
				}
			}else{
				// The client sends its own NetworkPlayer so the server knows whom to answer.
				// Nothing is deducted here; the client pays only when Success arrives.
				GetComponent<NetworkView>().RPC("RequestN", RPCMode.Server, Network.player);
			}
		}else{
			if(isBuild){
				// Error code 10 is reported for a scraps shortfall, and code 8 below for a
				// fragments shortfall.
				gameScript.Error(10);
			}else{
				gameScript.Error(8);
			}
		}
	}

	/// <summary>
	/// Runs on the server for a client's purchase. If the lock is held, the request is dropped and
	/// no Success is sent, so that client is not charged.
	/// </summary>
	[RPC]
	private void RequestN(NetworkPlayer p){
		if(!purchased){
			purchased = true;
			
			// Rolls and packs the item exactly as the host path in Request does.
			Item newItem = new Item(itemID, 1, 0, 0, 0, new int[3]{Random.Range(0, 5),Random.Range(0, 5),Random.Range(0, 5)});
			int[] s = new int[8]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2]};
			
			GameObject itemObj = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position, Quaternion.identity, 0);
			itemObj.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, s);
			// Sends Success only to the requesting player, who then deducts the cost locally.
			GetComponent<NetworkView>().RPC("Success", p);
			
			StartCoroutine(EndPurchased());
		}
	}

	/// <summary>
	/// Runs on the buying client. It subtracts the stand's current cost in the currency chosen by
	/// isBuild.
	/// </summary>
	[RPC]
	private void Success(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchase"), Menuu.soundLevel / 10);
		if(isBuild){
			gameScript.RemoveScraps(cost);
		}else{
			gameScript.RemoveFragments(cost);
		}
	}

	/// <summary>
	/// Rolls a random item id with three pools chosen by GameScript.districtLevel. Each of the ten
	/// cases has equal odds, and integer Random.Range excludes its upper bound. For example, at
	/// district level 3 case 2 yields 21 or 22, while at level 10 it yields 21 to 24.
	/// </summary>
	int GetItem(){
		int id = 0;
		if(GameScript.districtLevel < 5){
			int itemChance = Random.Range(0, 10);
			switch(itemChance){
			case 0:id = Random.Range(1, 3);break;
			case 1:id = Random.Range(11, 13);break;
			case 2:id = Random.Range(21, 23);break;
			case 3:id = Random.Range(31, 33);break;
			case 4:id = Random.Range(101, 103);break;
			case 5:id = Random.Range(111, 113);break;
			case 6:id = Random.Range(121, 123);break;
			case 7:id = Random.Range(131, 133);break;
			case 8:id = 60;break;
			case 9:id = 61;break;
			}
		}else if(GameScript.districtLevel < 15){
			int itemChance = Random.Range(0, 10);
			switch(itemChance){
			case 0:id = Random.Range(1, 5);break;
			case 1:id = Random.Range(11, 15);break;
			case 2:id = Random.Range(21, 25);break;
			case 3:id = Random.Range(31, 35);break;
			case 4:id = Random.Range(101, 105);break;
			case 5:id = Random.Range(111, 115);break;
			case 6:id = Random.Range(121, 125);break;
			case 7:id = Random.Range(131, 135);break;
			case 8:id = 65;break;
			case 9:id = 66;break;
			}
		}else{
			int itemChance = Random.Range(0, 10);
			switch(itemChance){
			case 0:id = Random.Range(1, 5);break;
			case 1:id = Random.Range(11, 15);break;
			case 2:id = Random.Range(21, 25);break;
			case 3:id = Random.Range(31, 35);break;
			case 4:id = Random.Range(101, 105);break;
			case 5:id = Random.Range(111, 115);break;
			case 6:id = Random.Range(121, 125);break;
			case 7:id = Random.Range(131, 135);break;
			case 8:id = 70;break;
			case 9:id = 71;break;
			}
		}
		return id;
	}

	/// <summary>
	/// Rolls 0 to 99: below 75 (75%) gives ids 1 to 17, 75 to 94 (20%) gives 52 to 57, and 95 to 99
	/// (5%) gives 102 to 107. For example, a roll of 80 picks an id from 52 to 57.
	/// </summary>
	int GetChip(){
		int id = 0;
		int chipChance = Random.Range(0, 100);
		if(chipChance < 75){
			id = Random.Range(1,18);
		}else if(chipChance < 95){
			id = Random.Range(52,58);
		}else{
			id = Random.Range(102,108);
		}
		return id;
	}

	/// <summary>
	/// Ids below 100 cost 20 to 49, and ids 100 to 299 cost 50 to 199. Any id of 300 or more
	/// returns 0.
	/// </summary>
	int GetItemCost(int id){
		int cost = 0;
		if(id < 100){cost = Random.Range(20,50);}
		else if(id < 300){cost = Random.Range(50,200);}
		return cost;
	}

	/// <summary>
	/// Ids below 51 cost 200 to 299, ids 51 to 100 cost 1000 to 1499, and anything higher costs
	/// 4500 to 5499. For example, chip 104 falls in the last band.
	/// </summary>
	int GetChipCost(int id){
		int cost = 0;
		if(id < 51){cost = Random.Range(200,300);}
		else if(id < 101){cost = Random.Range(1000,1500);}
		else {cost = Random.Range(4500,5500);}
		return cost;
	}

	/// <summary>
	/// Maps an item id to its display name; any id not listed falls to the default and returns an
	/// empty string.
	/// </summary>
	string GetItemName(int id){
		string name;
		switch(id){
		case 1: name = "Planet Stone"; break;
		case 2: name = "Orichalcum"; break;
		case 3: name = "Galacticite"; break;
		case 4: name = "Zephyr"; break;
		case 5: name = "Flamethyst"; break;
		case 6: name = "Existence Gem"; break;
			
		case 11: name = "Tasty Herb"; break;
		case 12: name = "Glowshroom"; break;
		case 13: name = "Spicy Seed";	break;
		case 14: name = "Star Fruit"; break;
		case 15: name = "Aether Bulb"; break;
		case 16: name = "Chaos Leaf"; break;
			
		case 21: name = "Creature Eyeball"; break;
		case 22: name = "Monster Claw";	break;
		case 23: name = "Chitin Fragment"; break;
		case 24: name = "Beast Heart"; break;
		case 25: name = "Shiny Scale"; break;
		case 26: name = "Ectoplasm"; break;
			
		case 31: name = "Flutterfly"; break;
		case 32: name = "Dung Beetle"; break;
		case 33: name = "Ghast Bug"; break;
		case 34: name = "Thunderworm"; break;
		case 35: name = "Glowfly"; break;
		case 36: name = "Plasma Moth"; break;
			
		case 50: name = "Glob of Aether"; break;
		case 51: name = "World Fragment";break;
		case 52: name = "Credit"; break;
		case 53: name = "Ashen Dust"; break;
		case 54: name = "Mystery Gift"; break;
		case 55: name = "Ion Ticket"; break;
		case 56: name = "Lightsworn Crystal"; break;
		case 57: name = "Scrap Metal"; break;
			
		case 60: name = "Health Pack I"; break;
		case 61: name = "Mana Pack I"; break;
		case 62: name = "Energy Pack I"; break;
		case 63: name = "Droid Fuel"; break;
		case 64: name = "Anti-Poison"; break;
			
		case 65: name = "Health Pack II"; break;
		case 66: name = "Mana Pack II"; break;
		case 67: name = "Energy Pack II"; break;
		case 68: name = "Anti-Frost"; break;
		case 69: name = "Anti-Heat"; break;
			
		case 70: name = "Health Pack III"; break;
		case 71: name = "Mana Pack III"; break;
		case 72: name = "Energy Pack III"; break;
		case 73: name = "Elixir"; break;
		case 74: name = "Demonbrew"; break;
			
		// Ids 86 through 100 are listed explicitly but return the same empty string as the
		// default.
		case 86: name = "";
			break;
		case 87: name = "";
			break;
		case 88: name = "";
			break;
		case 89: name = "";
			break;
		case 90: name = "";
			break;
		case 91: name = "";
			break;
		case 92: name = "";
			break;
		case 93: name = "";
			break;
		case 94: name = "";
			break;
		case 95: name = "";
			break;
		case 96: name = "";
			break;
		case 97: name = "";
			break;

		case 98: name = "";
			break;
		case 99: name = "";
			break;

		case 100: name = "";
			break;
			
		// Emblem ids repeat the material ids plus 100 in the same order, so 101 pairs with 1 and
		// 106 with 6; the other emblem groups follow the same pattern.
		case 101: name = "Planet Emblem"; break;//101 102 103 104 105 106
		case 102: name = "Orichalcum Emblem"; break;
		case 103: name = "Galacticite Emblem"; break;
		case 104: name = "Zephyr Emblem"; break;
		case 105: name = "Flame Emblem"; break;
		case 106: name = "Existence Emblem"; break;
			
		case 111: name = "Herb Emblem"; break;//111 112 113 114 115 116
		case 112: name = "Shroom Emblem"; break;
		case 113: name = "Seed Emblem"; break;
		case 114: name = "Star Emblem"; break;
		case 115: name = "Aether Emblem"; break;
		case 116: name = "Chaos Emblem"; break;
			
		case 121: name = "Eyeball Emblem"; break;//121 122 123 124 125 126
		case 122: name = "Claw Emblem"; break;
		case 123: name = "Fragment Emblem"; break;
		case 124: name = "Beast Emblem"; break;
		case 125: name = "Shiny Emblem"; break;
		case 126: name = "Ectoplasm Emblem"; break;
			
		case 131: name = "Flutterfly Emblem"; break;//131 132 133 134 135 136
		case 132: name = "Beetle Emblem"; break;
		case 133: name = "Ghast Emblem"; break;
		case 134: name = "Thunderworm Emblem"; break;
		case 135: name = "Glowfly Emblem"; break;
		case 136: name = "Plasma Emblem"; break;

		case 300: name = "Aetherblade"; break;//300-307
		case 301: name = "Bolt Edge"; break;
		case 302: name = "Colossus";	break;
		case 303: name = "Doomguard"; break;
		case 304: name = "Gadget Saber"; break;
		case 305: name = "Ragnarok"; break;
		case 306: name = "Helswath"; break;
		case 307: name = "Magemasher"; break;
			
		case 350: name = "Aetherlance"; break;//350-357
		case 351: name = "Runelance"; break;
		case 352: name = "The Highwind"; break;
		case 353: name = "Gallatria's Spire"; break;
		case 354: name = "Abraxas"; break;
		case 355: name = "Cain's Lance"; break;
		case 356: name = "Dragon Tooth"; break;
		case 357: name = "White Piercer"; break;
		
		case 400: name = "Aethergun Mk.IV"; break;//400-407
		case 401: name = "Arcfire"; break;
		case 402: name = "Frost"; break;
		case 403: name = "Vengeance"; break;
		case 404: name = "Judgement"; break;
		case 405: name = "Golden Eye"; break;
		case 406: name = "Thrasher"; break;
		case 407: name = "Athena XVI"; break;
			
		case 450: name = "Aethercannon"; break;//450-457
		case 451: name = "Typhoon IX"; break;
		case 452: name = "Auto Rifle"; break;
		case 453: name = "Viking XXVII"; break;
		case 454: name = "Bazooka"; break;
		case 455: name = "The Wyvern"; break;
		case 456: name = "Aqualung"; break;
		case 457: name = "Heat Cannon"; break;

		case 500: name = "Mage Gauntlet"; break;//500-507
		case 501: name = "Soul Reaver"; break;
		case 502: name = "Flame Lash"; break;
		case 503: name = "Wolt's Thunder"; break;
		case 504: name = "Gaia's Gale"; break;
		case 505: name = "Decimator"; break;
		case 506: name = "Dargon Idol"; break;
		case 507: name = "Red Lightning"; break;
			
		case 550: name = "Aetherstaff"; break;//550-557
		case 551: name = "Pyroclasm"; break;
		case 552: name = "Astra"; break;
		case 553: name = "Thornwall"; break;
		case 554: name = "Seraphim"; break;
		case 555: name = "Nirvana"; break;
		case 556: name = "Conjurer's Staff"; break;
		case 557: name = "Wraithslayer"; break;

		case 600: name = "Aethershield"; break;//600-607
		case 601: name = "Cadet Buckler"; break;
		case 602: name = "Aegis"; break;
		case 603: name = "Force Guard"; break;
		case 604: name = "Gallatria Sigil"; break;
		case 605: name = "Bolt Shield"; break;
		case 606: name = "Inferno Shield"; break;
		case 607: name = "Crest of Deephaven"; break;
			
		case 700: name = "Recruit Helm"; break;//700-714
		case 701: name = "Dunerider Helm"; break;
		case 702: name = "Nautilus Helm"; break;
		case 703: name = "Vorpal Helm"; break;
		case 704: name = "Titan Helm"; break;
		case 705: name = "Isaac Helm"; break;
		case 706: name = "Ultrom Helm"; break;
		case 707: name = "Brute Helm"; break;
		case 708: name = "Yoshimitsu Helm"; break;
		case 709: name = "Ghost Helm"; break;
		case 710: name = "Vigilante Helm"; break;
		case 711: name = "Wraith Helm"; break;
		case 712: name = "4th Age Helm [S]"; break;
		case 713: name = "4th Age Helm [R]"; break;
		case 714: name = "4th Age Helm [M]"; break;

		case 800: name = "Recruit Armor"; break;//800-812
		case 801: name = "Dunerider Armor"; break;
		case 802: name = "Nautilus Armor"; break;
		case 803: name = "Vorpal Armor"; break;
		case 804: name = "Titan Armor"; break;
		case 805: name = "Isaac Armor"; break;
		case 806: name = "Ultrom Armor"; break;
		case 807: name = "Brute Armor"; break;
		case 808: name = "Yoshimitsu Armor"; break;
		case 809: name = "Ghost Armor"; break;
		case 810: name = "Vigilante Armor"; break;
		case 811: name = "Wraith Armor"; break;
		case 812: name = "4th Age Armor"; break;

		case 900: name = "Ruby Ring"; break;//900-910
		case 901: name = "Power Patch"; break;
		case 902: name = "Basilisk Feather"; break;
		case 903: name = "TECWatch"; break;
		case 904: name = "Blue Ring"; break;
		case 905: name = "Purple Ring";	break;
		case 906: name = "Utility Belt"; break;
		case 907: name = "Aura Gadget"; break;
		case 908: name = "Life Bead"; break;
		case 909: name = "Necklace";	break;
		case 910: name = "Star Gauge";	break;

		//drones
		case 1000: name = "RCK 22";//1000-1005
			break;
		case 1001: name = "FLWR 08";
			break;
		case 1002: name = "BAT 17";
			break;
		case 1003: name = "OBSIDIAN 64";
			break;
		case 1004: name = "HELPR 55";
			break;
		case 1005: name = "GUARDIAN 07";
			break;

		//blocks
		case 2000: name = "Scrapmetal Block";
			break;
		case 2001: name = "Glass Block";
			break;
		case 2002: name = "Firesteel Block";
			break;
		case 2100: name = "Storage Block";
			break;
		case 2101: name = "Forge Block";
			break;
		case 2102: name = "Emblem Block";
			break;
		case 2103: name = "Combat Block";
			break;
		case 2104: name = "Alchemy Block";
			break;
		case 2105: name = "Computer Block";
			break;
		case 2106: name = "Portal Block";
			break;
		case 2107: name = "Ship Droid Block";
			break;
		case 2108: name = "Door Block";
			break;
		case 2200: name = "Scrapmetal Wall";
			break;
		case 2300: name = "Scrapmetal Platform";
			break;
		case 2400: name = "Engine Block";
			break;
		case 2401: name = "Blue Light";
			break;
		case 2402: name = "Red Light";
			break;

		default: name = ""; break;
		}
		
		return name;
	}

	/// <summary>
	/// Maps a chip id to its display name, starting from an empty string so that unlisted ids
	/// return "". Ids 51 and 101 both map to "Alacrity".
	/// </summary>
	string GetChipName(int id){
		string name = "";
		switch(id){
		case 1: name = "Swiftness";	break;//1-8
		case 2: name = "Vitality I";	break;
		case 3: name = "Strength I";	break;
		case 4: name = "Dexterity I";	break;
		case 5: name = "Tech I";	break;
		case 6: name = "Intelligence I";	break;
		case 7: name = "Faith I";	break;
		case 8: name = "Photon Blade";	break;

		case 9: name = "Dancing Slash";	break;//9-17
		case 10: name = "Triple Shot"; break;
		case 11: name = "Atalanta's Eye"; break;
		case 12: name = "Plasma Grenade"; break;
		case 13: name = "Gadget Turret"; break;
		case 14: name = "Blaze"; break;
		case 15: name = "Shock"; break;
		case 16: name = "Healing Ward"; break;
		case 17: name = "Bubble"; break;
		
		case 51: name = "Alacrity";	break;//51-57
		case 52: name = "Vitality II";	break;
		case 53: name = "Strength II";	break;
		case 54: name = "Dexterity II";	break;
		case 55: name = "Tech II";	break;
		case 56: name = "Intelligence II";	break;
		case 57: name = "Faith II";	break;
			
		case 101: name = "Alacrity";	break;//101-107
		case 102: name = "Vitality X";	break;
		case 103: name = "Strength X";	break;
		case 104: name = "Dexterity X";	break;
		case 105: name = "Tech X";	break;
		case 106: name = "Intelligence X";	break;
		case 107: name = "Faith X";	break;
		}
		return name;
	}
}
