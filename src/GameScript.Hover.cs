/*
 * Fills one shared hover panel for items in the craft, storage, gather and inventory grids, and
 * for droid upgrades, player stats and combat chips. It also handles player experience and
 * level-ups, counters that trigger boss spawns, a timed objective wait, and the fullscreen and
 * music settings. Each Hover method first clears or hides the panel fields other hovers may have
 * filled, so the panel shows only the last call. Item ids from 300 up to 1999 are drawn as gear
 * with a tier color, level, aspects and computed stats, other nonzero ids get a description, and
 * id 0 hides the panel. Experience and boss events travel as RPCs through the NetworkView, and
 * each peer applies level-ups, sounds and effects locally.
 */
using UnityEngine;
using System.Collections;


public partial class GameScript : MonoBehaviour {

    #region CraftItems

    /// <summary>
    /// Tooltip for a craft slot, where slot indexes craft directly with no paging. Unlike HoverItem
    /// and HoverItemGather, it never moves hoverItem, so the panel stays wherever the previous
    /// hover placed it.
    /// </summary>
    void HoverItemCraft(int slot) {

        hoverDroid.SetActive(false);
        Item tempItem = craft[slot];
        int itemID = craft[slot].id;

        // The stat texts belong to HoverStat and HoverDroid; clearing them here keeps their text
        // from showing under an item.
        txtHoverStat[0].text = string.Empty;
        txtHoverStat[1].text = txtHoverStat[0].text;
        txtHoverStatInfo.text = string.Empty;


        // An id of 0 marks an empty slot, and the else branch at the end hides the panel.
        if (itemID != 0) {
            itemName.text = GetItemName(itemID);

            // Only ids in [300, 2000) are treated as gear with level, aspects and stats; anything
            // else nonzero goes to the description branch.
            if (itemID >= 300 && itemID < 2000) {

                // Tiers 0 to 3 map to white, cyan, magenta and yellow. A tier outside that range
                // leaves the color from the previous hover.
                if (tempItem.tier == 0) {
                    itemName.color = Color.white;
                } else if (tempItem.tier == 1) {
                    itemName.color = Color.cyan;
                } else if (tempItem.tier == 2) {
                    itemName.color = Color.magenta;
                } else if (tempItem.tier == 3) {
                    itemName.color = Color.yellow;
                }
                hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
                itemDesc.text = string.Empty;

                // Gear level is derived from the item's accumulated exp, and that level drives
                // both aspect shading and stat values below.
                int gearLevel = GetItemLevel(craft[slot].exp);



                itemLevel.text = "Lv." + gearLevel;
                itemAspect[0].text = GetGearAspect(craft[slot].aspect[0]);
                itemAspect[1].text = GetGearAspect(craft[slot].aspect[1]);
                itemAspect[2].text = GetGearAspect(craft[slot].aspect[2]);

                // All three aspect objects are shown for gear; the shade objects below mark which
                // aspects are still locked at this level.
                for (int i = 0; i < 3; i++) {

                    itemAspect[i].text = GetGearAspect(craft[slot].aspect[i]);
                    aspectObj[i].SetActive(true);
                }
                // Shades lift at level 5, 10 and 15 for aspects 0, 1 and 2. For example, a level 7
                // item hides shade 0 and keeps shades 1 and 2 on.
                if (gearLevel > 4) {
                    aspectShadeObj[0].SetActive(false);
                } else {
                    aspectShadeObj[0].SetActive(true);
                }
                if (gearLevel > 9) {
                    aspectShadeObj[1].SetActive(false);
                } else {
                    aspectShadeObj[1].SetActive(true);
                }
                if (gearLevel > 14) {
                    aspectShadeObj[2].SetActive(false);
                } else {
                    aspectShadeObj[2].SetActive(true);
                }


                // GetGearBaseStats must return at least six entries, since indices 0 to 5 are
                // read. A stat with base 0 or less stays 0 and shows blank.
                int[] itemBaseStats = GetGearBaseStats(itemID);
                for (int i = 0; i < 6; i++) {
                    int stat = 0;
                    if (itemBaseStats[i] > 0) {
                        // Stat = base + (level - 1) + tier * 3. For example, base 4, level 6 and
                        // tier 2 give 4 + 5 + 6 = 15, shown as "+15".
                        stat = (itemBaseStats[i] + (gearLevel - 1) + (tempItem.tier * 3));
                    }
                    if (stat > 0) {
                        itemStat[i].text = "+" + stat;
                    } else {
                        itemStat[i].text = string.Empty;
                    }


                }
                txtStats.SetActive(true);


            } else {
                // Non-gear items use the other material, clear every gear field and show only the
                // item description.
                itemName.color = Color.white;
                hoverItem.GetComponent<Renderer>().material = hoverItemMat1;


                itemLevel.text = string.Empty;
                itemAspect[0].text = string.Empty;
                itemAspect[1].text = string.Empty;
                itemAspect[2].text = string.Empty;

                txtStats.SetActive(false);

                aspectObj[0].SetActive(false);
                aspectObj[1].SetActive(false);
                aspectObj[2].SetActive(false);

                itemDesc.text = GetItemDesc(itemID);
            }
            // The panel is shown only after every field has been filled, so it never appears with
            // half-updated text.
            hoverItem.SetActive(true);
        } else {
            hoverItem.SetActive(false);
        }

    }
    #endregion

