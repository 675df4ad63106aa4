/*
 * Persists and restores a character's progress through PlayerPrefs, and handles what happens when
 * the player uses an inventory item or a combat chip. SaveGame and LoadGame walk largely the same
 * fixed-size arrays with matching key names, so the counts and key strings in both must stay in
 * step. Keys that start with Menuu.curChar belong to one character, while the gather, storage,
 * recipe, quest and storage-level keys carry no character prefix and are shared. UseItem routes an
 * item by its id range either to a droid toggle or to the UseItemFinal coroutine, which consumes
 * potions and boxes or enters build mode for block ids. Loot, dropped items and skill effects
 * reach other peers through Network.Instantiate and NetworkView RPCs, and short coroutines clear
 * the usingItem and skilling flags to limit how often items and skills can be used.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {
    /// <summary>
    /// Writes every persisted field synchronously. The savingGame flag is raised and lowered within
    /// the same call, so the else branch is only reached if SaveGame is entered again while this
    /// body is still running.
    /// </summary>
    void SaveGame() {
        if (!savingGame) {
			// The two chunk worlds save themselves before any PlayerPrefs key is written.
			chunkWorld.SaveShip();
			chunkWorldWall.SaveShip();
            print("Saving Game for character " + Menuu.curChar);
            savingGame = true;
            //general
            PlayerPrefs.SetInt(Menuu.curChar + "lifetime", MenuScript.lifetime);
            //character
            for (int i = 0; i < 11; i++) {
                // Eleven character stats go under keys built as curChar + "cS" + index. LoadGame
                // reads the same 11 back, so the count must match there.
                PlayerPrefs.SetInt(Menuu.curChar + "cS" + i, Menuu.characterStat[i]);
            }
            for (int i = 0; i < 38; i++) {
                // Stores the combat chip id for each of the 38 slots; UseSkill later reads
                // combatChips[slot] as the chip id to fire.
                PlayerPrefs.SetInt(Menuu.curChar + "cc" + i, combatChips[i]);
            }
            //droids
            for (int i = 0; i < 6; i++) {
                // The "sd" keys have no character prefix, so every character writes to the same
                // six keys, while the base stats beside them are per character.
                PlayerPrefs.SetInt("sd" + i, shipDroid[i]);
			    PlayerPrefs.SetInt(Menuu.curChar + "pStat" + i, playerBaseStat[i]);
            }
            //inv
            for (int i = 0; i < 42; i++) {
                // Each of the 42 inventory slots is stored as eight separate ints: id, q, exp,
                // tier, corrupted and three aspects, the same layout the drop code packs into an
                // 8-int array. The empty string keeps the key as string concatenation even if the
                // prefix is a number, so with curChar 0 and slot 5 the id key reads "05id".
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "id", inventory[i].id);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "q", inventory[i].q);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "exp", inventory[i].exp);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "tier", inventory[i].tier);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "corrupted", inventory[i].corrupted);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "a0", inventory[i].aspect[0]);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "a1", inventory[i].aspect[1]);
                PlayerPrefs.SetInt(Menuu.curChar + "" + i + "a2", inventory[i].aspect[2]);
            }
            //gather
            for (int i = 0; i < 9; i++) {
                // Gather storage has 9 slots in the same eight-field layout, but with a fixed
                // "gather" prefix, so all characters share it.
                PlayerPrefs.SetInt("gather" + i + "id", gatherStorage[i].id);
                PlayerPrefs.SetInt("gather" + i + "q", gatherStorage[i].q);
                PlayerPrefs.SetInt("gather" + i + "exp", gatherStorage[i].exp);
                PlayerPrefs.SetInt("gather" + i + "tier", gatherStorage[i].tier);
                PlayerPrefs.SetInt("gather" + i + "corrupted", gatherStorage[i].corrupted);
                PlayerPrefs.SetInt("gather" + i + "a0", gatherStorage[i].aspect[0]);
                PlayerPrefs.SetInt("gather" + i + "a1", gatherStorage[i].aspect[1]);
                PlayerPrefs.SetInt("gather" + i + "a2", gatherStorage[i].aspect[2]);
            }
            //storage
            for (int i = 0; i < 180; i++) {
                // The 180 shared storage slots use exactly the keys SaveStorage writes, so either
                // method can update them.
                PlayerPrefs.SetInt("storage" + i + "id", storage[i].id);
                PlayerPrefs.SetInt("storage" + i + "q", storage[i].q);
                PlayerPrefs.SetInt("storage" + i + "exp", storage[i].exp);
                PlayerPrefs.SetInt("storage" + i + "tier", storage[i].tier);
                PlayerPrefs.SetInt("storage" + i + "corrupted", storage[i].corrupted);
                PlayerPrefs.SetInt("storage" + i + "a0", storage[i].aspect[0]);
                PlayerPrefs.SetInt("storage" + i + "a1", storage[i].aspect[1]);
                PlayerPrefs.SetInt("storage" + i + "a2", storage[i].aspect[2]);
            }
			
			for (int a = 0; a < 10; a++) {
				for (int i = 0; i < 12; i++) {
					// Recipe unlock flags are a 10 by 12 grid under "0p" keys and a 2 by 12 grid
					// under "1p" keys; with a = 3 and i = 7 the key is "0p3r7".
					PlayerPrefs.SetInt("0p" + a + "r" + i, recipeUnlocked0[a, i]);
				}
			}
			for (int a = 0; a < 2; a++) {
				for (int i = 0; i < 12; i++) {
					PlayerPrefs.SetInt("1p" + a + "r" + i, recipeUnlocked1[a, i]);
				}
			}
            
            print("saving hp for character " + Menuu.curChar + " as " + hp + "hp");
			// hp, mana and exp are saved per character; storageLevel is a single shared key.
			PlayerPrefs.SetInt(Menuu.curChar + "hp", hp);
			PlayerPrefs.SetInt(Menuu.curChar + "mana", mana);
            PlayerPrefs.SetInt(Menuu.curChar + "exp", playerExp);
            PlayerPrefs.SetInt("storageLevel", storageLevel);
            savingGame = false;
            
        }
        else {
            print("cannot save. already saving.");
        }
    }
    /// <summary>
    /// Writes only the storage section, using keys identical to the storage loop in SaveGame that
    /// LoadGame reads back, so storage can be persisted without a full save.
    /// </summary>
    void SaveStorage() {
        for (int i = 0; i < 180; i++) {
            PlayerPrefs.SetInt("storage" + i + "id", storage[i].id);
            PlayerPrefs.SetInt("storage" + i + "q", storage[i].q);
            PlayerPrefs.SetInt("storage" + i + "exp", storage[i].exp);
            PlayerPrefs.SetInt("storage" + i + "tier", storage[i].tier);
            PlayerPrefs.SetInt("storage" + i + "corrupted", storage[i].corrupted);
            PlayerPrefs.SetInt("storage" + i + "a0", storage[i].aspect[0]);
            PlayerPrefs.SetInt("storage" + i + "a1", storage[i].aspect[1]);
            PlayerPrefs.SetInt("storage" + i + "a2", storage[i].aspect[2]);
        }
    }
    /// <summary>
    /// Reads back the keys SaveGame writes, plus 20 quest flags. PlayerPrefs.GetInt returns 0 for a
    /// key that was never written, so a fresh character loads all zeros: empty slots, locked
    /// recipes and zero stats. The starting check and the storageLevel fallback below then correct
    /// these values.
    /// </summary>
    void LoadGame() {
        //general
        MenuScript.lifetime = PlayerPrefs.GetInt(Menuu.curChar + "lifetime");
        //character
        for (int i = 0; i < 11; i++) {
            Menuu.characterStat[i] = PlayerPrefs.GetInt(Menuu.curChar + "cS" + i);
        }
        for (int i = 0; i < 38; i++) {
            combatChips[i] = PlayerPrefs.GetInt(Menuu.curChar + "cc" + i);
        }
        //inv
        for (int i = 0; i < 42; i++) {
            // Slot data is written field by field into the existing inventory entries, including
            // the aspect array, so each inventory[i] and its aspect array must already exist
            // before LoadGame runs.
            inventory[i].id = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "id");
            inventory[i].q = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "q");
            inventory[i].exp = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "exp");
            inventory[i].tier = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "tier");
            inventory[i].corrupted = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "corrupted");
            inventory[i].aspect[0] = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "a0");
            inventory[i].aspect[1] = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "a1");
            inventory[i].aspect[2] = PlayerPrefs.GetInt(Menuu.curChar + "" + i + "a2");
        }
        //gather
        for (int i = 0; i < 9; i++) {
            gatherStorage[i].id = PlayerPrefs.GetInt("gather" + i + "id");
            gatherStorage[i].q = PlayerPrefs.GetInt("gather" + i + "q");
            gatherStorage[i].exp = PlayerPrefs.GetInt("gather" + i + "exp");
            gatherStorage[i].tier = PlayerPrefs.GetInt("gather" + i + "tier");
            gatherStorage[i].corrupted = PlayerPrefs.GetInt("gather" + i + "corrupted");
            gatherStorage[i].aspect[0] = PlayerPrefs.GetInt("gather" + i + "a0");
            gatherStorage[i].aspect[1] = PlayerPrefs.GetInt("gather" + i + "a1");
            gatherStorage[i].aspect[2] = PlayerPrefs.GetInt("gather" + i + "a2");
        }
        //storage
        for (int i = 0; i < 180; i++) {
            storage[i].id = PlayerPrefs.GetInt("storage" + i + "id");
            storage[i].q = PlayerPrefs.GetInt("storage" + i + "q");
            storage[i].exp = PlayerPrefs.GetInt("storage" + i + "exp");
            storage[i].tier = PlayerPrefs.GetInt("storage" + i + "tier");
            storage[i].corrupted = PlayerPrefs.GetInt("storage" + i + "corrupted");
            storage[i].aspect[0] = PlayerPrefs.GetInt("storage" + i + "a0");
            storage[i].aspect[1] = PlayerPrefs.GetInt("storage" + i + "a1");
            storage[i].aspect[2] = PlayerPrefs.GetInt("storage" + i + "a2");
        }
		for (int i = 0; i < 6; i++) {
		 	playerBaseStat[i] = PlayerPrefs.GetInt(Menuu.curChar + "pStat" + i);
		}
		for (int a = 0; a < 10; a++) {
			for (int i = 0; i < 12; i++) {
				recipeUnlocked0[a, i] = PlayerPrefs.GetInt("0p" + a + "r" + i);
			}
		}
		for (int a = 0; a < 2; a++) {
			for (int i = 0; i < 12; i++) {
				recipeUnlocked1[a, i] = PlayerPrefs.GetInt("1p" + a + "r" + i);
			}
		}
		for (int i = 0; i < 20; i++) {
			// Quest progress is read from unprefixed "quest" keys; the only quest write in this
			// method is the questline[2] update near the end.
			questline[i] = PlayerPrefs.GetInt("quest" + i);
		}

		// The per-character "starting" key is 0 only on that character's first load. It is set to
		// 1 before the gear is handed out, so StartingGear and the first combat chip are granted
		// only once.
		if (PlayerPrefs.GetInt(Menuu.curChar + "starting") == 0) {
			PlayerPrefs.SetInt(Menuu.curChar + "starting", 1);
			StartingGear();
			// Chip id 1 goes into chip slot 0 and is saved immediately, so it persists even if no
			// full save follows.
			combatChips[0] = 1;
            PlayerPrefs.SetInt(Menuu.curChar + "cc" + 0, 1);
		}
		
		
		StartCoroutine(RefreshInventory());
        StartCoroutine(RefreshStoragePage(0));
        // A stored storageLevel of 0, which is also what a missing key returns, is raised to 1, so
        // the level is at least 1 after loading.
        storageLevel = PlayerPrefs.GetInt("storageLevel");
        if (storageLevel == 0) {
            storageLevel = 1;
        }
        RefreshCombatBar();
        // A quest at stage 1 is moved to stage 2 on every load, and the new value is saved at
        // once.
        if (questline[2] == 1) {
            questline[2] = 2; PlayerPrefs.SetInt("quest2", 2);
        }
        menuDeathing = false;
    }
    /// <summary>
    /// Chooses an action from the item id in the slot and does nothing while dead. Ids 1000 to 1999
    /// toggle a droid. Ids 1 to 299 and ids of 2000 or more start UseItemFinal, guarded by
    /// usingItem so a second press is ignored until the flag clears. Id 0 and ids 300 to 999 do
    /// nothing; for example, id 60 reaches UseItemFinal while id 500 is ignored.
    /// </summary>
    void UseItem(int slot) {
        if (!dead) {
            if (inventory[slot].id >= 1000 && inventory[slot].id < 2000) {
                ActivateDroid(slot);
            }
            else if (inventory[slot].id < 300 && inventory[slot].id != 0) {
                if (!usingItem) {
                    usingItem = true;
                    StartCoroutine(UseItemFinal(slot));
                }
            }
            else if (inventory[slot].id >= 2000 && inventory[slot].id != 0) {
                if (!usingItem) {
                    usingItem = true;
                    StartCoroutine(UseItemFinal(slot));
                }
            }
        }
    }
    /// <summary>
    /// The floating text RPC receives the requested amount n before clamping. With mana 95, maxmana
    /// 100 and n 15, the text shows 15 while mana ends at 100.
    /// </summary>
    void RecoverMana(int n) {
        mana += n;
        MenuScript.player.GetComponent<NetworkView>().RPC("MANATEXT", RPCMode.All, n);
        if (mana > maxmana) {
            mana = maxmana;
        }
        UpdateMana();
    }
    /// <summary>
    /// Follows the same pattern as RecoverMana: add the amount, announce the unclamped value to all
    /// peers, clamp to maxhp, then refresh the display.
    /// </summary>
    public void RecoverHP(int n) {
        hp += n;
        MenuScript.player.GetComponent<NetworkView>().RPC("HEALTEXT", RPCMode.All, n);
        if (hp > maxhp) {
            hp = maxhp;
        }
        UpdateHP();
    }
    /// <summary>
    /// Sets the lightsworn flag under an unprefixed key, which UseItemFinal checks so item 56 takes
    /// effect only once across all characters, then calls TD with 9999.
    /// </summary>
    void LightSworn() {
        PlayerPrefs.SetInt("lightsworn", 1);
        TD(9999);
    }
    /// <summary>
    /// Swaps the item id into equippedIDs[0] so the appearance RPC shows it, runs the effect, then
    /// after 0.1 seconds restores the previous id and resends the appearance with 0 instead of 2.
    /// For ids under 2000, the effect starts only after a 0.5 second wait, and UsingItem clears
    /// usingItem 0.2 seconds after that; for block ids the flag is cleared immediately.
    /// </summary>
    IEnumerator UseItemFinal(int slot) {
		int tempID = equippedIDs[0];
		equippedIDs[0] = inventory[slot].id;
		#region animations
		print("Using Item id " + inventory[slot].id);
        // Ids of 2000 or more skip the use animation entirely.
        if (inventory[slot].id < 2000) {
            MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 2, dead);

            MenuScript.player.SendMessage("Use");

            yield return new WaitForSeconds(0.5f);
            StartCoroutine(UsingItem());
            inventoryBarObj[slot].GetComponent<Animation>().Play();
        }
        else {
            usingItem = false;
		}
		#endregion
        if (inventory[slot].id < 2000) { //not a box
            // Each handled consumable lowers q by one and redraws its slot. Ids without a case,
            // such as 52, are not consumed and only play the animation.
            switch (inventory[slot].id) {
                case 50:
                    GlobAether();
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 54:
                    // The loot roll runs on the server: a host calls MysteryBox directly, and a
                    // client asks the server through the RPC, passing its player position.
                    if (Network.isServer) {
                        MysteryBox(MenuScript.player.transform.position);
                    }
                    else {
                        GetComponent<NetworkView>().RPC("MysteryBox", RPCMode.Server, MenuScript.player.transform.position);
                    }
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 56:
                    // If the lightsworn key is already set, this case does nothing and the item
                    // keeps its quantity.
                    if (PlayerPrefs.GetInt("lightsworn") == 0) {
                        LightSworn();
                        inventory[slot].q -= 1;
                        RefreshSlot(slot);
                    }
                    break;
                case 60:
                    // Volume is soundLevel divided by 10, so a soundLevel of 10 plays the drink
                    // sound at 1.0.
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverHP(2);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 61:
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverMana(5);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 65:
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverHP(5);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 66:
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverMana(15);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 70:
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverHP(12);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
                case 71:
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/drink"), Menuu.soundLevel / 10f);
                    RecoverMana(30);
                    inventory[slot].q -= 1;
                    RefreshSlot(slot);
                    break;
            }
        }
        else {
            inventoryBarObj[slot].GetComponent<Animation>().Play();
            // Block ids of 2000 and above become the current build block, and curBlockSlot records
            // which inventory slot supplies it.
            curBlockID = inventory[slot].id;
            curBlockSlot = slot;
            Renderer rend = hoverSprite.GetComponent<Renderer>();
            // Ids 2100 to 2199 and 2400 upward have their own material, shown at full scale. Other
            // block ids share one spritesheet scaled to a quarter of its width and height, with
            // GetOffset choosing the tile.
            if ((curBlockID >= 2100 && curBlockID < 2200) || curBlockID >= 2400) {
                rend.material = (Material)Resources.Load("construct/c" + curBlockID);
                rend.material.mainTextureScale = new Vector2(1f, 1f);
            }
            else {
                rend.material = (Material)Resources.Load("construct/spritesheet");
                rend.material.mainTextureScale = new Vector2(0.25f, 0.25f);
                rend.material.mainTextureOffset = GetOffset(curBlockID);
            }
            // Ids 2200 to 2299 place the hover sprite 2 units further along its local z axis.
            if (curBlockID >= 2200 && curBlockID < 2300) {
                hoverSprite.transform.localPosition = new Vector3(0f, 0f, 2f);
            }
            else {
                hoverSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            // Using a block while already in build mode only plays the build mode sound; otherwise
            // EnterBuildMode can still refuse, for example when not on the server.
            if (!buildMode) {
                EnterBuildMode();
            }
            else {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/buildmode"));
            }
        }
        yield return new WaitForSeconds(0.1f);
        // Restores the id saved at the start, undoing the temporary appearance change.
        equippedIDs[0] = tempID;
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
    }
    /// <summary>
    /// Maps a spritesheet block id to its tile offset in texture units, where 0.25 is one tile of
    /// the 4 by 4 grid set by mainTextureScale; 2002 gives (0.5, 0), the third tile along x. Any
    /// unlisted id falls back to (0, 0), the same tile as 2000.
    /// </summary>
    Vector2 GetOffset(int id) {
        Vector2 offset = new Vector2(0f, 0f);
        switch (id) {
            case 2000:
                offset = new Vector2(0f, 0f);
                break;
            case 2001:
                offset = new Vector2(0.25f, 0.25f);
                break;
            case 2002:
                offset = new Vector2(0.5f, 0f);
                break;
            case 2200:
                offset = new Vector2(0.25f, 0f);
                break;
        }
        return offset;
    }
    /// <summary>
    /// Combat mode blocks this silently. Otherwise build mode opens only on the server and outside
    /// an instance, and anywhere else Error(9) is shown.
    /// </summary>
    void EnterBuildMode() {
        if (combatMode) {
            return;
        }
        if (Network.isServer && !inInstance) {
            //CLOSE MENUS
            if (inventoryMain.activeSelf) {
                menuStorage.SetActive(false);
                menuEmblemForge.SetActive(false);
                menuGather.SetActive(false);
                menuCraft.SetActive(false);
                inventoryOpen = false;
                inventoryMain.SetActive(false);
                hoverItem.SetActive(false);
                emblemAgain = false;
                if (emblemForging) {
                    EmblemForging();
                }
                if (holdingItem.id != 0) {
                    DropItem();
                }
                //drop in crafting
                DropCraftItems();
                crafting = false;
                canCraft = false;
            }
            StartCoroutine(CameraZoom2(1));
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/buildmode"));
            buildMode = true;
            buildBar.SetActive(true);
            buildGrid.SetActive(true);
            hoverBuild.SetActive(true);
        }
        else {
            Error(9);
        }
    }
    /// <summary>
    /// Only the server turns build mode off, matching EnterBuildMode, which only turns it on there.
    /// </summary>
    public void ExitBuildMode() {
        if (Network.isServer) {
            StartCoroutine(CameraZoom2(0));
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/buildMode2"));
            buildMode = false;
            buildBar.SetActive(false);
            buildGrid.SetActive(false);
            hoverBuild.SetActive(false);
        }
    }
    /// <summary>
    /// Releases the usingItem guard that UseItem sets.
    /// </summary>
    IEnumerator UsingItem() {
        yield return new WaitForSeconds(0.2f);
        usingItem = false;
    }
    /// <summary>
    /// Rolls one reward on the machine that runs it and spawns it at pos as a networked pickup. The
    /// int overload of Random.Range excludes its upper bound, so chance runs 0 to 99. Chance 0
    /// gives gear, 1 to 9 a chip, 10 to 24 one item from four ranges, 25 to 39 a stack of item 52
    /// sized 50 to 700, and 40 to 99 a stack of 3 to 7. Only the last two branches change the
    /// quantity from 1.
    /// </summary>
    [RPC]
    void MysteryBox(Vector3 pos) {
        int chance = Random.Range(0, 100);
        int fID = 0;
        int fq = 1;
        #region random generator
        if (chance == 0) {
            int randGear = Random.Range(0, 4);
            if (randGear == 0) {
                fID = 712;
            }
            else if (randGear == 1) {
                fID = 713;
            }
            else if (randGear == 2) {
                fID = 714;
            }
            else if (randGear == 3) {
                fID = 812;
            }
        }
        else if (chance < 10) { //9%
            // Chip ids are offset by 1000 here and the offset is removed below, so 1001 to 1017
            // become chips 1 to 17.
            fID = Random.Range(1001, 1018);
        }
        else if (chance < 25) { //15%
            int randType = Random.Range(0, 4);
            if (randType == 0) {
                fID = Random.Range(101, 106);
            }
            else if (randType == 1) {
                fID = Random.Range(111, 116);
            }
            else if (randType == 2) {
                fID = Random.Range(121, 126);
            }
            else if (randType == 3) {
                fID = Random.Range(131, 136);
            }
        }
        else if (chance < 40) { //15%
            fID = 52;
            fq = Random.Range(50, 701);
        }
        else { //60%
            int randType = Random.Range(0, 4);
            if (randType == 0) {
                fID = Random.Range(1, 6);
            }
            else if (randType == 1) {
                fID = Random.Range(11, 16);
            }
            else if (randType == 2) {
                fID = Random.Range(21, 26);
            }
            else if (randType == 3) {
                fID = Random.Range(31, 36);
            }
            fq = Random.Range(3, 8);
        }
        #endregion
        int tier = 0;
        // Only the chip branch produces ids above 1000; those spawn through the Chip RPC carrying
        // just the id.
        if (fID > 1000) {
            fID = fID - 1000;
            GameObject chipDrop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            chipDrop.GetComponent<NetworkView>().RPC("Chip", RPCMode.AllBuffered, fID);
        }
        else {
            // Only the four gear ids from the chance-0 branch exceed 700, so they always drop at
            // tier 3.
            if (fID > 700) {
                tier = 3;
            }
            // The eight ints follow the item layout id, q, exp, tier, corrupted and three aspects,
            // so exp and all aspects start at 0.
            int[] itemData = new int[8] { fID, fq, 0, tier, 0, 0, 0, 0 };
            GameObject mysteryDrop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            mysteryDrop.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
        }
    }
    /// <summary>
    /// AddExp receives 0 to 49, because the upper bound is excluded.
    /// </summary>
    void GlobAether() {
        int r = Random.Range(0, 50);
        AddExp(r);
    }
    /// <summary>
    /// Toggles droid a. Activating sends the droid the cursor's world position and spawns a target
    /// marker there at z 0; a second use deactivates it.
    /// </summary>
    void ActivateDroid(int a) {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10f);
        if (!activated[a]) {
            activated[a] = true;
            Vector3 xy = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            droid[a].SendMessage("Activate", xy);
            print("TARGET");
            Instantiate(Resources.Load("target"), new Vector3(xy.x, xy.y, 0), Quaternion.identity);
        }
        else {
            activated[a] = false;
            droid[a].SendMessage("Deactivate");
        }
    }
    /// <summary>
    /// Fires the chip stored in the given slot if no other skill fired in the last 0.1 seconds. An
    /// empty slot does nothing. Otherwise the slot animation always plays and the error sound plays
    /// when mana is short, but mana is spent and the chip activates only when its cost is above 0
    /// and mana covers it. With mana 20 and cost 25, only the error sound and animation occur.
    /// </summary>
    void UseSkill(int slot) {
        int a = combatChips[slot];
        if (!skilling) {
            if (a > 0) {
                if (mana < GetChipCost(a)) GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/error"), Menuu.soundLevel / 10f);
                int cost = GetChipCost(a);
                combatChipObj[slot].GetComponent<Animation>().Play();
                print("Mana: " + mana + "   Cost: " + cost);
                if (cost > 0) {
                    if (mana >= cost) {
                        mana -= cost;
                        GameObject skillText = (GameObject)Instantiate(Resources.Load("txtSkill"), new Vector3(0f, 0f, 0f), Quaternion.identity);
                        skillText.transform.parent = Camera.main.transform;
                        skillText.transform.localPosition = new Vector3(-14f, 7f, 0.35f);
                        skillText.SendMessage("InitSkill", GetChipName(a));
                        BARMANA.GetComponent<Animation>().Play();
                        UpdateMana();
                        print("Using Combat Chip:" + a);
                        // skilling is set after activation and WaitChip clears it, which limits
                        // firing to one chip per 0.1 seconds.
                        ActivateCombatChip(a);
                        skilling = true;
                        StartCoroutine(WaitChip());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spawns the networked eye projectile at the cursor with z 0 and sends GetFinalStat(2) to
    /// every peer.
    /// </summary>
    void Atalanta() {
        GameObject episkyros = (GameObject)Network.Instantiate(Resources.Load("proj/eye"), new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), Quaternion.identity, 0);
        episkyros.GetComponent<NetworkView>().RPC("Set", RPCMode.All, GetFinalStat(2));
    }
    IEnumerator WaitChip() {
        yield return new WaitForSeconds(0.1f);
        skilling = false;
    }
    /// <summary>
    /// Chip ids without a case, such as 2 to 7, do nothing. Some chips are broadcast as RPCs on the
    /// player's NetworkView, while 12 to 15 and 17 only SendMessage to the local player object.
    /// </summary>
    void ActivateCombatChip(int id) {
        switch (id) {
            case 1:
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Swiftness", RPCMode.All);
                break;
            case 8:
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Photon", RPCMode.All);
                break;
            case 9:
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/savage"), Menuu.soundLevel / 10f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Savage", RPCMode.All);
                break;
            case 10:
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10f);
                MenuScript.player.GetComponent<NetworkView>().RPC("TripleS", RPCMode.All);
                break;
            case 11:
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10f);
                Atalanta();
                break;
            case 12:
                MenuScript.player.SendMessage("Plasma");
                break;
            case 13:
                MenuScript.player.SendMessage("Turret", GetFinalStat(3));
                break;
            case 14:
                MenuScript.player.SendMessage("Blaze");
                break;
            case 15:
                MenuScript.player.SendMessage("Shock");
                break;
            case 16:
                MenuScript.player.GetComponent<NetworkView>().RPC("Ward", RPCMode.All, GetFinalStat(5));
                break;
            case 17:
                MenuScript.player.SendMessage("Bubble");
                break;
        }
    }
    void SavageDash() {

    }
    /// <summary>
    /// Every id, 1000 included, yields five 1s.
    /// </summary>
    int[] GetDroidStats(int id) {
        int[] a = new int[5];
        switch (id) {
            case 1000:
                a = new int[5] { 1, 1, 1, 1, 1 };
                break;
            default:
                a = new int[5] { 1, 1, 1, 1, 1 };
                break;
        }
        return a;
    }
    /// <summary>
    /// Empties each occupied slot of the four crafting slots by spawning its item at the player's
    /// position as a networked pickup. Each slot is cleared before spawning and redrawn afterwards.
    /// </summary>
    void DropCraftItems() {
        for (int i = 0; i < 4; i++) {
            if (craft[i].id > 0) {
                int[] newItems = new int[8] { craft[i].id, craft[i].q, craft[i].exp, craft[i].tier, craft[i].corrupted, craft[i].aspect[0], craft[i].aspect[1], craft[i].aspect[2] };
                craft[i] = EmptyItem();
                GameObject itemDrop = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
                itemDrop.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, newItems);
                RefreshSlotCraft(i);
            }
        }
    }
    /// <summary>
    /// Copies the held item and empties the hand first, then spawns the copy at the cursor. A held
    /// combat chip spawns through the Chip RPC with only its id; any other item spawns through Init
    /// with its full eight-int data.
    /// </summary>
    void DropItem() {
        Item tempItem = holdingItem;
        holdingItem = EmptyItem();
        print("DROPPING ITEM COMBAT: " + holdingCombatChip);
        if (holdingCombatChip) {
            Vector3 xy = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
            GameObject chipDrop = (GameObject)Network.Instantiate(Resources.Load("i"), xy, Quaternion.identity, 0);
            chipDrop.GetComponent<NetworkView>().RPC("Chip", RPCMode.AllBuffered, tempItem.id);
            droppingItem = false;
            holdingCombatChip = false;
        }
        else {
            int[] newItems = new int[8] { tempItem.id, tempItem.q, tempItem.exp, tempItem.tier, tempItem.corrupted, tempItem.aspect[0], tempItem.aspect[1], tempItem.aspect[2] };
            Vector3 xy = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
            GameObject itemDrop = (GameObject)Network.Instantiate(Resources.Load("i"), xy, Quaternion.identity, 0);
            itemDrop.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, newItems);
            droppingItem = false;
        }
        RefreshHoldingSlot();
    }
    /// <summary>
    /// Moves the held item into crafting slot slot, empties the hand, redraws both slots, then
    /// calls CraftCheck on the updated grid.
    /// </summary>
    void PlaceItemCraft(int slot) {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10f);
        craft[slot] = holdingItem;
        holdingItem = EmptyItem();
        RefreshSlotCraft(slot);
        RefreshHoldingSlot();
        CraftCheck();
    }
}
