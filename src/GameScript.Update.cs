/*
 * Reads player input once per frame and turns it into game actions: switching build, combat,
 * inventory and pause states, hovering and clicking inventory slots, placing or removing build
 * tiles, and a few debug spawns. Mouse input goes through a raycast from the main camera, and the
 * hit object's tag, layer or name picks the handler, with the object's name parsed as a slot
 * index. The shared flags inventoryOpen, buildMode, combatMode, pausing, talking, dead and
 * shifting decide which branches run, and several handlers change those flags, so the order of the
 * checks within one frame matters. Whether anything is held in holdingItem decides if a click
 * places, combines, swaps or picks up.
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour{
	/// <summary>
	/// Runs every frame; all input handling below is skipped unless MenuScript.player tests true.
	/// </summary>
	void Update(){
		if(MenuScript.player){
			//B: Build Mode toggle

			if(Input.GetKeyDown(KeyCode.B) && !dead){
				// B switches build mode, but not while dead. Entering first resets the hover
				// sprite material and clears curBlockID, so no block is selected on entry.
				if(buildMode){
					ExitBuildMode();
				}else{	
					hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
					curBlockID = 0;
					EnterBuildMode();
				}
			}
			
			
			//SHIFTING

			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
				// shifting stays true on every frame a Shift key is held and is cleared only on
				// the frame a Shift key is released. The click handlers later in the same frame
				// read it to choose shift-click transfers.
				shifting = true;
			}
			if(Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift)){
				shifting = false;
			}
			
			// While activateWaiting is set, the bar's x scale follows immobile directly, e.g.
			// immobile 1.5 gives an x scale of 1.5. Once immobile reaches 2 the flag drops and the
			// bar keeps its last scale.
			if(activateWaiting){


				halfBarImmobile.transform.localScale = new Vector3(immobile, halfBarImmobile.transform.localScale.y, halfBarImmobile.transform.localScale.z);
				
				if(immobile >= 2f){
					activateWaiting = false;
				}

			}
			
			if(inventoryOpen){
				// Hover raycast: 65536 is 1 << 16, so the mask hits only layer 16 within 5 units.
				// The click handler below treats that same layer as slot objects.
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 5f, 65536)){

					// Each slot object's name is its index and is read with int.Parse, which
					// throws on a name that is not an integer. Craft and alchemy share one hover
					// handler, and any other tag on layer 16 falls through to the inventory hover.
					if(hit.transform.gameObject.tag == "storage"){
							
						HoverItemStorage(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "craft"){
							
						HoverItemCraft(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "alchemy"){
							
						HoverItemCraft(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "stat"){	
								
						HoverStat(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "sd"){
								
						HoverDroid(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "gather"){	
							
						HoverItemGather(int.Parse(hit.transform.gameObject.name));
					
					}else if(hit.transform.gameObject.tag == "combat"){
						HoverCombatChip(int.Parse(hit.transform.gameObject.name));
					}else if(hit.transform.gameObject.tag == "recipe"){
						HoverRecipeSelect(int.Parse(hit.transform.gameObject.name));
						
					}else if(hit.transform.gameObject.tag == "planet"){
						// A planet hover shows only for a positive portal count or -1, which the
						// click handler below labels as infinite uses. A planet at 0 shows
						// nothing.
						int id = int.Parse(hit.transform.gameObject.name);
						if(portalUses[id] > 0 || portalUses[id] == -1){
							HoverPlanet(id);
						}
					}else{	
						HoverItem(int.Parse(hit.transform.gameObject.name));
					}
					
				}else{
					// When nothing on layer 16 is under the cursor, the hover tooltip is hidden.
					hoverItem.SetActive(false);	
				}			
			}
			
			//DEV inputs
			
			if(Input.GetKeyDown(KeyCode.X) && debugMode){
				// Debug-only keys that act only while debugMode is set: X unloads unused assets
				// and grants 20 experience, and C calls TD(2).
				Resources.UnloadUnusedAssets();
				AddExp(20);

			}
			
			if(Input.GetKeyDown(KeyCode.C) && debugMode){
				TD(2);
			}

			
			// The six UseItem buttons map to indices 0 to 5. In combat mode they fire skills;
			// otherwise they use the item at the same index.
			if(Input.GetButtonDown("UseItem1")){
				if(combatMode){
					UseSkill(0);
				}else{
					UseItem(0);
				}
			}
			if(Input.GetButtonDown("UseItem2")){
				if(combatMode){
					UseSkill(1);
				}else{
					UseItem(1);
				}
			}
			if(Input.GetButtonDown("UseItem3")){
				if(combatMode){
					UseSkill(2);
				}else{
					UseItem(2);
				}
			}
			if(Input.GetButtonDown("UseItem4")){	
				if(combatMode){
					UseSkill(3);
				}else{
					UseItem(3);
				}
			}
			if(Input.GetButtonDown("UseItem5")){
				if(combatMode){
					UseSkill(4);
				}else{
					UseItem(4);
				}
			}
			if(Input.GetButtonDown("UseItem6")){
				if(combatMode){
					UseSkill(5);
				}else{
					UseItem(5);
				}
			}
			// Debug drop on I, only while capped is below 1. The host spawns networked pickups
			// from the Resources prefab "i" and sets them up through buffered RPCs, so clients
			// that join later also receive them. A client instead asks the server through the
			// SpawnItem RPC.
			if(Input.GetKeyDown(KeyCode.I) && capped < 1 && debugMode){
				// Each item is flattened into eight ints in the order id, q, exp, tier, corrupted
				// and three aspects, which is the layout the Init and SpawnItem RPCs receive. Each
				// aspect is drawn from 0 to 4 because the integer Random.Range excludes its upper
				// bound.
				Item i = new Item(57, 234, UnityEngine.Random.Range(0,8000), GetRandomTier(), 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				int[] itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position,Quaternion.identity, 0);
					// The Chip RPC carries a single int instead of the eight-int item layout.
					go.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered, 16);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				i = new Item(52, 9999, 0, 3, 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				
				// Random.Range(2100,2108) yields ids 2100 to 2107. The same exclusive upper bound
				// gives 2000 to 2002 further down and only 2200 for Range(2200,2201).
				i = new Item(UnityEngine.Random.Range(2100,2108), 13, 0, 3, 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				
				i = new Item(UnityEngine.Random.Range(2100,2108), 13, 0, 3, 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				
				i = new Item(UnityEngine.Random.Range(2000,2003), 15, UnityEngine.Random.Range(0,8000), GetRandomTier(), 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				
				i = new Item(UnityEngine.Random.Range(2200,2201), 35, UnityEngine.Random.Range(0,8000), GetRandomTier(), 0, new int[]{UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5),UnityEngine.Random.Range(0,5)});
				itemData = new int[]{i.id,i.q,i.exp,i.tier,i.corrupted,i.aspect[0],i.aspect[1],i.aspect[2]};
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}

				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered, 2);
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					// Range(16,18) gives 16 or 17, and Range(10,16) below gives 10 to 15.
					go.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered, UnityEngine.Random.Range(16,18));
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
				if(Network.isServer){
					GameObject go = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position,Quaternion.identity, 0);
					go.GetComponent<NetworkView>().RPC("Chip",RPCMode.AllBuffered, UnityEngine.Random.Range(10,16));
				}else{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}
			}
			
			//ESC
			if(Input.GetButtonDown("Cancel") && !dead){
				// Escape order when not dead: an open inventory closes first, also ending a
				// conversation. Then a conversation ends, then combat, then build mode. Only when
				// none of these apply does the pause menu open.
				if(inventoryOpen){
					CloseAllMenus();
					if(talking){
						StartCoroutine(ExitTalking());
					}
				}else if(talking){
					StartCoroutine(ExitTalking());
				}else if(combatMode){
					StartCoroutine(ExitCombatMode());
				}else if(buildMode){
					ExitBuildMode();
				}else{
					PauseMenu();
				}
				// Runs after the chain, so build mode is also left when the same press closed the
				// inventory or a conversation.
				if(buildMode){
					ExitBuildMode();
				}
			}
			
			//TAB inventory
			
			if(Input.GetButtonDown("Inventory") && !combatMode && !pausing && !dead){
				
				// Tab is ignored in combat, while paused or while dead. In build mode it only
				// leaves build mode, and with the inventory open it closes all menus.
				if(buildMode){
					ExitBuildMode();
				}else if(inventoryOpen){
					CloseAllMenus();
				}else{
					// Opening the inventory ends any conversation and refreshes experience, name
					// and stats before the panel is shown. The open sound is scaled so a sound
					// level of 10 plays at full volume, e.g. level 4 plays at 0.4.
					if(talking){
						StartCoroutine(ExitTalking());

					}
					StartCoroutine(RefreshExpBar());
					// Both name text objects get the same string, the pattern used for the paired
					// labels throughout this method.
					txtName[0].text = Menuu.curName + "";
					txtName[1].text = txtName[0].text;
					RefreshStats();
					inventoryOpen = true;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel/10f);
					inventoryMain.SetActive(true);

				}
			}

			// While paused, only the pause menu reacts, matched by the hit object's name at up to
			// 5 units. No layer mask is used, so the nearest collider decides.
			if(pausing){
				if(Input.GetMouseButtonDown(0)){
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray, out hit, 5f) ){
						string n = hit.transform.gameObject.name;
						switch(n){
							case "bResume":GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
										   // Resuming sets the time scale back to 1, hides the
										   // pause menu and clears pausing, so the normal branch
										   // handles input from the next frame.
										   Time.timeScale = 1;
										   menuPause.SetActive(false);
										   pausing = false;
										   break;
							case "bOptions":GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
											Options();
										    break;
							case "bQuit":GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
										// The saving panel is shown before Quit is called.
										savingGameMenu.SetActive(true);
										 Quit();
										 break;
							// The volume buttons pass 1 to raise a level and 0 to lower it.
							case "bHigherM":ChangeMusic(1);
										 	break;
							case "bLowerM":ChangeMusic(0);
										 	break;
							case "bHigherS":ChangeSound(1);
										 	break;
							case "bLowerS":ChangeSound(0);
										 	break;
							case "bFullscreen":Fullscreen();
									   		break;
						}
					}
				}
			}else{
				// Left click with the inventory open uses a 7 unit raycast. Layer 16 holds slot
				// objects dispatched by tag, layer 17 drops the held item, and anything else is
				// handled as a named button.
				if(Input.GetMouseButtonDown(0) && inventoryOpen){
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray, out hit, 7f)){
						if(hit.transform.gameObject.layer == 16){
							if(hit.transform.gameObject.tag == "storage"){
								// Storage slots come 30 to a page, so the real index adds
								// curStoragePage times 30; e.g. slot 4 on page 2 is storage index
								// 64.
								slotID = int.Parse(hit.transform.gameObject.name);
								int a = slotID+(curStoragePage*30);
								if(holdingItem.id != 0){
									if(storage[a].id == holdingItem.id){
										// Ids below 300 or from 2000 up are treated as stackable
										// throughout this method. Holding one over the same id
										// combines the stacks, while other equal ids only swap.
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											CombineItemStorage(slotID);
										}else{
											SwapItemStorage(slotID);
										}
									}else if(storage[a].id == 0){
										print ("placing item in storage");
										PlaceItemStorage(slotID);
									}else{
										SwapItemStorage(slotID);
									}
								}else if(storage[a].id != 0){
									// With an empty hand, a plain click picks the stack up and a
									// shift click starts the ShiftClickStorage coroutine instead.
									if(!shifting){
										SelectItemStorage(slotID);
									}else{
										StartCoroutine(ShiftClickStorage(slotID));
									}
								}else{
									print ("no item in storage");
								}
							}else if(hit.transform.gameObject.tag == "stat"){	
								
							}else if(hit.transform.gameObject.tag == "sd"){
								// Clicking a droid slot buys its next level while the level is
								// under 5. The cost is GetDroidCost of the next level, e.g. level
								// 2 costs GetDroidCost(3). Failing the credit check shows Error(3)
								// and changes nothing.
								slotID = int.Parse(hit.transform.gameObject.name);
								print ("Droid "+slotID+" Value:"+(shipDroid[slotID]+1));
								if(shipDroid[slotID] < 5){
									int cost = GetDroidCost(shipDroid[slotID]+1);
									print ("Cost: "+cost);
									if(GetCredits() >= cost){
										RemoveCredits(cost);
										// After the level rises, the droid display and the
										// gatherers are both refreshed.
										shipDroid[slotID]++;
										RefreshShipDroids();
										RefreshGatherers();
									}else{
										Error(3);
									}
								}
							}else if(hit.transform.gameObject.tag == "gather"){	
								slotID = int.Parse(hit.transform.gameObject.name);
								// Gather slots take no placement: every case with an item in hand
								// ends in Error(0). Only picking up, or shift-moving while the
								// gather menu is active, does anything.
								if(holdingItem.id != 0){
									if(gatherStorage[slotID].id == holdingItem.id){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											Error(0);
										}else{
											Error(0);
										}
									}else if(storage[slotID].id == 0){
										Error(0);
									}else{
										Error(0);
									}
								}else if(gatherStorage[slotID].id != 0){
									if(!shifting){
										SelectItemGather(slotID);
									}else if(menuGather.activeSelf){
										StartCoroutine(ShiftClickGather(slotID));
									}
								}else{
								
								}
							}else if(hit.transform.gameObject.tag == "recipe"){
								slotID = int.Parse(hit.transform.gameObject.name);
								print ("hit recipe");
								if(craftType == 0){
									// Recipe grids are indexed [page, slot], and a value of 1
									// marks a recipe as unlocked; craftType chooses which grid is
									// read. Quick craft starts only with an empty hand or while
									// holding the recipe's own id below 300, so the result can
									// join the held stack.
									if(recipeUnlocked0[curRecipePage,slotID] == 1){
										print ("recipeunlcoked good");
										Item i = GetRecipeItem(curRecipePage,slotID);
										if(holdingItem.id == 0 || (holdingItem.id == i.id && holdingItem.id < 300)){
											StartCoroutine(QuickCraft(i.id, i.q));
										}
									}
								}else if(craftType == 1){
									if(recipeUnlocked1[curRecipePage,slotID] == 1){
										print ("recipeunlcoked good");
										Item i = GetRecipeItem(curRecipePage,slotID);
										if(holdingItem.id == 0 || (holdingItem.id == i.id && holdingItem.id < 300)){
											StartCoroutine(QuickCraft(i.id, i.q));
										}
									}
								}
							}else if(hit.transform.gameObject.tag == "craft"){
								// Forge slots take held ids 101 to 199 under craftType 0 and ids
								// 11 to 39 under craftType 1, both also filtered by CanPlaceCraft.
								// Other held items are ignored without a message.
								if(craftType == 0){
									print ("HIT GEAR FORGE");
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0){
										if(craft[slotID].id == holdingItem.id){
											if(holdingItem.id < 300 || holdingItem.id >= 2000){
												CombineItemCraft(slotID);
											}else if(CanPlaceCraft(holdingItem.id)){
												SwapItemCraft(slotID);
											}
										}else if(craft[slotID].id == 0){
											if(holdingItem.id > 100 && holdingItem.id < 200 && CanPlaceCraft(holdingItem.id)){
												PlaceItemCraft(slotID);
											}else{
											}
										}else if(holdingItem.id > 100 && holdingItem.id < 200){
											if(CanPlaceCraft(holdingItem.id)){
												SwapItemCraft(slotID);
											}else{
											}
										}else{
										}
									}else if(craft[slotID].id != 0){
									print ("selecting item from craft. shifting: "+shifting+"  menuCraft:"+menuCraft.activeSelf);
										if(!shifting){
											SelectItemCraft(slotID);
										}else if(shifting && menuCraft.activeSelf){
											StartCoroutine(ShiftClickCraft(slotID));
										}
									}else{
										print ("no item in craft");
									}
								}else if(craftType == 1){
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0){
										if(craft[slotID].id == holdingItem.id){
											if(holdingItem.id < 300 || holdingItem.id >= 2000){
												CombineItemCraft(slotID);
											}else if(CanPlaceCraft(holdingItem.id)){
												SwapItemCraft(slotID);
											}
										}else if(craft[slotID].id == 0){
											if(holdingItem.id > 10 && holdingItem.id < 40 && CanPlaceCraft(holdingItem.id)){
												PlaceItemCraft(slotID);
											}else{
											}
										}else if(holdingItem.id > 10 && holdingItem.id < 40){
											if(CanPlaceCraft(holdingItem.id)){
												SwapItemCraft(slotID);
											}else{
											}
										}else{
										}
									}else if(craft[slotID].id != 0){
										if(!shifting){
											SelectItemCraft(slotID);
										}else if(shifting && menuCraft.activeSelf){
											StartCoroutine(ShiftClickCraft(slotID));
										}
									}else{
										print ("no item in craft");
									}
								}else{
								}
							}else if(hit.transform.gameObject.tag == "alchemy"){
								// Alchemy slots share the craft array and accept held ids below
								// 100 that pass CanPlaceCraft. They have no shift-click path.
								print ("HIT alchemy FORGE");
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0){
									if(craft[slotID].id == holdingItem.id){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											CombineItemCraft(slotID);
										}else if(CanPlaceCraft(holdingItem.id)){
											SwapItemCraft(slotID);
										}
									}else if(craft[slotID].id == 0 && holdingItem.id < 100 && CanPlaceCraft(holdingItem.id)){
										PlaceItemCraft(slotID);
									}else if(holdingItem.id < 100 && CanPlaceCraft(holdingItem.id)){
										SwapItemCraft(slotID);
									}else{
									}
								}else if(craft[slotID].id != 0){
									print ("selecting item from craft");
									SelectItemCraft(slotID);
								}else{
									print ("no item in craft");
								}
							}else if(hit.transform.gameObject.tag == "planet"){
								slotID = int.Parse(hit.transform.gameObject.name);
								// Only planets with positive portal uses or -1 can be selected.
								// Selecting moves the selector to that planet's guard x and y
								// while keeping its own z, loads the material named by appending
								// the index, e.g. mat/planet3, and fills the paired info labels.
								if(portalUses[slotID] > 0 || portalUses[slotID] == -1){
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), Menuu.soundLevel/10f);
									planetSelector.transform.position = new Vector3(planetGuard[slotID].transform.position.x, planetGuard[slotID].transform.position.y, planetSelector.transform.position.z);
									curPlanet = slotID;
									planetObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/planet"+curPlanet);
									planetObj.GetComponent<Animation>().Play();				
									txtPlanetName[0].text = ""+GetPlanetName(curPlanet);
									txtPlanetName[1].text = txtPlanetName[0].text;
									txtHostile[0].text = "Hostile Lv."+GetPlanetHostile(curPlanet);
									txtHostile[1].text = txtHostile[0].text;	
									txtRelics[0].text = "Relics Captured: "+planetRelics[curPlanet]+"/99";
									txtRelics[1].text = txtRelics[0].text;	
									// A count of 0 never gets here, so the label shows either the
									// number or Infinite for -1.
									if(portalUses[curPlanet] > 0){
										txtPortalUses[0].text = "Portal Uses: "+portalUses[curPlanet];					
										txtPortalUses[1].text = txtPortalUses[0].text;	
									}else if(portalUses[curPlanet] == -1){
										txtPortalUses[0].text = "Portal Uses: Infinite";		
										txtPortalUses[1].text = txtPortalUses[0].text;	
									}
																			
								}
							}else if(hit.transform.gameObject.tag == "combat"){
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0){
									// A combat chip equal to the held one is left as it is; an
									// empty chip slot takes the held chip, and a different chip is
									// swapped.
									if(combatChips[slotID] == holdingItem.id){
									}else if(combatChips[slotID] == 0){
										PlaceCombatChip(slotID);
									}else{
										SwapCombatChip(slotID);
									}
								}else if(combatChips[slotID] != 0){
									SelectCombatChip(slotID);
								}else{
								
								}
							}else{
								slotID = int.Parse(hit.transform.gameObject.name);
								// During emblem forging, a click with an empty hand forges only
								// from stacks of at least 10 with an id below 50; e.g. 12 of id 20
								// qualifies but 9 does not. Otherwise EmblemForging is called and
								// emblemAgain is cleared, and a click with an item in hand does
								// nothing.
								if(emblemForging){
									if(holdingItem.id != 0){
									
									}else if(inventory[slotID].q >= 10 && inventory[slotID].id < 50){
										ForgeEmblem(slotID);
									}else{
										EmblemForging();
										emblemAgain = false;
									}
								}else if(holdingItem.id != 0){
									if(inventory[slotID].id == holdingItem.id){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											CombineItem(slotID);
										}else{
											SwapItem(slotID);
										}
									}else if(inventory[slotID].id == 0){
										PlaceItem(slotID);
									}else{
										SwapItem(slotID);
									}
								}else if(inventory[slotID].id != 0){
									// A shift click on an inventory item goes to storage when the
									// storage menu is shown. Otherwise it goes to the forge when
									// that menu is shown and CanPlaceCraft accepts the id, so
									// storage takes precedence.
									if(!shifting){
										SelectItem(slotID);
									}else if(menuStorage.activeSelf){
										StartCoroutine(ShiftClick(slotID));
										
									}else if(menuCraft.activeSelf && CanPlaceCraft(inventory[slotID].id)){
										StartCoroutine(ShiftClick2(slotID));
									}
								}else{
								
								}
							}	
						}else if(hit.transform.gameObject.layer == 17){
							// droppingItem is set before DropItem, so repeated clicks cannot start
							// another drop while it stays set.
							if(holdingItem.id != 0 && !droppingItem){
								droppingItem = true;
								DropItem();
							}
						}else{
							string n = hit.transform.gameObject.name;
							switch(n){
								// bRecipe2 runs CraftCheck and switches from the recipe list to
								// the forge panel. bRecipe refreshes the list before showing it.
								case "bRecipe2": CraftCheck();
												 menuRecipe.SetActive(false);
												 menuCraft.SetActive(true);
												 break;
								case "bRecipe": 
												RefreshRecipe();
												 menuCraft.SetActive(false);
												 menuRecipe.SetActive(true);
												 break;
								case "bRecUp": RecipeUp();
											   break;
								case "bRecDown": RecipeDown();
											   break;
								case "bPlanetTele": PlanetTele();
										   		  break;
								// The page buttons page0 to page5 pass their number to SelectPage.
								case "page0": SelectPage(0);
											  break;
								case "page1": SelectPage(1);
											  break;
								case "page2": SelectPage(2);
											  break;
								case "page3": SelectPage(3);
											  break;
								case "page4": SelectPage(4);
											  break;
								case "page5": SelectPage(5);
											  break;
								// The emblem button acts only with an empty hand.
								case "bEmblem": if(holdingItem.id == 0){
													EmblemForging();
												    emblemAgain = false;
												}else{
												}
											    break;
								// The three craft buttons share the same Craft call and button
								// sound.
								case "bCraft": GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
										   		Craft();
												
										   		break;
								case "bCraftAlch": GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
										   		Craft();
												
										   		break;
								case "bCraftCook": GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
										   		Craft();
												
										   		break;
								default:
									// Clicking anything else off the slot layer while emblem
									// forging calls EmblemForging and clears emblemAgain.
									if(emblemForging){
										EmblemForging();
										emblemAgain = false;
									}
									break;
							}
						}
					}
				
					
				}else if(Input.GetMouseButtonDown(0)){
					// Left click outside the inventory places a block in build mode, as long as
					// the selected slot still has quantity.
					if(buildMode){
						if(inventory[curBlockSlot].q > 0){
							// The hover position is truncated to ints and mapped to a 64 by 64
							// grid of 4 unit cells offset by 62. For example, x 38 gives (38+62)/4
							// = 25, while x 194 gives 64, which the bounds check rejects.
							int nX = (int)hoverBuild.transform.position.x;
							int nY = (int)hoverBuild.transform.position.y;
							int cellX = (nX+62)/4;
							int cellY = (nY+62)/4;
							if(cellX < 64 && cellX >= 0 && cellY < 64 && cellY >= 0){
								// Ids 2200 to 2299 go to the wall grid through WallManager. The
								// next branch takes every other id from 2100 up, which means 2100
								// to 2199 and 2300 and above, as special tiles. Ids 2000 to 2099
								// become ordinary tiles, and ids below 2000 place nothing.
								if(curBlockID >= 2200 && curBlockID < 2300){
									// A wall goes only into an empty wall cell. Special and
									// ordinary tiles both need the normal and the special grid
									// cells to be empty.
									if(chunkWorldWall.grid[cellX,cellY] == 0){
										int[] message = new int[3]{nX, nY, curBlockID};
										WallManager.SendMessage("PlaceTile", message);
										hoverBuild.SendMessage("Refresh");
										GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
										// Each placement uses up one item from the slot and
										// refreshes its display. When the stack runs out, build
										// mode ends and the selection resets the same way as on
										// entry.
										inventory[curBlockSlot].q -= 1;
										RefreshSlot(curBlockSlot);
										if(inventory[curBlockSlot].q <= 0 && buildMode){
											ExitBuildMode();
											hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
											curBlockID = 0;
										}
									}else{
									}
								}else if(curBlockID >= 2100 || curBlockID >= 2400){
									if(chunkWorld.gridSpecial[cellX,cellY] == 0 && chunkWorld.grid[cellX,cellY] == 0){
										int[] message = new int[3]{nX, nY, curBlockID};
										TileManager.SendMessage("PlaceTileSpecial", message);
										hoverBuild.SendMessage("Refresh");
										GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
										inventory[curBlockSlot].q -= 1;
										RefreshSlot(curBlockSlot);
										if(inventory[curBlockSlot].q <= 0 && buildMode){
											ExitBuildMode();
											hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
											curBlockID = 0;
										}
									}else{
									}
								}else if(curBlockID >= 2000){
									if(chunkWorld.grid[cellX,cellY] == 0 && chunkWorld.gridSpecial[cellX,cellY] == 0){
										int[] message = new int[3]{nX, nY, curBlockID};
										TileManager.SendMessage("PlaceTile", message);
										hoverBuild.SendMessage("Refresh");
										GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
										inventory[curBlockSlot].q -= 1;
										RefreshSlot(curBlockSlot);
										if(inventory[curBlockSlot].q <= 0 && buildMode){
											ExitBuildMode();
											hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
											curBlockID = 0;
										}
									}else{
									}
								}else{
								}
							}else{
							}
						}else{
						}
					}else{
						// Outside build mode, a left click hits world buttons by name within 7
						// units.
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray, out hit, 7f)){
							string n = hit.transform.gameObject.name;
							switch(n){
								case "bMainMenu": SelectedOption();
												  GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
												  MainMenu();
												  break;
								case "bClone":  SelectedOption();
												GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10f);
												Clone();
												break;
								case "bAccept": menuUnlocked.SetActive(false);
												break;
								case "p0": SelectChest(0);
										   // Each p0 to p5 press selects that chest and spawns a
										   // pclicky effect at the hit x and y on z 0. It also
										   // sends Clicky to the hit object without requiring a
										   // receiver.
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								case "p1": SelectChest(1);
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								case "p2": SelectChest(2);
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								case "p3": SelectChest(3);
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								case "p4": SelectChest(4);
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								case "p5": SelectChest(5);
										   Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
											hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
										   break;
								// While the dialogue text is still being written, a click is
								// forwarded to the talking menu. Otherwise the conversation moves
								// on with the current npc, topic and line.
								case "talking": if(MenuTalking.isWriting){
													menuTalking.SendMessage("Click");
												}else{
													Talk(curNpc,curTopic,curLine);
												}
										   break;
							}
						}
					}
				}
				
				// Right click outside the inventory needs every one of these to be false: combat
				// switching, dead, talking, usingItem and beamed.
				if(Input.GetMouseButtonDown(1)){
					
					if(!inventoryOpen && !combatSwitching && !dead && !talking && !usingItem && !PlayerScript.beamed){
						// In build mode, a right click removes at most one layer. It checks
						// ordinary tiles first, then special tiles, then walls, using the same
						// cell mapping as placement.
						if(buildMode){
							int nX = (int)hoverBuild.transform.position.x;
							int nY = (int)hoverBuild.transform.position.y;
							int cellX = (nX+62)/4;
							int cellY = (nY+62)/4;
							if(cellX < 64 && cellX >= 0 && cellY < 64 && cellY >= 0){
								if(chunkWorld.grid[cellX,cellY] != 0){
									int[] message = new int[2]{nX,nY};
									TileManager.SendMessage("DestroyTile", message);
									hoverBuild.SendMessage("Refresh");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
								}else if(chunkWorld.gridSpecial[cellX,cellY] != 0){
									int[] message = new int[2]{nX,nY};
									TileManager.SendMessage("DestroyTileSpecial", message);
									hoverBuild.SendMessage("Refresh");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
								}else if(chunkWorldWall.grid[cellX,cellY] != 0){
									int[] message = new int[2]{nX,nY};
									WallManager.SendMessage("DestroyTile", message);
									hoverBuild.SendMessage("Refresh");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10f);
								}else{
								}
							}else{
							}
						}else{
							// combatSwitching is raised before the coroutines start. It is lowered
							// here only when entering combat is impossible because inventory index
							// 36 is empty. Otherwise it stays raised, which blocks this branch on
							// later right clicks.
							combatSwitching = true;
							if(combatMode){
								StartCoroutine(ExitCombatMode());
							}else if(inventory[36].id != 0){
								combatMode = true;
								StartCoroutine(EnterCombatMode());
							}else{
								combatSwitching = false;
							}
						}
					}else if(inventoryOpen){
						// Right click inside the inventory uses a 5 unit raycast and works on
						// single items. A stackable held item drops one unit into an empty slot or
						// onto a matching stack below 9999, and otherwise swaps. With an empty
						// hand, a stackable stack is split and anything else is picked up.
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray, out hit, 5f)){
							if(hit.transform.gameObject.layer == 16){
								if(hit.transform.gameObject.tag == "storage"){
									slotID = int.Parse(hit.transform.gameObject.name);
									int a = slotID+(30*curStoragePage);
									if(holdingItem.id != 0){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											if(storage[a].id == 0 || (storage[a].id == holdingItem.id && storage[a].q < 9999)){
												PlaceOneItemStorage(slotID);
											}else{
												SwapItemStorage(slotID);
											}
										}else if(storage[a].id == 0){
											PlaceItemStorage(slotID);
										}else{
											SwapItemStorage(slotID);
										}
									}else if(storage[a].id < 300 || storage[a].id >= 2000){
										SplitItemStorage(slotID);
									}else{
										SelectItemStorage(slotID);
									}
								}else if(hit.transform.gameObject.tag == "stat"){	
								
								}else if(hit.transform.gameObject.tag == "sd"){
									
								}else if(hit.transform.gameObject.tag == "gather"){	
									// Gather slots again refuse placement with Error(0) in every
									// held case; with an empty hand, SelectItemGather runs.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											if(gatherStorage[slotID].id == 0 || (gatherStorage[slotID].id == holdingItem.id && gatherStorage[slotID].q < 9999)){
												Error(0);
											}else{
												Error(0);
											}
										}else if(gatherStorage[slotID].id == 0){
											Error(0);
										}else{
											Error(0);
										}
									}else{
										SelectItemGather(slotID);
									}
								}else if(hit.transform.gameObject.tag == "craft"){
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0){
										// A single item goes into a forge slot only for held ids
										// 101 to 199 that CanPlaceCraft accepts. With an empty
										// hand, splitting applies only to slots 0 to 2, and other
										// slots call SelectItemCraft.
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											if(CanPlaceCraft(holdingItem.id)){
												if(craft[slotID].id == 0 || (craft[slotID].id == holdingItem.id && craft[slotID].q < 9999)){
													if(holdingItem.id > 100 && holdingItem.id < 200){
														PlaceOneItemCraft(slotID);
													}else{
													}
												}else if(holdingItem.id > 100 && holdingItem.id < 200 && CanPlaceCraft(holdingItem.id)){
													SwapItemCraft(slotID);
												}else{
												}
											}else{
											}
										}else{
										}
									}else{
										if(craft[slotID].id < 300 || craft[slotID].id >= 2000){
											if(slotID < 3){
												SplitItemCraft(slotID);
											}else{
												SelectItemCraft(slotID);
											}
										}else{
											SelectItemCraft(slotID);
										}
									}
								}else if(hit.transform.gameObject.tag == "planet"){	
								}else if(hit.transform.gameObject.tag == "recipe"){	
								}else if(hit.transform.gameObject.tag == "combat"){	
								}else{
									// Plain inventory slots follow the same right-click rules as
									// storage, without a page offset.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0){
										if(holdingItem.id < 300 || holdingItem.id >= 2000){
											if(inventory[slotID].id == 0 || (inventory[slotID].id == holdingItem.id && inventory[slotID].q < 9999)){
												PlaceOneItem(slotID);
											}else{
												SwapItem(slotID);
											}
										}else if(inventory[slotID].id == 0){
											PlaceItem(slotID);
										}else{
											SwapItem(slotID);
										}
									}else if(inventory[slotID].id < 300 || inventory[slotID].id >= 2000){
										SplitItem(slotID);
									}else{
										SelectItem(slotID);
									}
								}
							}
						}
					}
				}	
			}
			
		}
	}
}
