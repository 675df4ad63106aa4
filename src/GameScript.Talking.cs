using System.Collections;

using UnityEngine;

public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Exchanges only the id between the held item and combatChips[slot]; the held item's other
	/// fields stay as they were. The menus are then redrawn and the HP and mana maxima recomputed.
	/// </summary>
	void	SwapCombatChip(int slot)
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		int a = holdingItem.id;
		holdingItem.id = this.combatChips[slot];
		this.combatChips[slot] = a;
		RefreshCombatChipMenu();
		RefreshHoldingSlot();
		UpdateHP();
		UpdateMana();
	}

	void	SwapItemStorage(int slot)
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		// Storage is paged at 30 slots per page, and slot is the index on the current page. For
		// example, page 2, slot 4 maps to storage[64].
		int trueI = (slot + ((this.curStoragePage * 30)));
		// The whole Item objects trade places, so tier, exp and the other fields move with the id.
		Item a = this.holdingItem;
		this.holdingItem = this.storage[trueI];
		this.storage[trueI] = a;
		RefreshSlotStorage(slot);
		RefreshHoldingSlot();
	}

	/// <summary>
	/// Validates the placement, swaps the held item with inventory[slot], and then applies the side
	/// effects for droid slots (0–5) and gear slots (36–41).
	/// </summary>
	void	SwapItem(int slot)
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"), Menuu.soundLevel/10f);
		// Rejection rules: slot 36 takes ids 300–599, 37 takes 600–699, 38 takes 700–799, 39 takes
		// 800–899, and 40–41 take 900–999. A slot from 0 to 5 rejects a droid id (1000–1999) once
		// droidCount is 3 or more, unless that slot already holds a droid. An empty hand (id 0) is
		// outside every gear range, so it is also rejected for slots 36–41.
		if ((((slot == 36) && ((this.holdingItem.id < 300) || (this.holdingItem.id > 599))) || (((slot == 37) && ((this.holdingItem.id < 600) || (this.holdingItem.id > 699))) || (((slot == 38) && ((this.holdingItem.id < 700) || (this.holdingItem.id > 799))) || (((slot == 39) && ((this.holdingItem.id < 800) || (this.holdingItem.id > 899))) || ((((slot == 40) || (slot == 41)) && ((this.holdingItem.id < 900) || (this.holdingItem.id > 999))) || ((slot < 6) && ((this.holdingItem.id >= 1000) && ((this.droidCount >= 3) && ((this.holdingItem.id < 2000) && ((this.inventory[slot].id < 1000) || (this.inventory[slot].id >= 2000))))))))))))
		{
			// On rejection nothing is swapped and no counters change.
			Error(2);
		}
		else
		{
			Item a = this.holdingItem;
			this.holdingItem = this.inventory[slot];
			this.inventory[slot] = a;
			RefreshSlot(slot);
			RefreshHoldingSlot();
			// From here on, inventory[slot] is the item just placed and holdingItem is the item
			// just removed. Droid for droid leaves droidCount unchanged, droid for non-droid adds
			// one, and non-droid for droid subtracts one. In both droid-placing cases the slot's
			// activation is cleared and its droid is sent Deactivate.
			if (slot < 6)
			{
				if ((this.inventory[slot].id >= 1000) && (this.inventory[slot].id < 2000))
				{
					if ((this.holdingItem.id >= 1000) && (this.holdingItem.id < 2000))
					{
						print("swapped droids");
						UpdateDroids();
						this.droid[slot].SendMessage("SetStats", GetDroidStats(this.inventory[slot].id));
					}
					else
					{
						this.droidCount++;
						UpdateDroids();
						this.droid[slot].SendMessage("SetStats", GetDroidStats(this.inventory[slot].id));
					}
					this.activated[slot] = false;
					this.droid[slot].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					if ((this.holdingItem.id >= 1000) && (this.holdingItem.id < 2000))
					{
						print("swapped out droid");
						this.droidCount--;
						UpdateDroids();
						this.activated[slot] = false;
						this.droid[slot].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Gear slots 36–41 map one-to-one onto equippedIDs[0..5] in the chain below.
			if (slot > 35)
			{
				Instantiate(Resources.Load("clickBurst"), new Vector3(this.invIcon[slot].transform.position.x, this.invIcon[slot].transform.position.y, 0), Quaternion.identity);
				if (slot == 36)
				{
					GameScript.equippedIDs[0] = this.inventory[slot].id;
				}
				else
				{
					if (slot == 37)
					{
						GameScript.equippedIDs[1] = this.inventory[slot].id;
					}
					else
					{
						if (slot == 38)
						{
							GameScript.equippedIDs[2] = this.inventory[slot].id;
						}
						else
						{
							if (slot == 39)
							{
								GameScript.equippedIDs[3] = this.inventory[slot].id;
							}
							else
							{
								if (slot == 40)
								{
									GameScript.equippedIDs[4] = this.inventory[slot].id;
								}
								else
								{
									if (slot == 41)
									{
										GameScript.equippedIDs[5] = this.inventory[slot].id;
									}
								}
							}
						}
					}
				}
				// For each of the six stats with a positive base value, the placed item adds
				// (itemLevel − 1) + tier×3 + base and the removed item subtracts its own amount.
				// For example, level 3, tier 2 and base 4 give 2 + 6 + 4 = 12. A stat whose base
				// is 0 gets nothing from level or tier either.
				int b = 0;
				int[] placedBaseStats = GetGearBaseStats(this.inventory[slot].id);
				int[] removedBaseStats = GetGearBaseStats(this.holdingItem.id);
				for (b = 0; b < 6; b++)
				{
					if (placedBaseStats[b] > 0)
					{
						GameScript.GEARSTAT[b] += (((GetItemLevel(this.inventory[slot].exp) - 1) + (((this.inventory[slot].tier * 3) + placedBaseStats[b]))));
						this.txtPlayerStat[b].GetComponent<Animation>().Play();
					}
					if (removedBaseStats[b] > 0)
					{
						GameScript.GEARSTAT[b] -= (((GetItemLevel(this.holdingItem.exp) - 1) + (((this.holdingItem.tier * 3) + removedBaseStats[b]))));
						this.txtPlayerStat[b].GetComponent<Animation>().Play();
					}
				}
				// The bars are recomputed after GEARSTAT changes, because the final stats feed the
				// maxima.
				RefreshStats();
				UpdateHP();
				UpdateEnergy();
				UpdateMana();
				// Clearing the buffered RPCs for this view before sending a new AllBuffered "UA"
				// means only the latest appearance stays in the buffer for players who join later.
				// The second argument is 1 only in EnterCombatMode and 0 elsewhere in this file.
				Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
				MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { GameScript.equippedIDs, 0, dead });
			}
			print(("droid count is " + this.droidCount));
		}
	}

	/// <summary>
	/// Steps the orthographic size by 0.5 toward 14 (a == 0) or 16 (any other a), and then snaps it
	/// to the exact target. For example, starting at 15.3 it goes 14.8, 14.3, 13.8, the loop ends,
	/// and the size is set to 14. WaitForSeconds cannot resume before the next frame, so each step
	/// takes at least one frame.
	/// </summary>
	IEnumerator CameraZoom2(int a)
	{
		if (a == 0)
		{
			while (Camera.main.orthographicSize > 14)
			{
				Camera.main.orthographicSize -= 0.5f;
				yield return new WaitForSeconds(0.005f);
			}
			Camera.main.orthographicSize = 14;
		}
		else
		{
			while (Camera.main.orthographicSize < 16)
			{
				Camera.main.orthographicSize += 0.5f;
				yield return new WaitForSeconds(0.005f);
			}
			Camera.main.orthographicSize = 16;
		}
	}

	/// <summary>
	/// Works the same way with 0.2 steps between 12 (a == 0) and 14 (any other a). Float error can
	/// leave the last step slightly past the target, which the final assignment corrects.
	/// </summary>
	IEnumerator CameraZoom(int a)
	{
		if (a == 0)
		{
			while (Camera.main.orthographicSize > 12)
			{
				Camera.main.orthographicSize -= 0.2f;
				yield return new WaitForSeconds(0.005f);
			}
			Camera.main.orthographicSize = 12;
		}
		else
		{
			while (Camera.main.orthographicSize < 14)
			{
				Camera.main.orthographicSize += 0.2f;
				yield return new WaitForSeconds(0.005f);
			}
			Camera.main.orthographicSize = 14;
		}
	}

	/// <summary>
	/// Atlas's dialogue is chosen by questline[0]. Talk has text only for topic 0, so any other
	/// value sets the name without showing a line or exiting.
	/// </summary>
	public void	NPCAtlas()
	{
		// EnterTalking runs synchronously up to its only yield, so talking is already true when
		// Talk runs on the next line.
		StartCoroutine(EnterTalking());
		Talk(1, questline[0], 0);
	}

	public void	NPCHelpBot()
	{
		StartCoroutine(EnterTalking());
		Talk(0, 0, 0);
	}

	public void	NPCWorkBot()
	{
		StartCoroutine(EnterTalking());
		Talk(2, 0, 0);
	}

	public void	NPCGafgard()
	{
		StartCoroutine(EnterTalking());
		Talk(3, 0, 0);
	}

	public void	NPCFlora()
	{
		StartCoroutine(EnterTalking());
		Talk(4, 0, 0);
	}

	public void	NPCOdin()
	{
		StartCoroutine(EnterTalking());
		Talk(5, 0, 0);
	}

	public void	NPCKylocke()
	{
		StartCoroutine(EnterTalking());
		Talk(6, 0, 0);
	}

	void	RandomEvent()
	{
		// Random.Range with ints excludes the maximum, so a is 0–9 and the pirate event has a 1 in
		// 10 chance.
		int a = Random.Range(0, 10);
		if (a == 0)
		{
			StartCoroutine(SpacePirates());
			return;
		}
	}

	/// <summary>
	/// Waits 30–59 s, then sends EPICTEXT 10. It waits another 30–49 s, then sends EPICTEXT 11. On
	/// the server, it spawns three pirates 3 s apart, each 20 units above the player's position at
	/// that moment. Each stage runs only if inInstance is still set when it is reached.
	/// </summary>
	IEnumerator	SpacePirates()
	{
		yield return new WaitForSeconds(Random.Range(30, 60));
		if (inInstance)
		{
			GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 10);
		}
		yield return new WaitForSeconds(Random.Range(30, 50));
		if (inInstance)
		{
			GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 11);
			if (Network.isServer)
			{
				Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x, (MenuScript.player.transform.position.y + 20), 0), Quaternion.identity, 0);
				yield return new WaitForSeconds(3);
				Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 20, 0), Quaternion.identity, 0);
				yield return new WaitForSeconds(3);
				Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 20, 0), Quaternion.identity, 0);
			}
		}
	}

	/// <summary>
	/// Shows one dialogue line for npc/topic/line, stores the position in curNpc/curTopic/curLine,
	/// and increments curLine after a line is shown, so the stored position points at the next
	/// line. Once line is past an NPC's last line, ExitTalking starts instead. Passing npc −1
	/// leaves an open inventory alone.
	/// </summary>
	public void	Talk(int npc, int topic, int line)
	{
		if (inventoryOpen && npc != -1)
		{
			inventoryMain.SetActive(false);
			inventoryOpen = false;
		}
		// The portrait material is loaded by npc number, e.g. npc 3 loads "mat/por/portrait3".
		talkingPortrait.GetComponent<Renderer>().material = ((Material) Resources.Load(("mat/por/portrait" + npc)));
		curNpc = npc;
		curTopic = topic;
		curLine = line;
		print(("Talking " + npc + "  " + topic + "  " + line));
		if (npc == 99)
		{
			txtTalkingName[0].text = "Lenny";
			if (line == 0)
			{
				curLine++;
				if (topic == 0)
				{
					menuTalking.SendMessage("Set", "LOOK OUT! Urugorak is heading your way and he looks\nhungry!!!");
				}
				else
				{
					if (topic == 1)
					{
						menuTalking.SendMessage("Set", "I'd be careful touching those vines if I were you.");
					}
					else
					{
						if (topic == 2)
						{
							menuTalking.SendMessage("Set", "I'm picking up a massive heat source in the area. Be\ncareful.");
						}
						else
						{
							if (topic == 3)
							{
								menuTalking.SendMessage("Set", "Oh no, it's a Hivemind! RUN TO THE PORTALS!!!");
							}
							else
							{
								if (topic == 4)
								{
									menuTalking.SendMessage("Set", "Some say these caverns are home to Rock Scarabs.");
								}
								else
								{
									if (topic == 5)
									{
										menuTalking.SendMessage("Set", "Don't mine all the way through the ore deposits. Rock\nScarabs don't like that.");
									}
									else
									{
										if (topic == 6)
										{
											menuTalking.SendMessage("Set", "A Rock Scarab! GET OUTTA THERE!!!");
										}
										else
										{
											if (topic == 7)
											{
												menuTalking.SendMessage("Set", "Shroomys may seem nice, but I wouldn't get too close.\nCan you believe some folks keep em as pets?");
											}
											else
											{
												if (topic == 8)
												{
													menuTalking.SendMessage("Set", "Oh no... Report's coming in now about a Bully Shroom in\nthe area. Quit killing his friends!");
												}
												else
												{
													if (topic == 9)
													{
														menuTalking.SendMessage("Set", "YOU'RE DONE FOR!!! GET TO THE PORTALS NOW!");
													}
													else
													{
														if (topic == 10)
														{
															menuTalking.SendMessage("Set", ("Hey " + Menuu.curName + ", something doesn't feel right..."));
														}
														else
														{
															if (topic == 11)
															{
																menuTalking.SendMessage("Set", "Space Pirates! They've come to steal your loot!!!");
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
					}
				}
			}
			else
			{
				StartCoroutine(ExitTalking());
			}
		}
		else
		{
			if (npc == 0)
			{
				txtTalkingName[0].text = "HelpBot XVII";
				if (line == 0)
				{
					menuTalking.SendMessage("Set", "GOOD EVENING, MASTER. HELPBOT IS HERE TO HELP.");
					curLine++;
				}
				else
				{
					if (line == 1)
					{
						menuTalking.SendMessage("Set", "YOU CAN OPEN YOUR INVENTORY WITH THE (TAB) KEY. TO\nACCESS THE MENU AND VIEW OTHER CONTROLS, JUST HIT\nTHE (ESC) KEY.");
						curLine++;
					}
					else
					{
						if (line == 2)
						{
							menuTalking.SendMessage("Set", "PLZ DON'T DIE LIKE THE OTHERS, MASTER.");
							curLine++;
						}
						else
						{
							StartCoroutine(ExitTalking());
						}
					}
				}
			}
			else
			{
				// Atlas has only topic 0, with a single line before exiting. Other topics fall
				// through with no text and no exit.
				if (npc == 1)
				{
					txtTalkingName[0].text = "Captain Atlas";
					if (topic == 0)
					{
						if (line == 0)
						{
							menuTalking.SendMessage("Set", "This damn Aether Reactor ain't workin' anymore. Looks\nlike I'll need a brand new Aether Crystal to get this\nup and running again.");
							curLine++;
						}
						else
						{
							StartCoroutine(ExitTalking());
						}
					}
				}
				else
				{
					if (npc == 2)
					{
						txtTalkingName[0].text = "WorkBot MMXII";
						if (line == 0)
						{
							menuTalking.SendMessage("Set", "HELLO, MASTER. WORKBOT IS HERE TO WORK.");
							curLine++;
						}
						else
						{
							if (line == 1)
							{
								menuTalking.SendMessage("Set", "TIP: YOU CAN VIEW YOUR UNLOCKED RECIPES BY CLICKING\nON THE BUTTON IN THE TOP RIGHT CORNER OF THE CRAFTING\nMENU.");
								curLine++;
							}
							else
							{
								if (line == 2)
								{
									menuTalking.SendMessage("Set", "ALSO, YOU CAN QUICK CRAFT ITEMS AND GEAR THAT YOU'VE\nALREADY UNLOCKED BY CLICKING ON THEIR RECIPES.");
									curLine++;
								}
								else
								{
									StartCoroutine(ExitTalking());
								}
							}
						}
					}
					else
					{
						if (npc == 3)
						{
							txtTalkingName[0].text = "Gafgard";
							if (line == 0)
							{
								menuTalking.SendMessage("Set", "So you wanna be a Galactic Cadet, huh?");
								curLine++;
							}
							else
							{
								if (line == 1)
								{
									menuTalking.SendMessage("Set", "Here's a tip for ya, newbie. Jump with SPACE and\ndash with E or Q. Jump Dashing is a lot faster than \nwalkin' around everywhere.");
									curLine++;
								}
								else
								{
									if (line == 2)
									{
										menuTalking.SendMessage("Set", "And don't forget to enter combat mode. Right click\nto pull out your weapon, and hit the 1-5 keys to use your\nCombat Chips.");
										curLine++;
									}
									else
									{
										StartCoroutine(ExitTalking());
									}
								}
							}
						}
						else
						{
							if (npc == 4)
							{
								txtTalkingName[0].text = "Flora";
								if (line == 0)
								{
									menuTalking.SendMessage("Set", "Being a Cadet is tough work, are you sure this is\nthe life for you?");
									curLine++;
								}
								else
								{
									if (line == 1)
									{
										menuTalking.SendMessage("Set", "Just be sure to put your items in the Storage Chest.\nEven if you get killed out there, other cadets will\nbe able to access anything you've stored.");
										curLine++;
									}
									else
									{
										// The third line, which offers the gift, appears only
										// while questline[1] is 0. Otherwise the talk ends after
										// two lines.
										if (line == 2)
										{
											if (GameScript.questline[1] == 0)
											{
												menuTalking.SendMessage("Set", "Here, have a Health Pack. Maybe it will save you\none day.");
												curLine++;
											}
											else
											{
												StartCoroutine(ExitTalking());
											}
										}
										else
										{
											// A line above 3 matches no branch, so the call
											// updates only the name and the stored position.
											if (line == 3)
											{
												if (GameScript.questline[1] == 0)
												{
													GameScript.questline[1] = 1;
													PlayerPrefs.SetInt("quest1", 1);
													// Builds the health pack (id 60, quantity 1) with a
													// random tier and three aspects, each 0–4, and
													// flattens it into the int array the RPCs carry.
													Item healthPack = new Item(60, 1, 0, GetRandomTier(), 0, new int[] { Random.Range(0, 5), Random.Range(0, 5), Random.Range(0, 5) });
													int[] itemData = new int[] { healthPack.id, healthPack.q, healthPack.exp, healthPack.tier, healthPack.corrupted, healthPack.aspect[0], healthPack.aspect[1], healthPack.aspect[2] };
													// The server creates the networked pickup itself and
													// buffers its Init. A client asks the server to
													// spawn it through the SpawnItem RPC.
													if (Network.isServer)
													{
														GameObject go = (GameObject) Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
														go.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
													}
													else
													{
														GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, new object[] { itemData, MenuScript.player.transform.position });
													}
													StartCoroutine(ExitTalking());
												}
												else
												{
													StartCoroutine(ExitTalking());
												}
											}
											else
											{
											}
										}
									}
								}
							}
							else
							{
								if (npc == 5)
								{
									txtTalkingName[0].text = "Minister Odin";
									// Odin has two separate two-line scripts, chosen by whether
									// Menuu.curAllegiance is 1.
									if (Menuu.curAllegiance == 1)
									{
										if (line == 0)
										{
											menuTalking.SendMessage("Set", "Greetings, true believer.");
											curLine++;
										}
										else
										{
											if (line == 1)
											{
												menuTalking.SendMessage("Set", "The Divine prophet himself seeks your audience.\nSearch for him in the Hollow Caverns system.");
												curLine++;
											}
											else
											{
												StartCoroutine(ExitTalking());
											}
										}
									}
									else
									{
										if (line == 0)
										{
											menuTalking.SendMessage("Set", "Oh you poor soul. You do not seem to be a follower of\nFaust.");
											curLine++;
										}
										else
										{
											if (line == 1)
											{
												menuTalking.SendMessage("Set", "He has seen them. We are closer now more than ever to\nthe Grand Ascension.");
												curLine++;
											}
											else
											{
												StartCoroutine(ExitTalking());
											}
										}
									}
								}
								else
								{
									if (npc == 6)
									{
										txtTalkingName[0].text = "Kylocke";
										if (line == 0)
										{
											menuTalking.SendMessage("Set", "HOWDY HO, FELLOW TRAVELER. YOU SURE LOOK TASTY\nTODAY.");
											curLine++;
										}
										else
										{
											if (line == 1)
											{
												menuTalking.SendMessage("Set", "COME TRY YOUR LUCK AT SOME MYSTERY GIFTS AND OOH\nWOW I'D SURE LOVE TO EAT YOU UP.");
												curLine++;
											}
											else
											{
												if (line == 2)
												{
													menuTalking.SendMessage("Set", "THERE'S A 1/100 CHANCE YOU'LL GET THE MOST POWERFUL\nARMOR IN ALL OF THE GALAXY. THE FABLED 4TH AGE ARMOR!");
													curLine++;
												}
												else
												{
													StartCoroutine(ExitTalking());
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
		}
		// The second name text mirrors the first on every call, including calls that exit.
		txtTalkingName[1].text = txtTalkingName[0].text;
	}

	/// <summary>
	/// Plays the talking menu forward and hides it after 5 seconds, without touching the talking
	/// flag, the bars or the camera.
	/// </summary>
	IEnumerator	EnterTalking2()
	{
		menuTalking.GetComponent<Animation>()["talkingMenu"].speed = 1;
		menuTalking.GetComponent<Animation>().Play();
		menuTalking.SetActive(true);
		yield return new WaitForSeconds(5);
		menuTalking.SetActive(false);
	}

	/// <summary>
	/// Drops any held item, then plays the bars, menu and action bar forward at speed 1. This
	/// undoes the −1 speed that ExitTalking leaves set. It also zooms in to 12 and sets talking.
	/// All of this happens before the single yield.
	/// </summary>
	IEnumerator	EnterTalking()
	{
		if (this.holdingItem.id != 0)
		{
			DropItem();
		}
		blackBar[0].SetActive(true);
		blackBar[1].SetActive(true);
		inventoryBar.GetComponent<Animation>()["actionbr"].speed = 1;
		blackBar[0].GetComponent<Animation>()["black1"].speed = 1;
		blackBar[1].GetComponent<Animation>()["black2"].speed = 1;
		menuTalking.GetComponent<Animation>()["talkingMenu"].speed = 1;
		blackBar[0].GetComponent<Animation>().Play();
		blackBar[1].GetComponent<Animation>().Play();
		menuTalking.GetComponent<Animation>().Play();
		StartCoroutine(CameraZoom(0));
		menuTalking.SetActive(true);
		Cursor.visible = true;
		inventoryBar.GetComponent<Animation>().Play();
		talking = true;
		yield return null;
	}

	/// <summary>
	/// The exitTalking guard makes overlapping calls, such as one from Talk and one from LeaveNPC,
	/// no-ops until the first exit finishes. Each animation is reversed by setting its speed to −1
	/// and its time to its length, so it plays from its end back to its start. After 0.2 s the
	/// camera zooms back to 14, and after another 0.15 s the UI is hidden and both flags are
	/// cleared. Talking stays true for the whole exit.
	/// </summary>
	IEnumerator	ExitTalking()
	{
		if (exitTalking == false)
		{
			exitTalking = true;
			MenuScript.player.SendMessage("CM");
			blackBar[0].GetComponent<Animation>()["black1"].speed = -1;
			blackBar[0].GetComponent<Animation>()["black1"].time = (blackBar[0].GetComponent<Animation>()["black1"].length);
			blackBar[1].GetComponent<Animation>()["black2"].speed = -1;
			blackBar[1].GetComponent<Animation>()["black2"].time = (blackBar[1].GetComponent<Animation>()["black2"].length);
			menuTalking.GetComponent<Animation>()["talkingMenu"].speed = -1;
			menuTalking.GetComponent<Animation>()["talkingMenu"].time = (menuTalking.GetComponent<Animation>()["talkingMenu"].length);
			inventoryBar.GetComponent<Animation>()["actionbr"].speed = -1;
			inventoryBar.GetComponent<Animation>()["actionbr"].time = (inventoryBar.GetComponent<Animation>()["actionbr"].length);
			blackBar[0].GetComponent<Animation>().Play();
			blackBar[1].GetComponent<Animation>().Play();
			menuTalking.GetComponent<Animation>().Play();
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(CameraZoom(1));
			Cursor.visible = true;
			inventoryBar.GetComponent<Animation>().Play();
			yield return new WaitForSeconds(0.15f);
			blackBar[0].SetActive(false);
			blackBar[1].SetActive(false);
			menuTalking.SetActive(false);
			talking = false;
			exitTalking = false;
		}
	}

	/// <summary>
	/// An open inventory takes precedence: the menus close and the conversation stays active.
	/// </summary>
	public void	LeaveNPC()
	{
		if (inventoryOpen)
		{
			CloseAllMenus();
		}
		else if (talking)
		{
			StartCoroutine(ExitTalking());
		}
	}

	/// <summary>
	/// Leaves build mode and talking first, and rewinds all six combat-chip animations. The bars
	/// play forward, and after 0.2 s combat mode is set, the camera zooms to 12 and the cursor is
	/// hidden. Appearance is rebroadcast with flag 1, and combatSwitching is cleared after a
	/// further 0.15 s.
	/// </summary>
	IEnumerator	EnterCombatMode()
	{
		if (buildMode)
		{
			ExitBuildMode();
		}
		int i = 0;
		while (i < 6)
		{
			this.combatChipObj[i].GetComponent<Animation>().Rewind();
			i++;
		}
		if (talking)
		{
			StartCoroutine(ExitTalking());
		}
		MenuScript.player.SendMessage("CM");
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/combat"), Menuu.soundLevel/10f);
		this.blackBar[0].SetActive(true);
		this.blackBar[1].SetActive(true);
		this.inventoryBar.GetComponent<Animation>()["actionbr"].speed = 1;
		this.blackBar[0].GetComponent<Animation>()["black1"].speed = 1;
		this.blackBar[1].GetComponent<Animation>()["black2"].speed = 1;
		this.blackBar[0].GetComponent<Animation>().Play();
		this.blackBar[1].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.2f);
		this.combatMode = true;
		StartCoroutine(CameraZoom(0));
		Cursor.visible = false;
		this.inventoryBar.GetComponent<Animation>().Play();
		this.actionCursor.SetActive(true);
		this.skillBar.SetActive(true);
		print("entered combat mode");
		Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { GameScript.equippedIDs, 1, dead });
		yield return new WaitForSeconds(0.15f);
		this.combatSwitching = false;
	}

	/// <summary>
	/// There are three exit paths. ExitCM runs the timed ExitCombatMode. ExitCM2 switches at once
	/// with no animation or zoom and leaves the bars as they are. ExitCM3 starts the reverse
	/// animations and zoom but hides the bars in the same call and leaves the skill bar active.
	/// </summary>
	public void	ExitCM()
	{
		StartCoroutine(ExitCombatMode());
	}

	public void	ExitCM2()
	{
		MenuScript.player.SendMessage("CM");
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/combat2"), Menuu.soundLevel/10f);
		this.combatMode = false;
		Cursor.visible = true;
		this.actionCursor.SetActive(false);
		this.skillBar.SetActive(false);
		Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { GameScript.equippedIDs, 0, dead });
		this.combatSwitching = false;
	}

	public void	ExitCM3()
	{
		MenuScript.player.SendMessage("CM");
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/combat2"), Menuu.soundLevel/10f);
		this.blackBar[0].GetComponent<Animation>()["black1"].speed = -1;
		this.blackBar[0].GetComponent<Animation>()["black1"].time = (this.blackBar[0].GetComponent<Animation>()["black1"].length);
		this.blackBar[1].GetComponent<Animation>()["black2"].speed = -1;
		this.blackBar[1].GetComponent<Animation>()["black2"].time = (this.blackBar[1].GetComponent<Animation>()["black2"].length);
		this.inventoryBar.GetComponent<Animation>()["actionbr"].speed = -1;
		this.inventoryBar.GetComponent<Animation>()["actionbr"].time = (this.inventoryBar.GetComponent<Animation>()["actionbr"].length);
		this.blackBar[0].GetComponent<Animation>().Play();
		this.blackBar[1].GetComponent<Animation>().Play();
		this.combatMode = false;
		StartCoroutine(CameraZoom(1));
		Cursor.visible = true;
		this.actionCursor.SetActive(false);
		this.skillBar.SetActive(true);
		this.inventoryBar.GetComponent<Animation>().Play();
		print("exited combat mode");
		Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { GameScript.equippedIDs, 0, dead });
		this.blackBar[0].SetActive(false);
		this.blackBar[1].SetActive(false);
		this.combatSwitching = false;
	}

	/// <summary>
	/// Mirrors EnterCombatMode in reverse. The bars play backward, and after 0.2 s the mode flag
	/// clears, the camera zooms out to 14 and the skill bar hides. Appearance is rebroadcast with
	/// flag 0, and after 0.15 s the bars deactivate and combatSwitching clears.
	/// </summary>
	IEnumerator	ExitCombatMode()
	{
		MenuScript.player.SendMessage("CM");
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/combat2"), Menuu.soundLevel/10f);
		this.blackBar[0].GetComponent<Animation>()["black1"].speed = -1;
		this.blackBar[0].GetComponent<Animation>()["black1"].time = (this.blackBar[0].GetComponent<Animation>()["black1"].length);
		this.blackBar[1].GetComponent<Animation>()["black2"].speed = -1;
		this.blackBar[1].GetComponent<Animation>()["black2"].time = (this.blackBar[1].GetComponent<Animation>()["black2"].length);
		this.inventoryBar.GetComponent<Animation>()["actionbr"].speed = -1;
		this.inventoryBar.GetComponent<Animation>()["actionbr"].time = (this.inventoryBar.GetComponent<Animation>()["actionbr"].length);
		this.blackBar[0].GetComponent<Animation>().Play();
		this.blackBar[1].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.2f);
		this.combatMode = false;
		StartCoroutine(CameraZoom(1));
		Cursor.visible = true;
		this.actionCursor.SetActive(false);
		this.skillBar.SetActive(false);
		this.inventoryBar.GetComponent<Animation>().Play();
		print("exited combat mode");
		Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { GameScript.equippedIDs, 0, dead });
		yield return new WaitForSeconds(0.15f);
		this.blackBar[0].SetActive(false);
		this.blackBar[1].SetActive(false);
		this.combatSwitching = false;
	}

	void	UpdateMaxHP()
	{
	}

	/// <summary>
	/// Sets maxhp = 2 + playerLevel + final stat 0. For example, level 5 and stat 3 give 10.
	/// GameScript.hp itself is not clamped: only the bar length uses the clamped value, and the
	/// text shows the raw hp.
	/// </summary>
	public void	UpdateHP()
	{
		int vitality = GetFinalStat(0);
		GameScript.maxhp = ((2 + GameScript.playerLevel) + vitality);
		int hp = GameScript.hp;
		if (GameScript.hp > GameScript.maxhp)
		{
			hp = GameScript.maxhp;
		}
		// Each point is 0.01 of scale. The back bar adds 0.015 so it frames the full bar, e.g.
		// maxhp 10 gives 0.1 and 0.115.
		this.barHP.transform.localScale = new Vector3((hp * 0.01f), this.barHP.transform.localScale.y, this.barHP.transform.localScale.z);
		this.barHPback.transform.localScale = new Vector3(((GameScript.maxhp * 0.01f) + 0.015f), this.barHPback.transform.localScale.y, this.barHPback.transform.localScale.z);
		this.txtHP[0].text = ("" + GameScript.hp + "/" + GameScript.maxhp + "");
		this.txtHP[1].text = this.txtHP[0].text;
	}

	/// <summary>
	/// Uses the larger of final stats 2 and 3, so maxenergy = 5 + playerLevel + best. Energy is
	/// clamped to the new maximum. For example, level 4 with stats 2 and 6 gives 15, and energy 18
	/// drops to 15.
	/// </summary>
	public void	UpdateEnergy()
	{
		int bestStat = GetFinalStat(2);
		if (bestStat < GetFinalStat(3))
		{
			bestStat = GetFinalStat(3);
		}
		GameScript.maxenergy = ((5 + GameScript.playerLevel) + bestStat);
		if (GameScript.energy > GameScript.maxenergy)
		{
			GameScript.energy = GameScript.maxenergy;
		}
		this.barEnergy.transform.localScale = new Vector3((GameScript.energy * 0.015f), this.barEnergy.transform.localScale.y, this.barHP.transform.localScale.z);
		this.barEnergyback.transform.localScale = new Vector3(((GameScript.maxenergy * 0.015f) + 0.015f), this.barEnergyback.transform.localScale.y, this.barHPback.transform.localScale.z);
		this.txtEnergy[0].text = ("" + GameScript.energy + "/" + GameScript.maxenergy + "");
		this.txtEnergy[1].text = this.txtEnergy[0].text;
	}

	/// <summary>
	/// Uses the larger of final stats 4 and 5, so maxmana = 3 + playerLevel + best. Mana is clamped
	/// to it, and both bars scale at 0.015 per point.
	/// </summary>
	public void	UpdateMana()
	{
		int bestStat = GetFinalStat(4);
		if (bestStat < GetFinalStat(5))
		{
			bestStat = GetFinalStat(5);
		}
		GameScript.maxmana = ((3 + GameScript.playerLevel) + bestStat);
		if (GameScript.mana > GameScript.maxmana)
		{
			GameScript.mana = GameScript.maxmana;
		}
		this.barMana.transform.localScale = new Vector3((GameScript.mana * 0.015f), this.barMana.transform.localScale.y, this.barHP.transform.localScale.z);
		this.barManaback.transform.localScale = new Vector3(((GameScript.maxmana * 0.015f) + 0.015f), this.barManaback.transform.localScale.y, this.barHPback.transform.localScale.z);
		this.txtMana[0].text = ("" + GameScript.mana + "/" + GameScript.maxmana + "");
		this.txtMana[1].text = this.txtMana[0].text;
	}

	void	Quit()
	{
		print("quit1");
		StartCoroutine(Quit2());
	}

	/// <summary>
	/// Setting the culling mask to 0 makes the camera render nothing for the three frames waited
	/// before the shutdown work in Quit3.
	/// </summary>
	IEnumerator	Quit2()
	{
		Debug.Log("quit2");
		Camera.main.cullingMask = 0;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Debug.Log("quit22");
		Quit3();
	}

	void	Quit3()
	{
		Debug.Log("quit3");
		// The audio levels are cast to int before being saved, so any fractional part is dropped.
		PlayerPrefs.SetInt("musicLevel", (int) Menuu.musicLevel);
		PlayerPrefs.SetInt("soundLevel", (int) Menuu.soundLevel);
		Time.timeScale = 1;
		// A dead character is erased before saving. Otherwise GEARSTAT is zeroed before SaveGame
		// runs.
		if (GameScript.dead)
		{
			print("erasing character");
			EraseCharacter(Menuu.curChar);
			SaveGame();
		}
		else
		{
			for (int i = 0; i < 6; i++)
			{
				GameScript.GEARSTAT[i] = 0;
			}
			if (GameScript.inInstance == false)
			{
				SaveGame();
			}
			else
			{
				SaveGame();
				// Inside an instance, current hp and mana are also stored under keys prefixed by
				// the character, e.g. curChar + "hp".
				PlayerPrefs.SetInt((Menuu.curChar + "hp"), GameScript.hp);
				PlayerPrefs.SetInt((Menuu.curChar + "mana"), GameScript.mana);
			}
		}
		// The networked player is destroyed and the pause flag cleared before disconnecting.
		Network.Destroy(MenuScript.player);
		GameScript.pausing = false;
		Network.Disconnect();
	}
}