    #region StorageItems
    /// <summary>
    /// Storage is paged 30 slots at a time, so the visible slot is offset by the page. For example,
    /// page 2, slot 5 reads storage[65]. The display logic is the same as HoverItemCraft.
    /// </summary>
    void HoverItemStorage(int slot) {

        int fullslot = slot + (curStoragePage * 30);
        Item tempItem = storage[fullslot];
        int itemID = storage[fullslot].id;

        txtHoverStat[0].text = string.Empty;
        txtHoverStat[1].text = txtHoverStat[0].text;
        txtHoverStatInfo.text = string.Empty;
        // The droid panel is hidden after the text clears here, which is the reverse of the craft
        // order; the result is the same.
        hoverDroid.SetActive(false);

        if (itemID != 0) {
            itemName.text = GetItemName(itemID);

            if (itemID >= 300 && itemID < 2000) {

                if (tempItem.tier == 0) {
                    itemName.color = Color.white;
                } else if (tempItem.tier == 1) {
                    itemName.color = Color.cyan;
                } else if (tempItem.tier == 2) {
                    itemName.color = Color.magenta;
                } else if (tempItem.tier == 3) {
                    itemName.color = Color.yellow;
                }
                hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
                itemDesc.text = string.Empty;

                // Level comes from the stored item's exp at the paged index, not from the raw
                // slot.
                int gearLevel = GetItemLevel(storage[fullslot].exp);



                itemLevel.text = "Lv." + gearLevel;
                itemAspect[0].text = GetGearAspect(storage[fullslot].aspect[0]);
                itemAspect[1].text = GetGearAspect(storage[fullslot].aspect[1]);
                itemAspect[2].text = GetGearAspect(storage[fullslot].aspect[2]);

                for (int i = 0; i < 3; i++) {

                    itemAspect[i].text = GetGearAspect(storage[fullslot].aspect[i]);
                    aspectObj[i].SetActive(true);
                }
                if (gearLevel > 4) {
                    aspectShadeObj[0].SetActive(false);
                } else {
                    aspectShadeObj[0].SetActive(true);
                }
                if (gearLevel > 9) {
                    aspectShadeObj[1].SetActive(false);
                } else {
                    aspectShadeObj[1].SetActive(true);
                }
                if (gearLevel > 14) {
                    aspectShadeObj[2].SetActive(false);
                } else {
                    aspectShadeObj[2].SetActive(true);
                }


                int[] itemBaseStats = GetGearBaseStats(itemID);
                for (int i = 0; i < 6; i++) {
                    int stat = 0;
                    if (itemBaseStats[i] > 0) {
                        // The same stat formula as the other item hovers: base plus level minus
                        // one plus three per tier.
                        stat = (itemBaseStats[i] + (gearLevel - 1) + (tempItem.tier * 3));
                    }
                    if (stat > 0) {
                        itemStat[i].text = "+" + stat;
                    } else {
                        itemStat[i].text = string.Empty;
                    }


                }
                txtStats.SetActive(true);


            } else {
                itemName.color = Color.white;
                // Non-gear storage items show white text with hoverItemMat1 and a description, and
                // no aspects or stats.
                hoverItem.GetComponent<Renderer>().material = hoverItemMat1;


                itemLevel.text = string.Empty;
                itemAspect[0].text = string.Empty;
                itemAspect[1].text = string.Empty;
                itemAspect[2].text = string.Empty;

                txtStats.SetActive(false);

                aspectObj[0].SetActive(false);
                aspectObj[1].SetActive(false);
                aspectObj[2].SetActive(false);

                itemDesc.text = GetItemDesc(itemID);
            }
            hoverItem.SetActive(true);
        } else {
            hoverItem.SetActive(false);
        }

    }

