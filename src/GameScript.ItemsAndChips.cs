/*
 * Handles item and combat-chip pickups into fixed-size slot arrays, spawns dropped items over the
 * network, and maps numeric ids to names, descriptions, costs and base stats. AddItemGather,
 * AddItem and AddChip each look for a slot, then refresh the matching UI. Item ids below 300 or
 * from 2000 up stack to 9999 per slot, and every other item takes a free slot of its own. AddItem
 * always answers the pickup object's "FinalReply" with whether the item was stored, and AddChip
 * answers only on success. The server replies by a local SendMessage and a client sends an RPC to
 * the server. The remaining methods are switch lookups that return a default for unknown ids.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {

	/// <summary>
	/// Redraws gather slot i. The icon material is loaded from "i/i" plus the id, a tier background
	/// is shown only for non-stackable items, and the quantity label appears only when there is
	/// more than one.
	/// </summary>
	private void RefreshSlotGather(int i){
		gatherStorageIcon[i].GetComponent<Renderer>().material = (Material) Resources.Load("i/i"+gatherStorage[i].id);
		AnimIcon aniIcon = (AnimIcon) gatherStorageIconBack[i].GetComponent("AnimIcon");
		// Uses the same stackable-id test as AddItemGather, so a stackable item never shows a tier
		// background and its icon animation is reset to 0.
		if(gatherStorage[i].id < 300  || gatherStorage[i].id >= 2000){
			gatherStorageIconBack[i].SetActive(false);
			aniIcon.anim = 0;
		}
		else{
			gatherStorageIconBack[i].GetComponent<Renderer>().material = (Material) Resources.Load("iBack"+gatherStorage[i].tier);
			// Only tier 3 sets the background's AnimIcon animation to 1; every other tier sets it
			// to 0.
			if(gatherStorage[i].tier == 3){
				aniIcon.anim = 1;
			}else{
				aniIcon.anim = 0;
			}
			gatherStorageIconBack[i].SetActive(true);
		}
		
		// A quantity of 1 leaves the label blank, and so does an empty slot with q 0.
		if(gatherStorage[i].q > 1){
			txtQgatherStorage[i].text = ""+gatherStorage[i].q;
			
		}else{
			txtQgatherStorage[i].text = "";
		}
	}
	
	/// <summary>
	/// Adds one unit of id to the nine-slot gather storage. The method contains no yield and
	/// returns null, so its body runs straight through when called and it hands back no enumerator.
	/// </summary>
	public IEnumerator AddItemGather(int id){
		Item item = new Item(id,1,0,0,0,new int[] {0,0,0});
		
		int i = 0;
		bool stack = false;
		bool added = false;
		// A stackable id goes to the first slot with the same id that is still below 9999. Since
		// only one unit is added, the slot can reach 9999 but cannot pass it.
		if(id < 300  || id >= 2000){
			//stackable
		
			for(i=0;i<9;i++){
				if(gatherStorage[i].id == id && gatherStorage[i].q < 9999){
					gatherStorage[i].q += 1;
					if(menuGather.activeSelf)RefreshSlotGather(i);
					added = true;
					stack = true;
					break;
				}
			}
		}
		// With no stack to join, the new item goes into the first slot whose id is 0. If all nine
		// slots are taken, nothing is stored and nothing is reported.
		if(!stack){
			for(i=0;i<9;i++){
				if(gatherStorage[i].id == 0){
					gatherStorage[i] = item;
					if(menuGather.activeSelf)RefreshSlotGather(i);
					added = true;
					break;
				}
			}
		}
		// The whole storage view is rebuilt only while the gather menu is open, the same condition
		// that guards the single-slot refreshes above.
		if(menuGather.activeSelf)RefreshGatherStorage();
		return null;
	}

	
	/// <summary>
	/// Puts the chip id into the first zero entry among the first 38 entries of combatChips. When
	/// none is free, nothing plays, no text appears and the pickup object gets no reply.
	/// </summary>
	public void AddChip(PackageChip p){
		int i = 0;
		bool added = false;
		for(i = 0; i < 38; i++){
			if(combatChips[i] == 0){
				combatChips[i] = p.id;
				RefreshCombatBar();
				added = true;
				break;
			}
		}
		if(added){
			// The volume is soundLevel divided by 10, so a sound level of 7 plays the clip at 0.7.
			GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/pickup"),Menuu.soundLevel/10f);
			Vector3 playerPos = MenuScript.player.transform.position;
			// The floating pickup text is spawned one unit above the player at z -3.2.
			GameObject txt = (GameObject) Instantiate(Resources.Load("txtGet"),new Vector3(playerPos.x,playerPos.y+1f,-3.2f),Quaternion.identity);
			txt.SendMessage("InitChip",GetChipName(p.id));
			// The server calls FinalReply directly on the pickup object, and a client sends it to
			// the server through that object's NetworkView.
			if(Network.isServer){
				p.obj.SendMessage("FinalReply",added);
			}else{
				p.obj.GetComponent<NetworkView>().RPC("FinalReply",RPCMode.Server, added);
			}
			// HP and mana displays are updated after the combat bar changes.
			UpdateHP();
			UpdateMana();
		}
	}
	
	/// <summary>
	/// Tries to stack the package's item, then tries a free slot, shows pickup feedback if it was
	/// stored, and always replies to package.obj. There is no yield, so the body runs immediately
	/// and returns null.
	/// </summary>
	public IEnumerator AddItem(Package package){
		int i = 0;
		bool stack = false;
		bool added = false;
		// A quantity of 0 is treated as 1, so a package always adds at least one unit.
		if(package.item.q == 0){
			package.item.q = 1;
		}
		if(package.item.id < 300 || package.item.id >= 2000){
			//stackable
		
			for(i=0;i<36;i++){
				if(inventory[i].id == package.item.id && inventory[i].q < 9999){
					inventory[i].q += package.item.q;
					// Any amount above 9999 is split off and added again. For example, a slot
					// holding 9990 that gets 20 reaches 10010, the slot is capped at 9999, and a
					// new package of 11 goes back through AddItem. That nested call skips the
					// now-full slot because it checks q < 9999, and it shows its own pickup text
					// and sends its own FinalReply.
					if(inventory[i].q > 9999){
						Item overflowItem = new Item(package.item.id,inventory[i].q-9999,0,0,0,new int[3] {0,0,0});
						inventory[i].q = 9999;
						Package overflowPackage = new Package(overflowItem,package.obj);
						AddItem(overflowPackage);
					}
					
					RefreshSlot(i);
					added = true;
					stack = true;
					break;
				}
			}
		}
		// Ids from 1000 to 1999 are not stackable, and they are placed starting at slot 6, so
		// slots 0 to 5 never receive them. All other new items search from slot 0.
		int start = 0;
		if(package.item.id >= 1000 && package.item.id < 2000){
			start = 6;
		}
		if(!stack){
			
			for(i=start;i<36;i++){
				if(inventory[i].id == 0){
					// The slot stores the package's own Item object, with the quantity adjusted
					// above.
					inventory[i] = package.item;
					RefreshSlot(i);
					added = true;
					break;
				}
			}
		}
		if(added){
			GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/pickup"),Menuu.soundLevel/10f);
			Vector3 playerPos = MenuScript.player.transform.position;
			GameObject txt = (GameObject) Instantiate(Resources.Load("txtGet"),new Vector3(playerPos.x,playerPos.y+1f,-3.2f),Quaternion.identity);
			// The pickup text shows the package's quantity as it was received, including any part
			// that went to an overflow slot.
			Package1 package1 = new Package1(GetItemName(package.item.id),package.item.q);
			txt.SendMessage("Init",package1);
		}
		// The reply is sent even when added is false, so the pickup object learns that the
		// inventory was full.
		if(Network.isServer){
			package.obj.SendMessage("FinalReply",added);
		}else{
			package.obj.GetComponent<NetworkView>().RPC("FinalReply",RPCMode.Server, added);
		}
		return null;
	}

	/// <summary>
	/// Builds a fresh single item and packs it into eight ints: id, q, exp, tier, corrupted and the
	/// three aspects. The server spawns the networked "i" prefab itself, and a client asks the
	/// server to spawn it through SpawnItem.
	/// </summary>
	public void SpawnDroppedItem(int id, Vector3 pos){
		Item item = new Item(id,1,0,0,0,new int[] {0,0,0});
		int[] st = new int[] {item.id,item.q,item.exp,item.tier,item.corrupted,item.aspect[0],item.aspect[1],item.aspect[2]};
		if(Network.isServer){
			GameObject spawn = (GameObject) Network.Instantiate(Resources.Load("i"),pos,Quaternion.identity,0);
			// AllBuffered makes players who join later also receive Init. The int array is wrapped
			// so that it arrives as Init's one argument.
			spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[] {st});
		}else{
			GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, st, pos);
		}
	}
	
	/// <summary>
	/// Runs on the server when a client calls it, and repeats the server branch of SpawnDroppedItem
	/// with the client's packed array and position.
	/// </summary>
	[RPC]
	void SpawnItem(int[] st, Vector3 pos){
		GameObject spawn = (GameObject) Network.Instantiate(Resources.Load("i"),pos,Quaternion.identity,0);
		spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[] {st});
	}
	
	
	/// <summary>
	/// Starts Wipe, which waits 0.2 seconds, turns itemWiper on for 0.5 seconds, then turns it off.
	/// </summary>
	void StartWipe(){
		StartCoroutine(Wipe());
	}
	IEnumerator Wipe(){
		yield return new WaitForSeconds(0.2f);
		itemWiper.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		itemWiper.SetActive(false);
	}
	
	/// <summary>
	/// Each level needs 1.4 times the experience of the one before, starting at 50. For example,
	/// exp 49 gives level 1, exp 50 gives level 2 (the next step is 70), and exp 120 gives level 3
	/// because 120 - 50 = 70 meets the 70 step. Zero or negative exp gives level 1.
	/// </summary>
	int GetItemLevel(int exp){
		int lvl = 1;
		float expCur = exp;
		float expNext = 50;
		while(expCur >= expNext){
			expCur = expCur - expNext;
			expNext *= 1.4f;
			
			lvl += 1;
		}
		return lvl;
	}
	/// <summary>
	/// Aspect ids come in blocks: 1–10, 51–60, 101–110 and 151–160. Several names repeat across
	/// blocks, so a name does not identify an id. Unknown ids return "-".
	/// </summary>
	string GetGearAspect(int id){
		string name = "";
		switch(id){
		    case 1: name = "Auraslash"; break;
		    case 2: name = "Lifelink"; break;
		    case 3: name = "Berserk"; break;
		    case 4: name = "Heavy Slash"; break;
		    case 5: name = "Quicken"; break;
		    case 6: name = "Tornado"; break;
		    case 7: name = "Magus"; break;
		    case 8: name = "Blessed"; break;
		    case 9: name = "Greed"; break;
		    case 10: name = "Wrath"; break;
		    
		    case 51: name = "Blitz"; break;
		    case 52: name = "Snipe"; break;
		    case 53: name = "Dashdance"; break;
			case 54: name = "Deityblast"; break;
			case 55: name = "Galeshot"; break;
			case 56: name = "Chaosbeam"; break;
			case 57: name = "Spellslinger"; break;
			case 58: name = "Energy Bomb"; break;
			case 59: name = "Greed"; break;
			case 60: name = "Annihilator"; break;
			
			case 101: name = "Blitz"; break;
			case 102: name = "Snipe"; break;
			case 103: name = "Dashdance"; break;
			case 104: name = "Deityblast"; break;
			case 105: name = "Galeshot"; break;
			case 106: name = "Chaosbeam"; break;
			case 107: name = "Spellslinger"; break;
			case 108: name = "Energy Bomb"; break;
			case 109: name = "Greed"; break;
			case 110: name = "Annihilator"; break;
			
			case 151: name = "Speed"; break;
			case 152: name = "Defense"; break;
			case 153: name = "Aura Armor"; break;
			case 154: name = "Deityblast"; break;
			case 155: name = "Galeshot"; break;
			case 156: name = "Chaosbeam"; break;
			case 157: name = "Spellslinger"; break;
			case 158: name = "Energy Bomb"; break;
			case 159: name = "Greed"; break;
			case 160: name = "Annihilator"; break;
		    default: name = "-"; break;
		}
		return name;
	}
	
	/// <summary>
	/// Gives the full stat name for ids 1 to 6, and an empty string for any other id.
	/// </summary>
	string GetStatInfo(int id){
		string info = "";
		switch(id){
		case 1: info = "Vitality"; break;
		case 2: info = "Strength"; break;
		case 3: info = "Dexterity"; break;
		case 4: info = "Tech"; break;
		case 5: info = "Magic"; break;
		case 6: info = "Faith"; break;
		default: break;
		}
		return info;
	}
	
	/// <summary>
	/// Gives the description text for stat ids 1 to 6. It contains embedded line breaks for
	/// display, and any other id gives an empty string.
	/// </summary>
	string GetStatDesc(int id){
		string info = "";
		switch(id){
		case 1: info = "Bonus Hitpoints"; break;
		case 2: info = "Power with Swords &\nLances"; break;
		case 3: info = "Power with Guns &\nCannons"; break;
		case 4: info = "Power with certain\nCombat Chips"; break;
		case 5: info = "Bonus Mana\nPower with Gauntlets"; break;
		case 6: info = "Bonus Mana\nPower with Staffs"; break;
		default: break;
		}
		return info;
	}
	
	
	/// <summary>
	/// Gives the three-letter stat abbreviation for ids 1 to 6, and an empty string for any other
	/// id.
	/// </summary>
	string GetStatName(int id){
		string name = "";
		switch(id){
		case 1: name = "VIT"; break;
		case 2: name = "STR"; break;
		case 3: name = "DEX"; break;
		case 4: name = "TEC"; break;
		case 5: name = "MAG"; break;
		case 6: name = "FTH"; break;
		default: break;
		}
		return name;
	}
	/// <summary>
	/// Returns six base stat values for a gear id. Unknown ids return all zeros. Each call builds a
	/// new array, so a caller can change the result without affecting later lookups.
	/// </summary>
	int[] GetGearBaseStats(int id){
		int[] baseStats = new int[] {0,0,0,0,0,0};
		switch(id){
		//COMMON
		//sword
		case 300: baseStats = new int[] {1,1,1,0,0,0}; break; 
		case 301: baseStats = new int[] {0,1,1,0,1,0}; break;
		case 302: baseStats = new int[] {1,2,0,0,0,0}; break;
		case 303: baseStats = new int[] {2,0,0,0,0,1}; break;
		case 304: baseStats = new int[] {0,1,0,2,0,0}; break;
		case 305: baseStats = new int[] {0,1,1,0,0,1}; break;
		
		//rare
		case 350: baseStats = new int[] {1,1,1,0,0,0}; break; //sword
		case 351: baseStats = new int[] {0,1,1,0,1,0}; break;
		case 352: baseStats = new int[] {1,2,0,0,0,0}; break;
		case 353: baseStats = new int[] {2,0,0,0,0,1}; break;
		case 354: baseStats = new int[] {0,1,0,2,0,0}; break;
		case 355: baseStats = new int[] {0,1,1,0,0,1}; break;
		
		case 400: baseStats = new int[] {1,0,1,1,0,0}; break; //gun
		case 401: baseStats = new int[] {0,0,1,0,2,0}; break;
		case 402: baseStats = new int[] {0,0,1,0,1,2}; break;
		case 403: baseStats = new int[] {2,0,1,0,0,0}; break;
		case 404: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 405: baseStats = new int[] {0,0,2,1,0,0}; break;
		//rare
		case 450: baseStats = new int[] {1,0,1,1,0,0}; break; //gun
		case 451: baseStats = new int[] {0,0,1,0,2,0}; break;
		case 452: baseStats = new int[] {0,0,1,0,1,2}; break;
		case 453: baseStats = new int[] {2,0,1,0,0,0}; break;
		case 454: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 455: baseStats = new int[] {0,0,2,1,0,0}; break;
		
		case 500: baseStats = new int[] {1,0,0,1,1,0}; break; //cannon
		case 501: baseStats = new int[] {0,0,1,0,2,0}; break;
		case 502: baseStats = new int[] {0,0,0,0,2,1}; break;
		case 503: baseStats = new int[] {1,0,0,0,2,0}; break;
		case 504: baseStats = new int[] {0,0,0,0,3,0}; break;
		case 505: baseStats = new int[] {2,0,0,0,1,0}; break;
		
		//rare
		case 550: baseStats = new int[] {1,0,0,1,1,0}; break;//cannon
		case 551: baseStats = new int[] {0,0,1,0,2,0}; break;
		case 552: baseStats = new int[] {0,0,0,0,2,1}; break;
		case 553: baseStats = new int[] {1,0,0,0,2,0}; break;
		case 554: baseStats = new int[] {0,0,0,0,3,0}; break;
		case 555: baseStats = new int[] {2,0,0,0,1,0}; break;
		
		case 600: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 601: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 602: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 603: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 604: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 605: baseStats = new int[] {1,0,0,0,2,0}; break;
		
		case 700: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 701: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 702: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 703: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 704: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 705: baseStats = new int[] {1,0,0,0,2,0}; break;
		
		case 706: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 707: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 708: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 709: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 710: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 711: baseStats = new int[] {1,0,0,0,2,0}; break;
		
		// Ids 712 to 714 and 812 have much higher values than the rest of the table.
		case 712: baseStats = new int[] {9,9,3,3,3,3}; break;
		case 713: baseStats = new int[] {3,3,9,9,3,3}; break;
		case 714: baseStats = new int[] {3,3,3,3,9,9}; break;
		
		case 800: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 801: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 802: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 803: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 804: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 805: baseStats = new int[] {1,0,0,0,2,0}; break;
		
		case 806: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 807: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 808: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 809: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 810: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 811: baseStats = new int[] {1,0,0,0,2,0}; break;
		
		case 812: baseStats = new int[] {3,3,3,3,3,3}; break;
		
		case 900: baseStats = new int[] {1,1,1,0,0,0}; break;
		case 901: baseStats = new int[] {2,0,0,2,0,0}; break;
		case 902: baseStats = new int[] {2,1,0,0,0,0}; break;
		case 903: baseStats = new int[] {0,0,0,1,1,1}; break;
		case 904: baseStats = new int[] {0,0,0,0,0,3}; break;
		case 905: baseStats = new int[] {1,0,0,0,2,0}; break;

		}
		return baseStats;
	}
	
	/// <summary>
	/// Maps class indexes 0 to 14 to names, and returns an empty string for any other value.
	/// </summary>
	string GetClassName(int a){
		string className = "";
		switch(a){
			case 0: className = "Enforcer"; break;
			case 1: className = "Mercenary"; break;
			case 2: className = "Anarch"; break;
			case 3: className = "Adept"; break;
			case 4: className = "Medic"; break;
			case 5: className = "Vanguard"; break;
			case 6: className = "Reaper"; break;
			case 7: className = "Spellblade"; break;
			case 8: className = "Cyberknight"; break;
			case 9: className = "Bounty Hunter"; break;
			case 10: className = "Telepath"; break;
			case 11: className = "Inquisitor"; break;
			case 12: className = "Datamancer"; break;
			case 13: className = "Chemist"; break;
		    case 14: className = "Awakened"; break;
		    
		}
		return className;
	}
	
	/// <summary>
	/// Adds a fixed offset of 100, so id 5 gives 105.
	/// </summary>
	int GetEmblemID(int id){
		return id+100;
	}
	
	/// <summary>
	/// Unknown ids return an empty string. Ids 51 and 101 share the name "Alacrity".
	/// </summary>
	string GetChipName(int id){
		string name = "";
		switch(id){
		case 1: name = "Swiftness"; break;
		case 2: name = "Vitality I"; break;
		case 3: name = "Strength I"; break;
		case 4: name = "Dexterity I"; break;
		case 5: name = "Tech I"; break;
		case 6: name = "Intelligence I"; break;
		case 7: name = "Faith I"; break;
		case 8: name = "Photon Blade"; break;
		case 9: name = "Dancing Slash"; break;
		case 10: name = "Triple Shot"; break;
		case 11: name = "Atalanta's Eye"; break;
		case 12: name = "Plasma Grenade"; break;
		case 13: name = "Gadget Turret"; break;
		case 14: name = "Blaze"; break;
		case 15: name = "Shock"; break;
		case 16: name = "Healing Ward"; break;
		case 17: name = "Bubble"; break;
		case 51: name = "Alacrity"; break;
		case 52: name = "Vitality II"; break;
		case 53: name = "Strength II"; break;
		case 54: name = "Dexterity II"; break;
		case 55: name = "Tech II"; break;
		case 56: name = "Intelligence II"; break;
		case 57: name = "Faith II"; break;
		
		case 101: name = "Alacrity"; break;
		case 102: name = "Vitality X"; break;
		case 103: name = "Strength X"; break;
		case 104: name = "Dexterity X"; break;
		case 105: name = "Tech X"; break;
		case 106: name = "Intelligence X"; break;
		case 107: name = "Faith X"; break;
		
		
		}
		return name;
	}
	/// <summary>
	/// Only ids 1 and 8 to 17 have a cost. Every other id, including the stat chips 2 to 7 and the
	/// 51+ and 101+ ranges, returns -1.
	/// </summary>
	int GetChipCost(int id){
		int cost = 0;
		switch(id){
		case 1: cost = 5; break;
		case 8: cost = 5; break;
		case 9: cost = 2; break;
		case 10: cost = 5; break;
		case 11: cost = 5; break;
		case 12: cost = 2; break;
		case 13: cost = 5; break;
		case 14: cost = 2; break;
		case 15: cost = 2; break;
		case 16: cost = 10; break;
		case 17: cost = 5; break;
		default: cost = -1; break;
		}
		return cost;
	}
	/// <summary>
	/// Unknown ids, including 51 and 101, return an empty string. Stat chips in the 52–57 and
	/// 102–107 ranges give +7 and +15 where ids 2–7 give +3.
	/// </summary>
	string GetChipDesc(int id){
		string desc = "";
		switch(id){
		case 1: desc = "+7 Movement speed for 20 seconds."; break;
		case 2: desc = "+3 Vitality"; break;
		case 3: desc = "+3 Strength"; break;
		case 4: desc = "+3 Dexterity"; break;
		case 5: desc = "+3 Tech"; break;
		case 6: desc = "+3 Intelligence"; break;
		case 7: desc = "+3 Faith"; break;
		case 8: desc = "Summon massive blades of energy that rotate around you\nfor 20 seconds. Damage scales with Strength."; break;
		case 9: desc = "Dash towards the mouse cursor, shooting a ball of\nenergy in the opposite direciton. Damage scales with\nStrength."; break;
		case 10: desc = "Next attack with a Gun or Cannon will fire 3\nprojectiles."; break;
		case 11: desc = "Summon Atalanta's Eye at the mouse cursor. All\nGun or Cannon projectiles that pass through will deal\nbonus damage. Scales with Dexterity."; break;
		case 12: desc = "Throw a Plasma Gadget towards mouse cursor.\nIt explodes after a short duration. Scales with Tech."; break;
		case 13: desc = "Summon a small turret that fires towards your\ncursor. Scales with Tech."; break;
		case 14: desc = "Conjure a ball of fire that hurls towards the\nmouse cursor. Scales with Intelligence."; break;
		case 15: desc = "A bolt of lightning deals damage in a vertical pillar. Scales with Intelligence."; break;
		case 16: desc = "Summon a Healing Ward at your location, healing allies\n1HP per second. Duration is equal to your Faith\nstat."; break;
		case 17: desc = "All nearby allies gain a bubble shield for 20 seconds,\nReducing the next hit by your Faith stat."; break;
		case 52: desc = "+7 Vitality"; break;
		case 53: desc = "+7 Strength"; break;
		case 54: desc = "+7 Dexterity"; break;
		case 55: desc = "+7 Tech"; break;
		case 56: desc = "+7 Intelligence"; break;
		case 57: desc = "+7 Faith"; break;
		
		case 102: desc = "+15 Vitality"; break;
		case 103: desc = "+15 Strength"; break;
		case 104: desc = "+15 Dexterity"; break;
		case 105: desc = "+15 Tech"; break;
		case 106: desc = "+15 Intelligence"; break;
		case 107: desc = "+15 Faith"; break;
		}
		return desc;
	}
}
