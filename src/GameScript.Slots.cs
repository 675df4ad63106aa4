/*
 * Moves items between the held cursor item (holdingItem) and the inventory, paged storage, gather
 * storage, craft slots and combat chip slots in response to clicks, and keeps derived state in
 * step. Most place, select, split, combine and swap methods change one slot and holdingItem, then
 * call the matching Refresh method so the UI matches the arrays. Inventory slots 36 to 41 only
 * take certain id ranges and feed equippedIDs and GEARSTAT, which are rebroadcast through a
 * buffered RPC. Ids 1000 to 1999 in slots 0 to 5 adjust droidCount and the droid manager.
 * Shift-click coroutines move whole stacks under the shiftclicking flag, and stack counts are
 * capped at 9999.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public partial class GameScript : MonoBehaviour {

	/// <summary>
	/// Only the held id is stored in combatChips; the held item is replaced by an empty one and
	/// holdingCombatChip is cleared. HP and mana are refreshed afterwards because the chip set has
	/// changed.
	/// </summary>
	private void PlaceCombatChip (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		combatChips [slot] = holdingItem.id;
		holdingItem = EmptyItem();
		RefreshCombatChipMenu ();
		holdingCombatChip = false;
		RefreshHoldingSlot ();
		UpdateHP ();
		UpdateMana ();
	}
	
	private void PlaceItemStorage (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		// Storage is one flat array shown 30 slots per page: page-local slot 5 on page 2 maps to
		// index 5 + 2 * 30 = 65, while RefreshSlotStorage takes the page-local slot.
		int trueI = slot + curStoragePage * 30;
		storage [trueI] = holdingItem;
		holdingItem = EmptyItem();
		RefreshSlotStorage (slot);
		RefreshHoldingSlot ();

	}

	private void PlaceItem (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		// Because && binds tighter than ||, each slot test pairs with its own range: slot 36 takes
		// ids 300 to 599, 37 takes 600 to 699, 38 takes 700 to 799, 39 takes 800 to 899, and 40
		// and 41 take 900 to 999. Slots 0 to 5 refuse ids 1000 to 1999 once droidCount is 3 or
		// more. Every other slot accepts any id.
		if(slot == 36 && (holdingItem.id < 300 || holdingItem.id > 599) ||
		   slot == 37 && ((holdingItem.id < 600 || holdingItem.id > 699)) ||
		   slot == 38 && ((holdingItem.id < 700 || holdingItem.id > 799)) ||
		   slot == 39 && ((holdingItem.id < 800 || holdingItem.id > 899)) ||
		   (slot == 40 || slot == 41)  && ((holdingItem.id < 900 || holdingItem.id > 999)) ||
		   slot < 6 && holdingItem.id >= 1000 && holdingItem.id < 2000 && droidCount >= 3
		   ){
			Error(2);
		}else{
			if(emblemAgain == true){
				EmblemForging();
			}
			inventory [slot] = holdingItem;
			holdingItem = EmptyItem();
			RefreshSlot (slot);
			RefreshHoldingSlot ();
			print(inventory[slot].id);
			// The test reads the placed copy after the move, so droidCount rises once for each id
			// from 1000 to 1999 placed into slots 0 to 5. The matching droid then receives
			// SetStats with that id's stats.
			if(inventory[slot].id >= 1000 && slot < 6 && inventory[slot].id < 2000){
				droidCount ++;
				UpdateDroids();
				droid[slot].SendMessage("SetStats", GetDroidStats(inventory[slot].id));
			}
			// Slots above 35 are equipment. A burst effect spawns at the slot icon, and slots 36
			// to 39 write the new id into equippedIDs.
			if(slot > 35){
				Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon [slot].transform.position.x, invIcon [slot].transform.position.y, 0), Quaternion.identity);
				
				if(slot == 36){
					equippedIDs[0] = inventory[slot].id;
				}else if(slot == 37){
					equippedIDs[1] = inventory[slot].id;
				}else if(slot == 38){
					equippedIDs[2] = inventory[slot].id;
				}else if(slot == 39){
					equippedIDs[3] = inventory[slot].id;
				}
				// Each stat with a positive base value gains item level minus one, plus three per
				// tier, plus the base. A level 3, tier 2 item with base 4 adds 2 + 6 + 4 = 12.
				// SelectItem and ShiftClick subtract the same expression, so all three must keep
				// the same formula for GEARSTAT to return to its old value.
				int[] gearBStats = GetGearBaseStats(inventory[slot].id);
				int iLevel = GetItemLevel(inventory[slot].exp);

				for(int a = 0; a < 6; a ++){
					if(gearBStats[a] > 0){
						GEARSTAT[a] += (iLevel-1 + inventory[slot].tier * 3 + gearBStats[a]);
						txtPlayerStat[a].GetComponent<Animation>().Play();
					}
				}
				RefreshStats();
				// RemoveRPCs drops the buffered calls on the appearance view before the new
				// AllBuffered UA call. Players who join later then replay only the latest
				// equipment list, not every past change.
				Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
				MenuScript.playerAppearance.GetComponent<NetworkView>().RPC ("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
				UpdateHP();
				UpdateEnergy();
				UpdateMana();
			}
			
		}
	}

	/// <summary>
	/// Rebuilds the six-entry id list from inventory slots 0 to 5, empty ones included. It replaces
	/// the droid manager's buffered UA call so only the current list is replayed.
	/// </summary>
	void UpdateDroids(){
		Network.RemoveRPCs(droidManager.GetComponent<NetworkView>().viewID);
		int[] newDroidIDs = new int[6];
		for(int a = 0; a < 6; a ++){
			newDroidIDs[a] = inventory[a].id;
		}
		droidManager.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, newDroidIDs);
	}

	/// <summary>
	/// Moves a single unit: a stack with the same id grows by one, otherwise the slot is
	/// overwritten with a one-count copy of the held item's id, exp, tier, corrupted flag and
	/// aspect. CraftCheck then re-evaluates the craft slots.
	/// </summary>
	private void PlaceOneItemCraft (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);
				
		if(craft[slot].id == holdingItem.id){
			craft[slot].q ++;
		}else{
			craft[slot] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect);
		}

		holdingItem.q --;
		RefreshSlotCraft (slot);
		RefreshHoldingSlot ();
		CraftCheck();
		
	}

	private void PlaceOneItemStorage (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);
		// Uses the same page mapping as PlaceItemStorage, so slot plus 30 times the current page
		// indexes the flat storage array.
		int trueI = slot + 30 * curStoragePage;
		if(storage[trueI].id == holdingItem.id){
			storage[trueI].q ++;
		}else{
			storage[trueI] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect);
		}
		
		holdingItem.q --;
		RefreshSlotStorage (slot);
		RefreshHoldingSlot ();
		
	}

	private void PlaceOneItem (int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);
		// Uses the same range checks as PlaceItem, with two differences. Slots 0 to 5 refuse any
		// id from 1000 to 1999 whatever droidCount is. A refused placement only prints and does
		// not call Error.
		if(slot == 36 && (holdingItem.id < 300 || holdingItem.id > 599) ||
		   slot == 37 && ((holdingItem.id < 600 || holdingItem.id > 699)) ||
		   slot == 38 && ((holdingItem.id < 700 || holdingItem.id > 799)) ||
		   slot == 39 && ((holdingItem.id < 800 || holdingItem.id > 899)) ||
		   (slot == 40 || slot == 41)  && ((holdingItem.id < 900 || holdingItem.id > 999)) ||
			slot < 6 && holdingItem.id >= 1000 && holdingItem.id < 2000
		   ){
			print("CANNOT PUT THAT THERE!");
		}else{
			print("PLACING ONE ITEM");
			if(emblemAgain == true){
				EmblemForging();
			}
			if(inventory[slot].id == holdingItem.id){
				inventory[slot].q ++;
			}else{
				inventory[slot] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect);
			}
			
			holdingItem.q --;

			print("holding Item " + holdingItem.id + " x" + holdingItem.q);
			
			
			RefreshSlot (slot);
			RefreshHoldingSlot ();
			
			print("holding Item " + holdingItem.id + " x" + holdingItem.q);
			
			
			// For equipment slots, 40 and 41 also write equippedIDs[4] and [5] here. The gear
			// bonus is added with the same formula as PlaceItem.
			if(slot > 35){
				if(slot == 36){
					equippedIDs[0] = inventory[slot].id;
				}else if(slot == 37){
					equippedIDs[1] = inventory[slot].id;
				}else if(slot == 38){
					equippedIDs[2] = inventory[slot].id;
				}else if(slot == 39){
					equippedIDs[3] = inventory[slot].id;
				}else if(slot == 40){
					equippedIDs[4] = inventory[slot].id;
				}else if(slot == 41){
					equippedIDs[5] = inventory[slot].id;
				}
				int[] gearBStats = GetGearBaseStats(inventory[slot].id);
				int iLevel = GetItemLevel(inventory[slot].exp);

				for(int a = 0; a < 6; a ++){
					if(gearBStats[a] > 0){
						GEARSTAT[a] += (iLevel-1 + inventory[slot].tier * 3 + gearBStats[a]);
						txtPlayerStat[a].GetComponent<Animation>().Play();
					}
				}
				RefreshStats();
				Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
				MenuScript.playerAppearance.GetComponent<NetworkView>().RPC ("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);

			}

		}
	}

	/// <summary>
	/// craftValue is reset to 0 before the craft slot is emptied. CraftCheck then recomputes from
	/// the slots that remain.
	/// </summary>
	private void SelectItemCraft(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		craftValue = 0;
		holdingItem = craft [slot];
		craft [slot] = EmptyItem();
		RefreshSlotCraft (slot);
		RefreshHoldingSlot ();
		CraftCheck();
	}

	private void SelectCombatChip(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		// The held item becomes an empty item that carries only the chip id. holdingCombatChip
		// marks it as a chip until PlaceCombatChip clears the flag.
		holdingItem = EmptyItem();
		holdingCombatChip = true;
		holdingItem.id = combatChips [slot];
		combatChips [slotID] = 0;
		RefreshCombatChipMenu ();
		RefreshHoldingSlot ();
		UpdateHP ();
		UpdateMana ();
	}

	private void SelectItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		int trueI = slot + curStoragePage * 30;
		holdingItem = storage [trueI];
		storage [trueI] = EmptyItem();
		RefreshSlotStorage (slot);
		RefreshHoldingSlot ();
	}

	/// <summary>
	/// Gather storage has no pages, so the slot index is used directly.
	/// </summary>
	private void SelectItemGather(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);

		holdingItem = gatherStorage [slot];
		gatherStorage [slot] = EmptyItem();
		RefreshSlotGather (slot);
		RefreshHoldingSlot ();
	}
	
	/// <summary>
	/// Moves the whole gather stack into inventory slots 0 to 35; equipment slots 36 to 41 are
	/// never targets. Ids outside 300 to 1999 first look for a stack with the same id whose
	/// combined count stays at or below 9999. For example, 5000 + 4000 merges, while 6000 + 4000
	/// passes on to the next match. Failing that, the first slot with id 0 takes the stack. Ids
	/// from 300 to 1999 never merge and only go into an empty slot. If no slot qualifies, nothing
	/// moves.
	/// </summary>
	private IEnumerator ShiftClickGather(int slot){
		
		print("shift click craft");
		
		// shiftclicking stops a second shift-click from running while one is in progress. All the
		// work happens before the single yield, so the flag is cleared within the same call.
		if(shiftclicking == false){
			
			shiftclicking = true;
			bool foundStack = false;
			int foundSlot = 0;
			int id = gatherStorage[slot].id;

			if(!(id >= 300 && id < 2000)){
				
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == id){
						if(gatherStorage[slot].q + inventory[i].q <= 9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				
				if(foundStack == true){
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
					inventory[foundSlot].q += gatherStorage[slot].q;
					gatherStorage[slot] = EmptyItem();
					RefreshSlot(foundSlot);
					RefreshSlotGather(slot);
				}else{
					for(int i = 0; i < 36; i ++){
						if(inventory[i].id == 0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
							inventory[i] = gatherStorage[slot];
							gatherStorage[slot] = EmptyItem();
							RefreshSlot(i);
							RefreshSlotGather(slot);
							break;
						}
					}
				}
			}else{
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == 0){
						GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
						inventory[i] = gatherStorage[slot];
						gatherStorage[slot] = EmptyItem();
						RefreshSlot(i);
						RefreshSlotGather(slot);
						break;
					}
				}
			}
			shiftclicking = false;
		}
		
		
		
		yield return null;
	}
	

	/// <summary>
	/// Follows the same merge-then-empty-slot rules as ShiftClickGather, with a craft slot as the
	/// source. CraftCheck runs after each move so the recipe state follows the emptied craft slot.
	/// </summary>
	private IEnumerator ShiftClickCraft(int slot){
		
		print("shift click craft");
		
		if(shiftclicking == false){
			
			shiftclicking = true;
			bool foundStack = false;
			int foundSlot = 0;
			int id = craft[slot].id;

			if(!(id >= 300 && id < 2000)){
			
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == id){
						if(craft[slot].q + inventory[i].q <= 9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				
				if(foundStack == true){
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
					inventory[foundSlot].q += craft[slot].q;
					craft[slot] = EmptyItem();
					RefreshSlot(foundSlot);
					RefreshSlotCraft (slot);
					CraftCheck();
				}else{
					for(int i = 0; i < 36; i ++){
						if(inventory[i].id == 0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
							inventory[i] = craft[slot];
							craft[slot] = EmptyItem();
							RefreshSlot(i);
							RefreshSlotCraft (slot);
							CraftCheck();
							break;
						}
					}
				}
			}else{
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == 0){
						GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
						inventory[i] = craft[slot];
						craft[slot] = EmptyItem();
						RefreshSlot(i);
						RefreshSlotCraft (slot);
						CraftCheck();
						break;
					}
				}
			}
			shiftclicking = false;
		}
		
		yield return null;
		
		
	}



	/// <summary>
	/// The source index is page-mapped. After a move, RefreshStoragePage redraws the whole current
	/// page instead of one slot.
	/// </summary>
	private IEnumerator ShiftClickStorage(int slot){
		
		if(shiftclicking == false){
			
			shiftclicking = true;
			int trueI = slot + curStoragePage * 30;
			bool foundStack = false;
			int foundSlot = 0;
			int id = storage[trueI].id;
			
			if(!(id >= 300 && id < 2000)){
				
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == id){
						if(storage[trueI].q + inventory[i].q <= 9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				
				if(foundStack == true){
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
					inventory[foundSlot].q += storage[trueI].q;
					storage[trueI] = EmptyItem();
					RefreshSlot(foundSlot);
					StartCoroutine(RefreshStoragePage(curStoragePage));
				}else{
					for(int i = 0; i < 36; i ++){
						if(inventory[i].id == 0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
							inventory[i] = storage[trueI];
							storage[trueI] = EmptyItem();
							RefreshSlot(i);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							break;
						}
					}
				}
			}else{
				for(int i = 0; i < 36; i ++){
					if(inventory[i].id == 0){
						// In the non-merging branch only the first empty inventory slot is
						// considered. If it is one of slots 0 to 5, the id is 1000 or more and
						// droidCount is already 3 or more, Error(2) is raised and the loop stops
						// without trying later empty slots.
						if(storage[trueI].id >= 1000 && i < 6 && droidCount >= 3){
							Error (2);
						}else{
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
							inventory[i] = storage[trueI];
							storage[trueI] = EmptyItem();
							RefreshSlot(i);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							// Moving a droid id into slots 0 to 5 raises droidCount and
							// rebroadcasts the droid id list.
							if(inventory[i].id >= 1000 && inventory[i].id < 2000 && i < 6){
								droidCount ++;
								UpdateDroids();
							}
						}
						break;
					}
				}
			}
			shiftclicking = false;
		}
		
		yield return null;
		
		
	}

	/// <summary>
	/// Moves an inventory stack into the current storage page only, indexes pageStart to pageStart
	/// + 29. It uses the same merge rule as the other shift-clicks, and ids from 300 to 1999 take
	/// the first empty slot on the page. Equipment and droid bookkeeping is undone when such an
	/// item leaves slots 36 to 41 or slots 0 to 5.
	/// </summary>
	private IEnumerator ShiftClick(int slot){
		
		if(shiftclicking == false){
			
			shiftclicking = true;
			int id = inventory[slot].id;
			bool foundStack = false;
			int foundSlot = 0;
			int pageStart = curStoragePage * 30;
			int limit = pageStart + 30;
			if(!(id >= 300 && id < 2000)){
			
				for(int i = pageStart; i < limit; i ++){
					if(storage[i].id == id){
						if(storage[i].q + inventory[slot].q <= 9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				
				if(foundStack == true){
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
					storage[foundSlot].q += inventory[slot].q;
					inventory[slot] = EmptyItem();
					RefreshSlot(slot);
					StartCoroutine(RefreshStoragePage(curStoragePage));
				}else{
					for(int i = pageStart; i < limit; i ++){
						if(storage[i].id == 0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
							storage[i] = inventory[slot];
							inventory[slot] = EmptyItem();
							RefreshSlot(slot);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							break;
						}
					}
				}
			}else{
				for(int i = pageStart; i < limit; i ++){
					if(storage[i].id == 0){
						
						// The gear bonus is subtracted while inventory[slot] still holds the item,
						// because later steps replace it with an empty item. The subtraction must
						// stay ahead of that step.
						if(slot > 35){
							if(slot == 36){
								equippedIDs[0] = 0;
							}else if(slot == 37){
								equippedIDs[1] = 0;
							}else if(slot == 38){
								equippedIDs[2] = 0;
							}else if(slot == 39){
								equippedIDs[3] = 0;
							}else if(slot == 40){
								equippedIDs[4] = 0;
							}else if(slot == 41){
								equippedIDs[5] = 0;
							}
							int[] gearBStats = GetGearBaseStats(inventory[slot].id);
							int iLevel = GetItemLevel(inventory[slot].exp);

							for(int a = 0; a < 6; a ++){
								if(gearBStats[a] > 0){
									GEARSTAT[a] -= (iLevel-1 + inventory[slot].tier * 3 + gearBStats[a]);
									txtPlayerStat[a].GetComponent<Animation>().Play();
								}
							}
							RefreshStats();
							Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
							MenuScript.playerAppearance.GetComponent<NetworkView>().RPC ("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
							UpdateHP();
							UpdateEnergy();
							UpdateMana();
						}
						
						GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
						storage[i] = inventory[slot];
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						StartCoroutine(RefreshStoragePage(curStoragePage));
						// The test reads storage[i] because the inventory slot has already been
						// emptied. Leaving slots 0 to 5 lowers droidCount, clears activated and
						// sends Deactivate to that droid.
						if(storage[i].id >= 1000 && storage[i].id < 2000 && slot < 6){
							droidCount --;
							activated[slot] = false;
							droid[slot].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
							UpdateDroids();
						}
						break;
					}
				}
			}
			shiftclicking = false;
		}
		
		yield return null;


	}

	/// <summary>
	/// Fills the three craft slots from an inventory stack, depending on craftType. Type 0 accepts
	/// ids 101 to 199 and type 1 accepts ids below 50. Other ids or craft types move nothing. It
	/// uses the same merge rule: a same-id stack that stays at or below 9999, otherwise the first
	/// craft slot with id 0.
	/// </summary>
	private IEnumerator ShiftClick2(int slot){
		
		if(shiftclicking == false){
			
			shiftclicking = true;
			int id = inventory[slot].id;
			bool foundStack = false;
			int foundSlot = 0;

			if(craftType == 0){
				if((id < 200 && id > 100)){
					for(int i = 0; i < 3; i ++){
						if(craft[i].id == id){
							if(craft[i].q + inventory[slot].q <= 9999){
								foundStack = true;
								foundSlot = i;
								break;
							}
						}
					}
					
					if(foundStack == true){
						GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
						craft[foundSlot].q += inventory[slot].q;
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						RefreshSlotCraft (foundSlot);
					}else{
						for(int i = 0; i < 3; i ++){
							if(craft[i].id == 0){
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
								craft[i] = inventory[slot];
								inventory[slot] = EmptyItem();
								RefreshSlot(slot);
								RefreshSlotCraft (i);
								break;
							}
						}
					}
				}
			}else if(craftType == 1){
				
				if(id < 50){
					for(int i = 0; i < 3; i ++){
						if(craft[i].id == id){
							if(craft[i].q + inventory[slot].q <= 9999){
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
								foundStack = true;
								foundSlot = i;
								break;
							}
						}
					}
					
					if(foundStack == true){
						GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
						craft[foundSlot].q += inventory[slot].q;
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						RefreshSlotCraft (foundSlot);
					}else{
						for(int i = 0; i < 3; i ++){
							if(craft[i].id == 0){
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK3"), Menuu.soundLevel/10f);
								craft[i] = inventory[slot];
								inventory[slot] = EmptyItem();
								RefreshSlot(slot);
								RefreshSlotCraft (i);
								break;
							}
						}
					}
				}
				
				
				
			}
			
			
			
			
			shiftclicking = false;
		}
		
		// CraftCheck sits outside the shiftclicking guard, so it runs on every call, including
		// ones that moved nothing.
		CraftCheck();
		yield return null;
		
	}

	/// <summary>
	/// Picks up the whole stack and empties the slot. A droid id leaving slots 0 to 5 lowers
	/// droidCount and deactivates that droid.
	/// </summary>
	private void SelectItem(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		holdingItem = inventory [slot];
		inventory [slot] = EmptyItem();
		RefreshSlot (slot);
		RefreshHoldingSlot ();
		if(holdingItem.id >= 1000 && holdingItem.id < 2000 && slot < 6){
			droidCount --;
			activated[slot] = false;
			droid[slot].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
			UpdateDroids();
		}
		// For equipment slots, equippedIDs takes the id now in the emptied slot. The gear bonus is
		// subtracted using holdingItem, because the slot no longer holds the item.
		if(slot > 35){
			if(slot == 36){
				equippedIDs[0] = inventory[slot].id;
			}else if(slot == 37){
				equippedIDs[1] = inventory[slot].id;
			}else if(slot == 38){
				equippedIDs[2] = inventory[slot].id;
			}else if(slot == 39){
				equippedIDs[3] = inventory[slot].id;
			}else if(slot == 40){
				equippedIDs[4] = inventory[slot].id;
			}else if(slot == 41){
				equippedIDs[5] = inventory[slot].id;
			}
			int[] gearBStats = GetGearBaseStats(holdingItem.id);
			int iLevel = GetItemLevel(holdingItem.exp);

			for(int a = 0; a < 6; a ++){
				if(gearBStats[a] > 0){
					GEARSTAT[a] -= (iLevel-1 + holdingItem.tier * 3 + gearBStats[a]);
					txtPlayerStat[a].GetComponent<Animation>().Play();
				}
			}
			RefreshStats();
			Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
			MenuScript.playerAppearance.GetComponent<NetworkView>().RPC ("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
			UpdateHP();
			UpdateEnergy();
			UpdateMana();
		}
	}

	/// <summary>
	/// Splits only stacks above 1. Integer division leaves the smaller half in the slot and the
	/// rest in the hand: 7 leaves 3 and holds 4. The held copy keeps the source's exp, tier,
	/// corrupted flag and aspect.
	/// </summary>
	private void SplitItemCraft(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);

		if(craft[slot].q > 1){
			int total = craft[slot].q;
			craft[slot].q /= 2;
			int secondHalf = total - craft[slot].q;
			print(secondHalf + " minus " + craft[slot].q);
			holdingItem = new Item(craft[slot].id, secondHalf, craft[slot].exp, craft[slot].tier, craft[slot].corrupted, craft[slot].aspect);
			RefreshSlotCraft (slot);
			RefreshHoldingSlot ();
			CraftCheck();
		}
		
	}

	private void SplitItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);
		// Uses the same halving as SplitItemCraft, applied to the page-mapped storage index.
		int trueI = slot + 30 * curStoragePage;
		if(storage[trueI].q > 1){
			int total = storage[trueI].q;
			storage[trueI].q /= 2;
			int secondHalf = total - storage[trueI].q;
			print(secondHalf + " minus " + storage[trueI].q);
			holdingItem = new Item(storage[trueI].id, secondHalf, storage[trueI].exp, storage[trueI].tier, storage[trueI].corrupted, storage[trueI].aspect);
			RefreshSlotStorage (slot);
			RefreshHoldingSlot ();
		}
		
	}



	/// <summary>
	/// Uses the same halving as the other splits; a stack of 1 is left as it is, though the click
	/// still plays.
	/// </summary>
	private void SplitItem(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel/10f);

		if(inventory[slot].q > 1){
			int total = inventory[slot].q;
			inventory[slot].q /= 2;
			int secondHalf = total - inventory[slot].q;
			print(secondHalf + " minus " + inventory[slot].q);
			holdingItem = new Item(inventory[slot].id, secondHalf, inventory[slot].exp, inventory[slot].tier, inventory[slot].corrupted, inventory[slot].aspect);
			RefreshSlot (slot);
			RefreshHoldingSlot ();
		}
	}

	/// <summary>
	/// Adds the whole held count to the slot, and anything over 9999 goes back to the hand. For
	/// example, 9000 + 1500 leaves 9999 in the slot and 501 held.
	/// </summary>
	private void CombineItemCraft(int slot){
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);

		craft [slot].q += holdingItem.q;
		holdingItem.q = 0;
		if(craft[slot].q > 9999){
			int leftOver = craft[slot].q - 9999;
			craft[slot].q = 9999;
			holdingItem.q = leftOver;
		}
		RefreshSlotCraft (slot);
		RefreshHoldingSlot ();
		CraftCheck();
	}


	/// <summary>
	/// Uses the same overflow rule as CombineItemCraft on the page-mapped storage index.
	/// </summary>
	private void CombineItemStorage(int slot){
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		
		int trueI = slot + curStoragePage *30;
		
		storage [trueI].q += holdingItem.q;
		holdingItem.q = 0;
		if(storage[trueI].q > 9999){
			int leftOver = storage[trueI].q - 9999;
			storage[trueI].q = 9999;
			holdingItem.q = leftOver;
		}
		RefreshSlotStorage (slot);
		RefreshHoldingSlot ();
	}

	/// <summary>
	/// CHIPSTAT is zeroed and rebuilt from all six combatChips entries. Ids 2 to 7 add 3 to stats 0
	/// to 5 in order, ids 52 to 57 add 7, ids 102 to 107 add 15, and any other id adds nothing.
	/// Chips 2 and 52 together give CHIPSTAT[0] = 3 + 7 = 10.
	/// </summary>
	private void RefreshChipStats(){
		for(int a =0; a < 6; a++){
			CHIPSTAT[a] = 0;
		}
		for(int a =0; a<6; a++){
			switch(combatChips[a]){
			case 2:
				CHIPSTAT[0] += 3;
				break;
			case 52:
				CHIPSTAT[0] += 7;
				break;
			case 102:
				CHIPSTAT[0] += 15;
				break;
			case 3:
				CHIPSTAT[1] += 3;
				break;
			case 53:
				CHIPSTAT[1] += 7;
				break;
			case 103:
				CHIPSTAT[1] += 15;
				break;
			case 4:
				CHIPSTAT[2] += 3;
				break;
			case 54:
				CHIPSTAT[2] += 7;
				break;
			case 104:
				CHIPSTAT[2] += 15;
				break;
			case 5:
				CHIPSTAT[3] += 3;
				break;
			case 55:
				CHIPSTAT[3] += 7;
				break;
			case 105:
				CHIPSTAT[3] += 15;
				break;
			case 6:
				CHIPSTAT[4] += 3;
				break;
			case 56:
				CHIPSTAT[4] += 7;
				break;
			case 106:
				CHIPSTAT[4] += 15;
				break;
			case 7:
				CHIPSTAT[5] += 3;
				break;
			case 57:
				CHIPSTAT[5] += 7;
				break;
			case 107:
				CHIPSTAT[5] += 15;
				break;
			}
		}
	}

	/// <summary>
	/// Recomputes chip stats on every call, then sums the base, gear, race and chip values for stat
	/// index a, which ranges over 0 to 5.
	/// </summary>
	public int GetFinalStat(int a){
		RefreshChipStats();
		return playerBaseStat [a] + GEARSTAT [a] + Menuu.raceStat [a] + CHIPSTAT[a];
	}

	/// <summary>
	/// EmblemForging runs after the held count is added to the slot but before any count over 9999
	/// is split back into the hand.
	/// </summary>
	private void CombineItem(int slot){
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		inventory [slot].q += holdingItem.q;
		if(emblemAgain == true){
			EmblemForging();
		}
		holdingItem.q = 0;
		if(inventory[slot].q > 9999){
			int leftOver = inventory[slot].q - 9999;
			inventory[slot].q = 9999;
			holdingItem.q = leftOver;
		}
		RefreshSlot (slot);
		RefreshHoldingSlot ();
	}

	/// <summary>
	/// Exchanges the held item and the craft slot, then CraftCheck re-evaluates the craft slots
	/// with the new contents.
	/// </summary>
	private void SwapItemCraft(int slot){
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);

		Item switchHolding = holdingItem;
		holdingItem = craft [slot];
		craft [slot] = switchHolding;
		RefreshSlotCraft (slot);
		RefreshHoldingSlot ();
		CraftCheck();
	}

}