    /// <summary>
    /// Reloads the materials for the first six chip objects from Resources, using the path "cc/cc"
    /// followed by the chip id in that slot.
    /// </summary>
    void RefreshCombatBar() {
        for (int i = 0; i < 6; i++) {
            combatChipObj[i].GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + combatChips[i]);
        }

    }
    #endregion

    #region ChipDex

    /// <summary>
    /// Starts the refresh coroutine. All of that coroutine's work runs before its first yield, so
    /// it finishes inside StartCoroutine on this frame.
    /// </summary>
    void RefreshCombatChipMenu() {
        StartCoroutine(RefreshCombatChipMenu2());
    }

    /// <summary>
    /// Sets the title from the current character name, then loads a material for each of 38 chip
    /// objects. Both combatChipObj and combatChips must hold at least 38 entries.
    /// </summary>
    IEnumerator RefreshCombatChipMenu2() {

        txtChipTitle[0].text = Menuu.curName + "'s Combat Chips";
        txtChipTitle[1].text = txtChipTitle[0].text;
        for (int i = 0; i < 38; i++) {

            combatChipObj[i].GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + combatChips[i]);
        }
        yield return null;
    }

    /// <summary>
    /// Opens the combat chip menu. A held item (nonzero id) is dropped first. The menu then
    /// refreshes, the chip and skill bars are shown, inventoryOpen is set, and the main inventory
    /// view is hidden.
    /// </summary>
    public void CombatChipMenu() {
        if (holdingItem.id != 0) {
            DropItem();
        }
        RefreshCombatChipMenu();
        menuCombat.SetActive(true);
        skillBar.SetActive(true);
        inventoryOpen = true;
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10);
        inventoryMain.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Maps an upgrade level to its cost: 1 costs 100, 2 costs 500, 3 costs 1000, 4 costs 5000 and
    /// 5 costs 9999. Any other value returns 0.
    /// </summary>
    int GetDroidCost(int a) {
        int cost = 0;
        switch (a) {
            case 1:
                cost = 100;
                break;
            case 2:
                cost = 500;
                break;
            case 3:
                cost = 1000;
                break;
            case 4:
                cost = 5000;
                break;
            case 5:
                cost = 9999;
                break;
            default:
                cost = 0;
                break;
        }

        return cost;
    }

    /// <summary>
    /// shipDroid[slot] holds the droid's current level. Below 5, the panel shows the next level and
    /// its cost; for example, level 2 shows "Upgrade Lv.3" and cost 1000. At 5 or above, it shows
    /// MAX LEVEL with no cost.
    /// </summary>
    void HoverDroid(int slot) {

        hoverItem.transform.localPosition = new Vector3(5, -4f, -4.55f);
        hoverItem.GetComponent<Renderer>().material = hoverDroidMaterial;
        if (shipDroid[slot] < 5) {
            txtHoverStat[0].text = "Upgrade Lv." + (shipDroid[slot] + 1);
            // Adding string.Empty turns the integer cost into text.
            txtCost.text = string.Empty + GetDroidCost(shipDroid[slot] + 1);
        } else {
            txtHoverStat[0].text = "MAX LEVEL";
            txtCost.text = string.Empty;
        }
        txtHoverStat[1].text = txtHoverStat[0].text;
        hoverDroid.SetActive(true);
        // All item fields are cleared so that only the droid text and the droid panel remain
        // visible.
        itemName.text = string.Empty;
        itemLevel.text = string.Empty;
        itemAspect[0].text = string.Empty;
        itemAspect[1].text = string.Empty;
        itemAspect[2].text = string.Empty;
        txtStats.SetActive(false);

        aspectObj[0].SetActive(false);
        aspectObj[1].SetActive(false);
        aspectObj[2].SetActive(false);

        itemDesc.text = string.Empty;
        hoverItem.SetActive(true);
    }

    /// <summary>
    /// Chip tooltip. A cost of -1 with a non-empty name shows "Passive", a positive cost shows
    /// mana, and anything else (cost 0, or -1 on an unnamed chip) leaves the cost blank.
    /// </summary>
    void HoverCombatChip(int slot) {
        txtChipName[0].text = GetChipName(combatChips[slot]);
        txtChipName[1].text = txtChipName[0].text;
        txtChipDesc[0].text = GetChipDesc(combatChips[slot]);
        txtChipDesc[1].text = txtChipDesc[0].text;
        int cost = GetChipCost(combatChips[slot]);
        if (cost == -1 && txtChipName[0].text != string.Empty) {
            // curhoveringstat is shared with HoverStat, so the hover sound plays only when the
            // hovered index changes. A chip and a stat with the same index do not replay it.
            if (slot != curhoveringstat) {
                curhoveringstat = slot;
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel / 10);
            }
            txtChipCost[0].text = "Passive";
        } else if (cost > 0) {
            if (slot != curhoveringstat) {
                curhoveringstat = slot;
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel / 10);
            }
            txtChipCost[0].text = cost + " Mana";
        } else {
            txtChipCost[0].text = string.Empty;
        }
        // Both cost texts are kept equal, the same pairing used for the name and description.
        txtChipCost[1].text = txtChipCost[0].text;
    }

    /// <summary>
    /// Stat tooltip. The hover sound plays only when the slot differs from the last one hovered.
    /// The panel uses the stat material and fixed position, and every item field is cleared.
    /// </summary>
    void HoverStat(int slot) {
        if (slot != curhoveringstat) {
            curhoveringstat = slot;
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel / 10);
        }
        hoverItem.transform.localPosition = new Vector3(5, -4, -4.55f);
        hoverItem.GetComponent<Renderer>().material = hoverStat2Material;
        // GetStatInfo and GetStatDesc are indexed by the same slot that was hovered.
        txtHoverStat[0].text = string.Empty + GetStatInfo(slot);
        txtHoverStat[1].text = txtHoverStat[0].text;
        txtHoverStatInfo.text = string.Empty + GetStatDesc(slot);
        hoverDroid.SetActive(false);
        itemName.text = string.Empty;
        itemLevel.text = string.Empty;
        itemAspect[0].text = string.Empty;
        itemAspect[1].text = string.Empty;
        itemAspect[2].text = string.Empty;
        txtStats.SetActive(false);

        aspectObj[0].SetActive(false);
        aspectObj[1].SetActive(false);
        aspectObj[2].SetActive(false);

        itemDesc.text = string.Empty;
        hoverItem.SetActive(true);
    }

    void HoverPlanet(int slot) {

    }

    /// <summary>
    /// Gather-storage tooltip, indexed directly by slot, with the same gear and non-gear display as
    /// the other item hovers.
    /// </summary>
    void HoverItemGather(int slot) {

        Item tempItem = gatherStorage[slot];
        int itemID = gatherStorage[slot].id;

        hoverDroid.SetActive(false);
        txtHoverStat[0].text = string.Empty;
        txtHoverStat[1].text = txtHoverStat[0].text;
        txtHoverStatInfo.text = string.Empty;
        // The panel moves up when the mouse is more than 4.5 world units below the player. For
        // example, with the player at y 10, a mouse at world y 5 is below 5.5, so the panel sits
        // at y 0; otherwise it sits at y -4.
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f) {
            hoverItem.transform.localPosition = new Vector3(5, 0f, -4.55f);
        } else {
            hoverItem.transform.localPosition = new Vector3(5, -4f, -4.55f);
        }
        if (itemID != 0) {
            itemName.text = GetItemName(itemID);

            if (itemID >= 300 && itemID < 2000) {

                if (tempItem.tier == 0) {
                    itemName.color = Color.white;
                } else if (tempItem.tier == 1) {
                    itemName.color = Color.cyan;
                } else if (tempItem.tier == 2) {
                    itemName.color = Color.magenta;
                } else if (tempItem.tier == 3) {
                    itemName.color = Color.yellow;
                }
                hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
                itemDesc.text = string.Empty;

                int gearLevel = GetItemLevel(gatherStorage[slot].exp);



                itemLevel.text = "Lv." + gearLevel;
                itemAspect[0].text = GetGearAspect(gatherStorage[slot].aspect[0]);
                itemAspect[1].text = GetGearAspect(gatherStorage[slot].aspect[1]);
                itemAspect[2].text = GetGearAspect(gatherStorage[slot].aspect[2]);

                for (int i = 0; i < 3; i++) {

                    itemAspect[i].text = GetGearAspect(gatherStorage[slot].aspect[i]);
                    aspectObj[i].SetActive(true);
                }
                if (gearLevel > 4) {
                    aspectShadeObj[0].SetActive(false);
                } else {
                    aspectShadeObj[0].SetActive(true);
                }
                if (gearLevel > 9) {
                    aspectShadeObj[1].SetActive(false);
                } else {
                    aspectShadeObj[1].SetActive(true);
                }
                if (gearLevel > 14) {
                    aspectShadeObj[2].SetActive(false);
                } else {
                    aspectShadeObj[2].SetActive(true);
                }

                // Stats use the same formula as the other item hovers.
                int[] itemBaseStats = GetGearBaseStats(itemID);
                for (int i = 0; i < 6; i++) {
                    int stat = 0;
                    if (itemBaseStats[i] > 0) {
                        stat = (itemBaseStats[i] + (gearLevel - 1) + (tempItem.tier * 3));
                    }
                    if (stat > 0) {
                        itemStat[i].text = "+" + stat;
                    } else {
                        itemStat[i].text = string.Empty;
                    }

                }
                txtStats.SetActive(true);


            } else {
                itemName.color = Color.white;
                hoverItem.GetComponent<Renderer>().material = hoverItemMat1;


                itemLevel.text = string.Empty;
                itemAspect[0].text = string.Empty;
                itemAspect[1].text = string.Empty;
                itemAspect[2].text = string.Empty;

                txtStats.SetActive(false);

                aspectObj[0].SetActive(false);
                aspectObj[1].SetActive(false);
                aspectObj[2].SetActive(false);

                itemDesc.text = GetItemDesc(itemID);
            }
            hoverItem.SetActive(true);
        } else {
            hoverItem.SetActive(false);
        }
    }

    #region Inventory
    /// <summary>
    /// Inventory tooltip, indexed directly by slot, with the same mouse-relative panel placement as
    /// HoverItemGather.
    /// </summary>
    void HoverItem(int slot) {
        hoverDroid.SetActive(false);
        Item tempItem = inventory[slot];
        int itemID = inventory[slot].id;
        txtHoverStat[0].text = string.Empty;
        txtHoverStat[1].text = txtHoverStat[0].text;
        txtHoverStatInfo.text = string.Empty;
        // The world-space mouse y is compared to the player's y so the panel moves out of the
        // cursor's way near the bottom.
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f) {
            hoverItem.transform.localPosition = new Vector3(5, 0f, -4.55f);
        } else {
            hoverItem.transform.localPosition = new Vector3(5, -4f, -4.55f);
        }

        if (itemID != 0) {
            itemName.text = GetItemName(itemID);

            // Gear branch, identical to the other hovers but reading inventory[slot].
            if (itemID >= 300 && itemID < 2000) {

                if (tempItem.tier == 0) {
                    itemName.color = Color.white;
                } else if (tempItem.tier == 1) {
                    itemName.color = Color.cyan;
                } else if (tempItem.tier == 2) {
                    itemName.color = Color.magenta;
                } else if (tempItem.tier == 3) {
                    itemName.color = Color.yellow;
                }
                hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
                itemDesc.text = string.Empty;

                int gearLevel = GetItemLevel(inventory[slot].exp);



                itemLevel.text = "Lv." + gearLevel;
                itemAspect[0].text = GetGearAspect(inventory[slot].aspect[0]);
                itemAspect[1].text = GetGearAspect(inventory[slot].aspect[1]);
                itemAspect[2].text = GetGearAspect(inventory[slot].aspect[2]);

                for (int i = 0; i < 3; i++) {

                    itemAspect[i].text = GetGearAspect(inventory[slot].aspect[i]);
                    aspectObj[i].SetActive(true);
                }
                if (gearLevel > 4) {
                    aspectShadeObj[0].SetActive(false);
                } else {
                    aspectShadeObj[0].SetActive(true);
                }
                if (gearLevel > 9) {
                    aspectShadeObj[1].SetActive(false);
                } else {
                    aspectShadeObj[1].SetActive(true);
                }
                if (gearLevel > 14) {
                    aspectShadeObj[2].SetActive(false);
                } else {
                    aspectShadeObj[2].SetActive(true);
                }


                // Stat formula as above. Negative or zero results are shown blank rather than as
                // "+0".
                int[] itemBaseStats = GetGearBaseStats(itemID);
                for (int i = 0; i < 6; i++) {
                    int stat = 0;
                    if (itemBaseStats[i] > 0) {
                        stat = (itemBaseStats[i] + (gearLevel - 1) + (tempItem.tier * 3));
                    }
                    if (stat > 0) {
                        itemStat[i].text = "+" + stat;
                    } else {
                        itemStat[i].text = string.Empty;
                    }


                }
                txtStats.SetActive(true);


            } else {
                // Non-gear inventory items show only their name in white and a description.
                itemName.color = Color.white;
                hoverItem.GetComponent<Renderer>().material = hoverItemMat1;


                itemLevel.text = string.Empty;
                itemAspect[0].text = string.Empty;
                itemAspect[1].text = string.Empty;
                itemAspect[2].text = string.Empty;

                txtStats.SetActive(false);

                aspectObj[0].SetActive(false);
                aspectObj[1].SetActive(false);
                aspectObj[2].SetActive(false);

                itemDesc.text = GetItemDesc(itemID);
            }
            hoverItem.SetActive(true);
        } else {
            hoverItem.SetActive(false);
        }
    }
    #endregion

    #region PlayerStats
    /// <summary>
    /// Random.Range with integer bounds excludes 100, giving 100 outcomes. The roll 0 gives tier 3
    /// (1%), 1 to 5 give tier 2 (5%), 6 to 15 give tier 1 (10%), and 16 to 99 give tier 0 (84%).
    /// </summary>
    int GetRandomTier() {
        int num = Random.Range(0, 100);
        int tier = 0;
        if (num < 1) {
            tier = 3;
        } else if (num < 6) {
            tier = 2;
        } else if (num < 16) {
            tier = 1;
        } else {
            tier = 0;
        }

        return tier;
    }

    /// <summary>
    /// Expects playerLevel to be already raised by the caller. On even levels both chosen traits
    /// gain a point; if the two traits are the same, that stat gains 2. On odd levels one random
    /// stat gains a point. The LevelUp RPC is broadcast to all peers through the player's
    /// NetworkView.
    /// </summary>
    void LevelUp() {
        MenuScript.player.GetComponent<NetworkView>().RPC("LevelUp", RPCMode.All);

        if (playerLevel % 2 == 0) {
            playerBaseStat[Menuu.curTrait0]++;
            playerBaseStat[Menuu.curTrait1]++;
            print("Leveled Up stats " + Menuu.curTrait0 + " and " + Menuu.curTrait1);
            statUp[Menuu.curTrait0].SendMessage("Play");
            statUp[Menuu.curTrait1].SendMessage("Play");
        } else {
            // The integer Range(0, 6) yields 0 to 5, matching the six base stats.
            int stat = Random.Range(0, 6);
            playerBaseStat[stat]++;
            print("Leveld Up random Stat. Stat " + stat);
            statUp[stat].SendMessage("Play");
        }

        // A living player gets 1 hp back on level-up. The HP, energy and mana bars and the stats
        // are refreshed either way.
        if (!dead) {
            hp++;
        }
        UpdateHP();
        UpdateEnergy();
        UpdateMana();
        RefreshStats();

    }

    /// <summary>
    /// Sends the experience to every peer, including this one, through AddExpN.
    /// </summary>
    public void AddExp(int exp) {
        GetComponent<NetworkView>().RPC("AddExpN", RPCMode.All, exp);
    }

    /// <summary>
    /// Plays a sound, spawns floating text with the amount, and adds to playerExp. Levels are then
    /// raised one at a time, with a LevelUp for each. For example, going from level 3 to 6 calls
    /// LevelUp at 4, 5 and 6, with trait stats at 4 and 6 and a random stat at 5.
    /// </summary>
    [RPC]
    private void AddExpN(int exp) {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickupEXP"), Menuu.soundLevel / 10);
        GameObject temp = (GameObject)Instantiate(Resources.Load("txtGet2"), MenuScript.player.transform.position, Quaternion.identity);
        temp.SendMessage("InitExp", exp);
        playerExp += exp;
        int tempLevel = GetPlayerLevel();
        while (tempLevel > playerLevel) {
            playerLevel++;
            LevelUp();
        }
    }

    #endregion

    /// <summary>
    /// Starts a timed wait. The fill value and bar width reset to zero, a sound plays, and TickWait
    /// takes over. The immobile bar is shown only after the coroutine has started.
    /// </summary>
    public void ActivateWait() {
        this.immobile = 0;
        halfBarImmobile.transform.localScale = new Vector3(0, halfBarImmobile.transform.localScale.y, halfBarImmobile.transform.localScale.z);
        this.activateWaiting = true;
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/objective"), Menuu.soundLevel / 10);
        StartCoroutine(TickWait());
        barImmobile.SetActive(true);
    }

    public void acube() {

    }

    /// <summary>
    /// Only the server resets the worm counter and relic flag and starts Wipe. The portal target is
    /// reset to 0 directly on the server or by RPC to the server from a client. Every peer clears
    /// the particles and its planet fields.
    /// </summary>
    public void DisableObjectives() {
        if (Network.isServer) {
            wormBossCounter = 0;
            spawnedRelic = false;
            StartCoroutine(Wipe());
        }


        if (Network.isServer) {
            ChangePortal(0);
        } else {
            GetComponent<NetworkView>().RPC("ChangePortal", RPCMode.Server, 0);
        }
        for (int i = 0; i < particles.Length; i++) {
            particles[i].SetActive(false);
        }
        curPlanet = 0;
        curPlanetTrue = 0;
    }

    #region RPCs

    /// <summary>
    /// RPC entry point. Boss presentation runs as a coroutine so it can wait between steps.
    /// </summary>
    [RPC]
    private void BOSS(int a) {
        StartCoroutine(Boss(a));
    }

    /// <summary>
    /// Shakes the camera and plays a boss sound for a from 0 to 3. After 0.5 s it opens dialogue
    /// Talk(99, a * 3, 0), so the second argument is 0, 3, 6 or 9. After 3 more seconds it stops
    /// the shake. Other values of a only shake and stop.
    /// </summary>
    IEnumerator Boss(int a) {
        Camera.main.GetComponent<Animation>().Play("shake");
        if (a == 0) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/urugorak"), Menuu.soundLevel / 10);
        } else if (a == 1) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hivemind"), Menuu.soundLevel / 10);
        } else if (a == 2) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/scarab"), Menuu.soundLevel / 10);
        } else if (a == 3) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bullyScream"), Menuu.soundLevel / 10);
        }

        yield return new WaitForSeconds(.5F);

        if (a == 0) {
            StartCoroutine(EnterTalking2());
            Talk(99, 0, 0);
        } else if (a == 1) {
            StartCoroutine(EnterTalking2());
            Talk(99, 3, 0);
        } else if (a == 2) {
            StartCoroutine(EnterTalking2());
            Talk(99, 6, 0);
        } else if (a == 3) {
            StartCoroutine(EnterTalking2());
            Talk(99, 9, 0);
        }

        yield return new WaitForSeconds(3);

        Camera.main.GetComponent<Animation>().Stop();


    }

    /// <summary>
    /// Each call has a 1 in 3 chance to count, and only while endPortal[1] exists. Counts 1 and 2
    /// broadcast EPICTEXT 7 and 8. Count 3 broadcasts BOSS 3 and spawns the enemy 5 units above
    /// endPortal[1].
    /// </summary>
    public void Bully() {
        int random = Random.Range(0, 3);
        if (random == 0 && endPortal[1] != null) {
            bullyCounter++;
            if (bullyCounter > 2) {
                // Setting the counter to -99 means the counter must climb 100 more times before
                // text shows again, and 102 times before another spawn.
                bullyCounter = -99;
                GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 3);
                Network.Instantiate(Resources.Load("e/bully"), new Vector3(endPortal[1].transform.position.x, endPortal[1].transform.position.y + 5, 0), Quaternion.identity, 0);
            } else if (bullyCounter > 1) {
                GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 8);
            } else if (bullyCounter > 0) {
                GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 7);
            }
        }
    }

    /// <summary>
    /// Works like Bully but has no portal requirement, and it spawns 50 units above the player. The
    /// counter resets to 0, so every third successful roll spawns again.
    /// </summary>
    public void Scarab() {
        int random = Random.Range(0, 3);
        if (random == 0) {
            scarabCounter++;
            if (scarabCounter > 2) {
                scarabCounter = 0;
                GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 2);
                Network.Instantiate(Resources.Load("e/scarab"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 50, 0), Quaternion.identity, 0);
            } else if (scarabCounter > 1) {
                GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 5);
            } else if (scarabCounter > 0) {
                GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 4);
            }
        }
    }

    /// <summary>
    /// This method only reads and resets wormBossCounter. At 5 or more, it broadcasts BOSS 0 and
    /// spawns the enemy above the player. Resetting to -50 means the counter must climb 55 steps
    /// before the next spawn; DisableObjectives resets it to 0 on the server.
    /// </summary>
    public void WormBoss() {
        if (wormBossCounter >= 5) {
            GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 0);
            Network.Instantiate(Resources.Load("e/millipede"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 50, 0), Quaternion.identity, 0);
            wormBossCounter = -50;
        }
    }
    #endregion

    /// <summary>
    /// Adds 0.1 every 0.1 s until immobile reaches 2, which is roughly 20 ticks or 2 seconds, then
    /// hides the bar.
    /// </summary>
    IEnumerator TickWait() {
        while (immobile < 2) {
            immobile += .1f;
            yield return new WaitForSeconds(.1F);
        }



        barImmobile.SetActive(false);
        // The object is completed only if the player is alive and still has an interact target.
        // The server messages the object directly, and a client asks the server by RPC. The NPC
        // link and target are then cleared.
        if (hp > 0 && PlayerScript.curInteractObj) {
            if (Network.isServer) {
                PlayerScript.curInteractObj.SendMessage("Complete", RPCMode.Server, SendMessageOptions.DontRequireReceiver);
            } else {
                PlayerScript.curInteractObj.GetComponent<NetworkView>().RPC("Complete", RPCMode.Server);
            }
            MenuScript.player.SendMessage("ResetCurNPC");
            PlayerScript.curInteractObj = null;
        }


        // The player is freed 0.2 s later whether or not the objective completed.
        yield return new WaitForSeconds(.2F);
        MenuScript.player.SendMessage("UnImmobile");
    }

    public void CheckObjectives() {

    }

    #region Fullscreen

    /// <summary>
    /// Toggles the fullscreen setting stored in PlayerPrefs. A missing key reads as 0, so the first
    /// call turns fullscreen on at the current resolution. The new value is saved back.
    /// </summary>
    void Fullscreen() {
        fullscreen = PlayerPrefs.GetInt("fullscreen");
        if (fullscreen == 0) {
            fullscreen = 1;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            txtfullscreen[0].text = "Fullscreen: ON";
            txtfullscreen[1].text = txtfullscreen[0].text;
        } else {
            txtfullscreen[0].text = "Fullscreen: OFF";
            txtfullscreen[1].text = txtfullscreen[0].text;
            fullscreen = 0;
            Screen.fullScreen = false;
        }

        PlayerPrefs.SetInt("fullscreen", fullscreen);
    }
    #endregion

    #region SoundControl
    /// <summary>
    /// A value of 0 for a lowers the music level and any other value raises it, wrapping between 0
    /// and 10. For example, lowering from 0 gives 10, and raising from 10 gives 0. The music box
    /// and audio settings are then refreshed.
    /// </summary>
    private void ChangeMusic(int a) {
        if (a == 0) {
            if (Menuu.musicLevel > 0) {
                Menuu.musicLevel--;
            } else {
                Menuu.musicLevel = 10;
            }
        } else {
            if (Menuu.musicLevel < 10) {
                Menuu.musicLevel++;
            } else {
                Menuu.musicLevel = 0;
            }
        }

        musicbox.SendMessage("UpdateVolume");
        RefreshAudio();

    }
    #endregion

    #region NetMethods
    /// <summary>
    /// Sets nextBiome on whichever peer runs it, then tells all peers to play the portal effect.
    /// </summary>
    [RPC]
    void ChangePortal(int a) {
        nextBiome = a;

        GetComponent<NetworkView>().RPC("PortalAudio", RPCMode.All);
    }

    /// <summary>
    /// Every peer plays the change sound, and adds a burst 3.3 units above portal[0] at z 2 only
    /// when that portal object exists.
    /// </summary>
    [RPC]
    void PortalAudio() {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/portalChange"), Menuu.soundLevel / 10);

        if (portal[0]) {
            Instantiate(Resources.Load("clickBurst2"), new Vector3(portal[0].transform.position.x, portal[0].transform.position.y + 3.3f, 2), Quaternion.identity);
        }

    }

    #endregion

    #region HelperMethods

    /// <summary>
    /// Scans 42 inventory slots without stopping early, so it returns the last match. For example,
    /// an id in slots 3 and 10 returns 10. It returns -1 when nothing matches or when id is 0.
    /// </summary>
    int ItemExistsSlot(int id) {
        int exists = -1;
        if (id != 0) {
            for (int i = 0; i < 42; i++) {
                if (inventory[i].id == id) {
                    exists = i;
                    print("item " + id + " Exists in inventory slot " + i);
                }
            }
        }
        return exists;
    }

    /// <summary>
    /// Scans the 3 craft slots and returns the last slot holding id. It returns -1 when nothing
    /// matches or when id is 0, so empty slots are never reported.
    /// </summary>
    int ItemExistsCraft(int id) {
        int exists = -1;
        if (id != 0) {
            for (int i = 0; i < 3; i++) {
                if (craft[i].id == id) {
                    exists = i;
                    print("item " + id + " exists in craft slot " + i);
                }
            }
        }
        return exists;
    }
    #endregion
}
