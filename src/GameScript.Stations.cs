/*
 * Runs the player's station menus (storage, gathering, gear forge, alchemy, cooking, emblem
 * forging), slot rendering, chest loot rolls, teleporting and networked death tracking. Every slot
 * refresh follows one pattern: the icon material is "i/i"+id, a tier background appears only for
 * ids 300–1999, and tier 3 backgrounds animate. Inventory, storage, craft and held-item state is
 * shared across these methods, and the inventoryOpen, crafting and emblemForging flags decide what
 * Die must close. Deaths are counted on the server: Die sends AddDeath, CheckDeath compares the
 * count with the player total, and Revive sends RemoveDeath.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {

    /// <summary>
    /// Clears all 42 slots in memory and zeroes each slot's saved id. The key is the character
    /// index, then the slot index, then "id", so character 2, slot 5 gives "25id". The character's
    /// "starting" flag is also reset.
    /// </summary>
    void WipeInventory() {
        for (int i = 0; i < 42; i++) {
            inventory[i] = new Item(0, 0, 0, 0, 0, new int[3]);
            PlayerPrefs.SetInt(Menuu.curChar + "" + i + "id", 0);
        }
        PlayerPrefs.SetInt(Menuu.curChar + "starting", 0);
    }

    void Options() {
    }


    /// <summary>
    /// Shows the saving panel before Quit3 runs, so it is visible while the game saves.
    /// </summary>
    void OnApplicationQuit() {
        savingGameMenu.SetActive(true);
        Quit3();
    }
    /// <summary>
    /// Both the host (here) and a joining client (below) start alive with the inventory bar
    /// visible.
    /// </summary>
    void OnServerInitialized() {
        dead = false;
        inventoryBar.SetActive(true);
    }
    void OnConnectedToServer() {
        dead = false;
        inventoryBar.SetActive(true);
    }
    /// <summary>
    /// Toggles pause. Time is frozen only outside multiplayer. Resuming always restores timeScale
    /// to 1. Inside an instance, the quit label warns that progress is not saved.
    /// </summary>
    void PauseMenu() {
        if (!pausing) {
            if (!MenuScript.selectedMultiplayer)
                Time.timeScale = 0;
            pausing = true;
            if (inInstance) {
                // Both labels of the pair always get the same text.
                txtQuit[0].text = "QUIT WITHOUT SAVING";
                txtQuit[1].text = txtQuit[0].text;
            } else {
                txtQuit[0].text = "SAVE AND QUIT";
                txtQuit[1].text = txtQuit[0].text;
            }
            menuPause.SetActive(true);
        } else {
            Time.timeScale = 1;
            pausing = false;
            menuPause.SetActive(false);
        }
    }
    /// <summary>
    /// Applies damage only while alive. Volume is soundLevel/10, so a level of 7 plays at 0.7.
    /// Because dead is set before Die runs, a second hit in the same frame cannot trigger Die
    /// again. HP is clamped at 0 before the bar updates.
    /// </summary>
    public void TD(int dmg) {
        if (!dead) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ow"), Menuu.soundLevel / 10f);
            hp -= dmg;
            if (hp <= 0) {
                dead = true;
                hp = 0;
                Die();
            }
            UpdateHP();
        }
    }
    /// <summary>
    /// Brings the player back with 1 HP and lowers the server's death count. The host does this
    /// directly; a client asks the server by RPC. The appearance RPC is buffered, so players who
    /// join later also see the revived state.
    /// </summary>
    public void Revive() {
        hp = 1;
        dead = false;
        if (Network.isServer) {
            RemoveDeath();
        } else {
            GetComponent<NetworkView>().RPC("RemoveDeath", RPCMode.Server);
        }
        UpdateHP();
        MenuScript.player.GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
    }
    void UnlockSomething(int id) {
        if (id == 1) {

        }
    }
    /// <summary>
    /// Shows a chest only if the loot stored at that chest's current depth is positive.
    /// CalculateChests resets every depth to 0 first, so this checks the first layer of each of the
    /// six chests.
    /// </summary>
    void RefreshChests() {
        for (int i = 0; i < 6; i++) {
            if (CHESTLOOT[i, depth[i]] > 0) {
                lootChestObj[i].SetActive(true);
            }
            else
                lootChestObj[i].SetActive(false);
        }
    }
    /// <summary>
    /// Random.Range(0, 5) returns 0–4, so this adds the 9999 bonus chest with a 1-in-5 chance.
    /// </summary>
    void AddBonusChest(){
        int n = Random.Range(0, 5);
        if (n == 0)
            AddChest(9999);
    }
    /// <summary>
    /// Rolls the chests for a run. Each race chest id is the race index plus 100 times its unlock
    /// level, so race 2 at level 1 gives 102. Races already at level 3 are skipped. The rest are
    /// gated by player level or a tempCharacterStat threshold. Range(0,2) gives a 1-in-2 chance,
    /// Range(0,4) 1-in-4 and Range(0,10) 1-in-10. The bonus roll happens seven times in all.
    /// </summary>
    IEnumerator CalculateChests() {
        // Resets the write cursor and depths so additions start at chest 0, layer 0.
        curChest = 0;
        for (int i = 0; i < 6; i++) {
            depth[i] = 0;
        }
        int pLevel = GetPlayerLevel();
        int n = 0;
        AddBonusChest();
        if (Menuu.unlockedRace[0] < 3) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(0 + Menuu.unlockedRace[0] * 100);
            }
        }
        AddBonusChest();
        if (Menuu.unlockedRace[1] < 3 && pLevel >= 5) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(1 + Menuu.unlockedRace[1] * 100);
            }
        }
        AddBonusChest();
        if (Menuu.unlockedRace[2] < 3 && pLevel >= 10) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(2 + Menuu.unlockedRace[2] * 100);
            }
        }
        AddBonusChest();
        if (Menuu.unlockedRace[3] < 3 && tempCharacterStat[5] >= 10) {
            n = Random.Range(0, 4);
            if (n == 0) {
                AddChest(3 + Menuu.unlockedRace[3] * 100);
            }
        }
        AddBonusChest();
        if (Menuu.unlockedRace[4] < 3 && tempCharacterStat[10] >= 10) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(4 + Menuu.unlockedRace[4] * 100);
            }
        }
        if (Menuu.unlockedRace[5] < 3 && tempCharacterStat[3] >= 5) {
            n = Random.Range(0, 4);
            if (n == 0) {
                AddChest(5 + Menuu.unlockedRace[5] * 100);
            }
        }
        if (Menuu.unlockedRace[6] < 3 && tempCharacterStat[4] >= 20) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(6 + Menuu.unlockedRace[6] * 100);
            }
        }
        if (Menuu.unlockedRace[7] < 3 && tempCharacterStat[8] >= 10) {
            n = Random.Range(0, 4);
            if (n == 0) {
                AddChest(7 + Menuu.unlockedRace[7] * 100);
            }
        }
        if (Menuu.unlockedRace[8] < 3 && tempCharacterStat[0] >= 100) {
            n = Random.Range(0, 4);
            if (n == 0) {
                AddChest(8 + Menuu.unlockedRace[8] * 100);
            }
        }
        if (Menuu.unlockedRace[9] < 3 && tempCharacterStat[6] >= 10) {
            n = Random.Range(0, 2);
            if (n == 0) {
                AddChest(9 + Menuu.unlockedRace[9] * 100);
            }
        }
        if (Menuu.unlockedRace[10] < 3) {
            n = Random.Range(0, 10);
            if (n == 0) {
                AddChest(10 + Menuu.unlockedRace[10] * 100);
            }
        }
        // The lightsworn flag is cleared as it is used, so this chest is granted once per setting
        // of the flag rather than on every roll.
        if (Menuu.unlockedRace[11] < 3 && PlayerPrefs.GetInt("lightsworn") == 1) {
            PlayerPrefs.SetInt("lightsworn", 0);
            AddChest(11 + Menuu.unlockedRace[11] * 100);
        }
        AddBonusChest();
        AddBonusChest();

        // Depths are reset again after filling, so RefreshChests and later reads start from the
        // first layer of each chest.
        for (int i = 0; i < 6; i++) {
            depth[i] = 0;
        }
        RefreshChests();
        yield return null;
    }

    /// <summary>
    /// Writes id at the current chest's depth and advances curChest round-robin over chests 0–5. If
    /// the next chest's cell at its depth is already filled, that chest's depth is bumped so the
    /// next write goes one layer down. Starting from zeroed cells, the first six ids fill layer 0
    /// of chests 0–5. After the sixth, chest 0's cell is taken, so depth[0] becomes 1 and the
    /// seventh id lands at [0,1].
    /// </summary>
    void AddChest(int id) {
        print("add chest called! unlocked something! Chest:" + curChest + " Depth:" + depth[curChest]);
        CHESTLOOT[curChest, depth[curChest]] = id;
        curChest++;
        if (curChest > 5)
            curChest = 0;
        if (CHESTLOOT[curChest, depth[curChest]] == 0) {
        }
        else
            depth[curChest]++;
    }

    /// <summary>
    /// Restores the 11 temporary stats from the saved ones; CalculateChests checks these stats. It
    /// then leaves combat and build mode. If the inventory is open, it closes every station menu,
    /// toggles emblem forging off, drops the held item and any craft inputs, and stops crafting,
    /// which ends the Crafting coroutine's loop.
    /// </summary>
    void Die() {
        for (int i = 0; i < 11; i++) {
            tempCharacterStat[i] = Menuu.characterStat[i];
        }
        if (combatMode) {
            StartCoroutine(ExitCombatMode());
        }
        if (buildMode) {
            ExitBuildMode();
        }
        if (inventoryOpen) {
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
            DropCraftItems();
            crafting = false;
            canCraft = false;
        }
        // dead is already true here, since TD sets it before calling Die. The buffered appearance
        // RPC therefore shows the dead state to current and later players.
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
        if (Network.isServer) {
            AddDeath();
        } else {
            GetComponent<NetworkView>().RPC("AddDeath", RPCMode.Server);
        }
    }
    /// <summary>
    /// The player total is the connection count plus one for this machine. With two other
    /// connections, three deaths are needed before every player is sent MenuDeath.
    /// </summary>
    void CheckDeath() {
        print("DeathCounter: " + deathCounter + "   Connections:" + (Network.connections.Length + 1));
        if (deathCounter >= Network.connections.Length + 1) {
            GetComponent<NetworkView>().RPC("MenuDeath", RPCMode.All);
        } else {
        }
    }
    /// <summary>
    /// Keeps the count from going below zero if a revive arrives without a matching death.
    /// </summary>
    [RPC]
    void RemoveDeath() {
        deathCounter--;
        if (deathCounter < 0) {
            deathCounter = 0;
        }
    }
    /// <summary>
    /// Called on the server, either locally or by RPC. Every increment re-checks whether all
    /// players are now dead.
    /// </summary>
    [RPC]
    void AddDeath() {
        deathCounter++;
        CheckDeath();
    }
    /// <summary>
    /// A dead character is erased and the game returns to scene 0. Otherwise the game is saved;
    /// inside an instance, current HP and mana are stored as well. Both paths destroy the player
    /// object before loading scene 0.
    /// </summary>
    void OnDisconnectedFromServer() {
        if (dead) {
            EraseCharacter(Menuu.curChar);
            Destroy(MenuScript.player);
            Application.LoadLevel(0);
        }
        else {
            if (!inInstance) {
                SaveGame();
            }
            else {
                SaveGame();
                PlayerPrefs.SetInt(Menuu.curChar + "hp", hp);
                PlayerPrefs.SetInt(Menuu.curChar + "mana", mana);
            }
            Destroy(MenuScript.player);
            Application.LoadLevel(0);
        }
    }
    /// <summary>
    /// Removes the leaver's buffered RPCs and objects. The server then rebuilds the death count: it
    /// starts from its own state, asks the others to report, and those still dead send AddDeath.
    /// </summary>
    void OnPlayerDisconnected(NetworkPlayer pl) {
        Network.RemoveRPCs(pl);
        Network.DestroyPlayerObjects(pl);
        if (Network.isServer) {
            if (dead) {
                deathCounter = 1;
            }
            else {
                deathCounter = 0;
            }
            GetComponent<NetworkView>().RPC("DeathRequest", RPCMode.Others);
            // The delayed check compares the replies against the reduced connection count.
            StartCoroutine(CheckAgain());
        }
    }
    /// <summary>
    /// Waits one second so death reports from the remaining players can arrive before the final
    /// check.
    /// </summary>
    IEnumerator CheckAgain() {
        yield return new WaitForSeconds(1);
        CheckDeath();
    }
    [RPC]
    void DeathRequest() {
        if (dead) {
            GetComponent<NetworkView>().RPC("AddDeath", RPCMode.Server);
        }
    }
    /// <summary>
    /// Clears the slots before LoadGame fills them, then copies the four equipped slots (36–39)
    /// into equippedIDs 0–3. Race and variant are stored at indices 4 and 5. This array is what the
    /// appearance RPCs send, so it must be filled after LoadGame.
    /// </summary>
    void InitializeInventory() {
        for (int i = 0; i < 42; i++) {
            inventory[i] = new Item(0, 0, 0, 0, 0, new int[3]);
        }
        LoadGame();
        equippedIDs[0] = inventory[36].id;
        equippedIDs[1] = inventory[37].id;
        equippedIDs[2] = inventory[38].id;
        equippedIDs[3] = inventory[39].id;
        equippedIDs[4] = Menuu.curRace;
        equippedIDs[5] = Menuu.curVariant;
    }
    void InitializeCraft() {
        for (int i = 0; i < 4; i++) {
            craft[i] = new Item(0, 0, 0, 0, 0, new int[3]);
        }
    }
    /// <summary>
    /// Reads the six ship droid levels from "sd0" to "sd5" and caps each at 5. The first droid is
    /// guaranteed at least level 1, and that value is saved back. The nine gather storage slots
    /// start empty.
    /// </summary>
    void InitializeGatherStorage() {
        int i = 0;
        for (i = 0; i < 6; i++) {
            shipDroid[i] = PlayerPrefs.GetInt("sd" + i);
            if (shipDroid[i] > 5) {
                shipDroid[i] = 5;
            }
        }
        if (shipDroid[0] == 0) {
            shipDroid[0] = 1;
            PlayerPrefs.SetInt("sd" + 0, 1);
        }
        i = 0;
        for (; i < 9; i++) {
            gatherStorage[i] = new Item(0, 0, 0, 0, 0, new int[3]);
        }
        RefreshGatherers();
    }

    /// <summary>
    /// Range(0, 1000) gives 0–999, so item 51 comes 999 times in 1000. In the remaining case, one
    /// of four groups is chosen with equal chance. Each group picks one of three ids, because the
    /// maximum is exclusive: 101–103, 111–113, 121–123 or 131–133.
    /// </summary>
    public void GatherLoot() {
        int n = Random.Range(0, 1000);
        if (n < 999) {
            AddItemGather(51);
        }
        else {
            int q = Random.Range(0, 4);
            if (q == 0) {
                AddItemGather(Random.Range(101, 104));
            }
            else if (q == 1) {
                AddItemGather(Random.Range(111, 114));
            }
            else if (q == 2) {
                AddItemGather(Random.Range(121, 124));
            }
            else {
                AddItemGather(Random.Range(131, 134));
            }
        }

    }

    void RefreshGatherers() {
    }
    void InitializeStorage() {
        for (int i = 0; i < 180; i++) {
            storage[i] = new Item(0, 0, 0, 0, 0, new int[3]);
        }
    }
    /// <summary>
    /// Writes the class name with level, plus six stat values, into paired labels; index i and i+6
    /// always carry the same text.
    /// </summary>
    void RefreshStats() {
        txtClass[0].text = "" + GetClassName(Menuu.curClass) + " Lv." + playerLevel;
        txtClass[1].text = txtClass[0].text;
        for (int i = 0; i < 6; i++) {

            txtPlayerStat[i].text = "" + GetFinalStat(i);
            txtPlayerStat[i + 6].text = txtPlayerStat[i].text;
        }
    }
    /// <summary>
    /// Leaves build mode before showing the inventory, then refreshes the exp bar and stats and
    /// plays the open sound.
    /// </summary>
    IEnumerator OpenInventory() {
        print("hi");
        if (buildMode) {
            ExitBuildMode();
        }

        StartCoroutine(RefreshExpBar());
        RefreshStats();
        inventoryMain.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        yield return null;
    }
    /// <summary>
    /// Redraws all 42 inventory slots. Only the first 36 have quantity labels, and a count is shown
    /// only when it exceeds 1 on a non-empty slot. Slots 36–39 hold equipment, as
    /// InitializeInventory shows.
    /// </summary>
    IEnumerator RefreshInventory() {
        int i = 0;
        for (i = 0; i < 42; i++) {

            invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventory[i].id);
            AnimIcon aIcon = (AnimIcon)invIconBack[i].GetComponent("AnimIcon");
            if (inventory[i].id < 300 || inventory[i].id >= 2000) {
                invIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else {
                invIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + inventory[i].tier);
                if (inventory[i].tier == 3) {
                    aIcon.anim = 1;
                } else {
                    aIcon.anim = 0;
                }
                invIconBack[i].SetActive(true);
            }
            if (i < 36) {
                if (inventory[i].q > 1 && inventory[i].id > 0) {
                    txtQ[i].text = "" + inventory[i].q;
                }
                else {
                    txtQ[i].text = "";
                }
            }
        }

        yield return null;
    }
    /// <summary>
    /// Opens the emblem forge with its animation stopped; the animation plays only once
    /// EmblemForging turns the mode on.
    /// </summary>
    public void EmblemForge() {
        StartCoroutine(RefreshExpBar());
        menuEmblemForge.SetActive(true);
        bbEmblem.GetComponent<Animation>().Stop();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }
    /// <summary>
    /// While crafting stays true, craftValue decays by 1 every 0.1 s, clamped to 0–100. The bar
    /// width is value/100 × 11.5, so 50 gives 5.75. The float copy keeps the division fractional.
    /// </summary>
    IEnumerator Crafting() {
        while (crafting) {
            craftValue--;
            if (craftValue < 0)
                craftValue = 0;
            if (craftValue > 100)
                craftValue = 100;
            float cV = craftValue;
            barCraft.transform.localScale = new Vector3(cV / 100 * 11.5f, .6f, 1);

            yield return new WaitForSeconds(.1f);
        }

    }
    /// <summary>
    /// Sets up craft type 0 with its texts and materials, empties the bar, and starts the decay
    /// loop. CraftCheck runs after the craft menu is active.
    /// </summary>
    public void GearForge() {
        StartCoroutine(RefreshExpBar());
        txtCraftName[0].text = "Gear Forge";
        txtCraftName[1].text = txtCraftName[0].text;
        txtCraftTip[0].text = "Combine 3 different Emblems of the same tier.";
        txtCraftTip[1].text = txtCraftTip[0].text;
        barCraft.GetComponent<Renderer>().material = (Material)Resources.Load("mat/barForge");
        craftType = 0;
        craftValue = 0;
        barCraft.transform.localScale = new Vector3(0, .6f, 1);
        crafting = true;
        bRecipe.SetActive(true);
        StartCoroutine(Crafting());
        menuCraftObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/menuForge");
        menuCraft.SetActive(true);
        CraftCheck();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }
    /// <summary>
    /// Same slot pattern as the inventory, for the nine gather slots; the count is shown whenever
    /// quantity exceeds 1.
    /// </summary>
    void RefreshGatherStorage() {
        int i = 0;
        for (i = 0; i < 9; i++) {

            gatherStorageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + gatherStorage[i].id);
            AnimIcon aIcon = (AnimIcon)gatherStorageIconBack[i].GetComponent("AnimIcon");
            if (gatherStorage[i].id < 300 || gatherStorage[i].id >= 2000) {
                gatherStorageIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else {
                gatherStorageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + gatherStorage[i].tier);
                if (gatherStorage[i].tier == 3) {
                    aIcon.anim = 1;
                } else {
                    aIcon.anim = 0;
                }
                gatherStorageIconBack[i].SetActive(true);
            }
            if (gatherStorage[i].q > 1) {
                txtQgatherStorage[i].text = "" + gatherStorage[i].q;
            }
            else {
                txtQgatherStorage[i].text = "";
            }
        }
    }
    /// <summary>
    /// Each droid's icon material is chosen by its level, for example "mat/sd3" for level 3.
    /// </summary>
    void RefreshShipDroids() {
        for (int i = 0; i < 6; i++) {
            shipDroidIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("mat/sd" + shipDroid[i]);
        }
    }
    public void Gather() {
        StartCoroutine(RefreshExpBar());
        RefreshGatherStorage();
        RefreshShipDroids();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
        menuGather.SetActive(true);
    }

    /// <summary>
    /// Unlike the other stations, cooking only sets craft type 2 and opens the inventory. It shows
    /// no craft menu and starts no bar.
    /// </summary>
    public void Cooking() {
        craftType = 2;
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }

    /// <summary>
    /// Same setup as GearForge with craft type 1 and alchemy texts. The recipe button is not shown
    /// here.
    /// </summary>
    public void Alchemy() {
        StartCoroutine(RefreshExpBar());
        craftType = 1;
        barCraft.GetComponent<Renderer>().material = (Material)Resources.Load("mat/barAlch");
        txtCraftName[0].text = "Alchemy Station";
        txtCraftName[1].text = txtCraftName[0].text;
        txtCraftTip[0].text = "Combine 3 Plants, Bugs, or Monster Parts.";
        txtCraftTip[1].text = txtCraftTip[0].text;
        menuCraftObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/menuAlchemy");
        craftValue = 0;
        barCraft.transform.localScale = new Vector3(0, .6f, 1);
        crafting = true;
        StartCoroutine(Crafting());
        menuCraft.SetActive(true);
        CraftCheck();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }

    /// <summary>
    /// Toggles forging mode. On, it plays the animation, swaps the system cursor for the forge
    /// cursor and starts loop 1 in loopBox. Off reverses each step. Die relies on this toggle to
    /// switch the mode off.
    /// </summary>
    void EmblemForging() {
        if (!emblemForging) {
            emblemForging = true;
            bbEmblem.GetComponent<Animation>().Play();
            cursorEmblemForge.SetActive(true);
            Cursor.visible = false;
            loopBox.gameObject.SendMessage("PlayLoops", 1);
        }
        else {
            emblemForging = false;
            bbEmblem.GetComponent<Animation>().Stop();
            cursorEmblemForge.SetActive(false);
            Cursor.visible = true;
            loopBox.SendMessage("Cease");
        }
    }
    /// <summary>
    /// Consumes 10 from the slot's stack and puts one emblem of the matching id in hand.
    /// RefreshSlot empties the slot if the stack drops to 0 or below. The call to EmblemForging
    /// then leaves forging mode, and emblemAgain is set.
    /// </summary>
    void ForgeEmblem(int slot) {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel / 10f);
        holdingItem = new Item(GetEmblemID(inventory[slot].id), 1, 0, 0, 0, new int[] { 0, 0, 0 });
        inventory[slot].q -= 10;
        RefreshSlot(slot);
        RefreshHoldingSlot();
        EmblemForging();
        emblemAgain = true;
    }
    /// <summary>
    /// Storage holds 180 slots, shown as 30 per page. Page buttons up to storageLevel have their
    /// renderer hidden; those above it stay visible.
    /// </summary>
    public void Storage() {
        curStoragePage = 0;
        StartCoroutine(RefreshStoragePage(0));
        StartCoroutine(RefreshExpBar());
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10f);
        inventoryMain.SetActive(true);
        menuStorage.SetActive(true);
        inventoryOpen = true;
        for (int i = 0; i < 6; i++) {
            if (i <= storageLevel) {
                storageButton[i].GetComponent<Renderer>().enabled = false;
            }
            else {
                storageButton[i].GetComponent<Renderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Pages above storageLevel are ignored without sound or change.
    /// </summary>
    void SelectPage(int p) {
        if (p <= storageLevel) {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10f);
            curStoragePage = p;
            StartCoroutine(RefreshStoragePage(p));
        }
    }

    /// <summary>
    /// Moves the highlight to page p's button and maps visible slot i to storage index i + p×30, so
    /// page 2, slot 4 reads index 64.
    /// </summary>
    IEnumerator RefreshStoragePage(int p) {
        storageSelect.transform.position = new Vector3(storageButton[p].transform.position.x, storageButton[p].transform.position.y, storageSelect.transform.position.z);
        int i = 0;
        for (i = 0; i < 30; i++) {
            int trueI = i + (p * 30);
            storageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + storage[trueI].id);
            AnimIcon aIcon = (AnimIcon)storageIconBack[i].GetComponent("AnimIcon");
            if (storage[trueI].id < 300 || storage[trueI].id >= 2000) {
                storageIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else {
                storageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + storage[trueI].tier);
                if (storage[trueI].tier == 3) {
                    aIcon.anim = 1;
                } else {
                    aIcon.anim = 0;
                }
                storageIconBack[i].SetActive(true);
            }

            if (storage[trueI].q > 1) {
                txtQStorage[i].text = "" + storage[trueI].q;
            }
            else {
                txtQStorage[i].text = "";
            }

        }

        yield return null;
    }
    /// <summary>
    /// Area 99 returns to base without saving. Any other area saves, checks objectives and marks
    /// the player as in an instance first. The coroutine runs up to its first yield inside
    /// StartCoroutine, so ParticleEffects runs after those steps and decides which biome particle
    /// stays on.
    /// </summary>
    public void TeleportPlayer(int area) {
        if (area == 99) {
            inInstance = false;
            MenuScript.player.SendMessage("Initialize");
            StartCoroutine(Teleport(area));
        } else {
            SaveGame();
            CheckObjectives();
            inInstance = true;
            MenuScript.player.SendMessage("Initialize");
            StartCoroutine(Teleport(area));
        }
        ParticleEffects();
    }

    /// <summary>
    /// Only the particle object whose index equals the current biome is active.
    /// </summary>
    void ParticleEffects() {
        for (int i = 0; i < particles.Length; i++) {
            if (i == SpawnerScript.curBiome) {
                particles[i].SetActive(true);
            }
            else {

                particles[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves the player, disables droids and aligns the camera on x. Range with integers excludes
    /// the maximum. At base, x is a multiple of 0.8 from −4 to 3.2 at y −4. In an instance, x is
    /// 225–244 at y −2, and only the server rolls a random event. After 1.5 s, every client plays
    /// the beam effect.
    /// </summary>
    IEnumerator Teleport(int area) {
        if (MenuScript.player) {
            DeactivateDroids();
            if (area == 99) {
                MenuScript.player.transform.position = new Vector3(0 + (Random.Range(-5, 5) * .8f), -4, 0);
                for (int i = 0; i < 3; i++) {
                    particles[i].SetActive(false);
                }
            }
            else {
                MenuScript.player.transform.position = new Vector3(225 + Random.Range(0, 20), -2, 0);
                if (Network.isServer) {
                    RandomEvent();
                }
            }
            Camera.main.transform.position = new Vector3(MenuScript.player.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            yield return new WaitForSeconds(1.5f);
            MenuScript.player.GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 1);
        }
        else
            print("no player");
    }

    /// <summary>
    /// Clears all six activation flags. DontRequireReceiver lets droids without a Deactivate
    /// handler be skipped without an error.
    /// </summary>
    void DeactivateDroids() {
        for (int i = 0; i < 6; i++) {
            activated[i] = false;
            if (droid[i].gameObject) {
                droid[i].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Looks up the "DM" child and the children "droid0" to "droid5" on the player. After
    /// UpdateDroids, each of the first six inventory slots that holds an id from 1000 to 1999 sends
    /// its stats to the droid with the same index.
    /// </summary>
    public void InitializeDroids() {
        if (MenuScript.player) {
            droidManager = MenuScript.player.transform.FindChild("DM").gameObject;
            for (int i = 0; i < 6; i++) {
                droid[i] = MenuScript.player.transform.FindChild("droid" + i).gameObject;
            }
            UpdateDroids();
            for (int i = 0; i < 6; i++) {
                if (inventory[i].id >= 1000 && inventory[i].id < 2000) {
                    droid[i].SendMessage("SetStats", GetDroidStats(inventory[i].id));
                }
            }
        }
    }
    /// <summary>
    /// Hands pickup to the item object itself, passing this GameObject as the recipient.
    /// </summary>
    public void PickUpItem(GameObject g) {
        g.SendMessage("Request", gameObject);
    }
    /// <summary>
    /// A craft slot with a non-positive quantity is replaced by an empty item before drawing, so
    /// its icon shows the empty id.
    /// </summary>
    void RefreshSlotCraft(int i) {
        if (craft[i].q > 0) {
        }
        else {
            craft[i] = EmptyItem();
        }
        craftIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + craft[i].id);
        AnimIcon aIcon = (AnimIcon)craftIconBack[i].GetComponent("AnimIcon");
        if (craft[i].id < 300 || craft[i].id >= 2000) {
            craftIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else {
            craftIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + craft[i].tier);
            print("inviconback tier " + inventory[i].tier);
            if (craft[i].tier == 3) {
                aIcon.anim = 1;
            } else {
                aIcon.anim = 0;
            }
            craftIconBack[i].SetActive(true);
        }
        if (craft[i].q > 1) {
            txtQCraft[i].text = "" + craft[i].q;
        }
        else {
            txtQCraft[i].text = "";
        }
    }

    /// <summary>
    /// i is the visible slot, and t is its index in storage for the current page: i +
    /// curStoragePage×30.
    /// </summary>
    void RefreshSlotStorage(int i){
        int t = i + (curStoragePage*30);
        storageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + storage[t].id);
        AnimIcon aIcon = (AnimIcon)storageIconBack[i].GetComponent("AnimIcon");
        if (storage[t].id < 300 || storage[t].id >= 2000) {
            storageIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else {
            print("inviconback tier " + inventory[i].tier);
            storageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + storage[t].tier);
            if (storage[t].tier == 3) {
                aIcon.anim = 1;
            } else {
                aIcon.anim = 0;
            }
            storageIconBack[i].SetActive(true);
        }
        if (storage[t].q > 1) {
            txtQStorage[i].text = "" + storage[t].q;
        }
        else {
            txtQStorage[i].text = "";
        }
    }

    /// <summary>
    /// Redraws one inventory slot. A non-positive quantity resets the slot to an empty item and
    /// hides its background. Quantity labels exist only for slots below 36.
    /// </summary>
    void RefreshSlot(int i) {
        if (inventory[i].q > 0) {
            invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventory[i].id);
            AnimIcon aIcon = (AnimIcon)invIconBack[i].GetComponent("AnimIcon");
            if (inventory[i].id < 300 || inventory[i].id >= 2000) {
                invIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else {
                invIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + inventory[i].tier);
                if (inventory[i].tier == 3) {
                    aIcon.anim = 1;
                } else {
                    aIcon.anim = 0;
                }
                invIconBack[i].SetActive(true);
            }
            if (i < 36) {
                if (inventory[i].q > 1) {
                    txtQ[i].text = "" + inventory[i].q;
                }
                else {
                    txtQ[i].text = "";
                }
            }
        }
        else {
            inventory[i] = EmptyItem();
            invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventory[i].id);
            invIconBack[i].SetActive(false);

        }
        if (i < 36) {
            if (inventory[i].q > 1) {
                txtQ[i].text = "" + inventory[i].q;
            }
            else {
                txtQ[i].text = "";
            }
        }
    }
    /// <summary>
    /// A held combat chip uses "cc/cc" materials with no background or count, and an id of 0 ends
    /// chip holding. A normal item is drawn only if its id is nonzero and its quantity positive; a
    /// non-positive quantity resets it to empty and hides it.
    /// </summary>
    void RefreshHoldingSlot() {
        if (holdingCombatChip) {
            if (holdingItem.id > 0) {
                holdingItemIcon.GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + holdingItem.id);
                holdingItemBack.SetActive(false);
                holdingItemTxt.text = "";
                holdingItemObj.SetActive(true);
            }
            else {
                holdingItemObj.SetActive(false);
                holdingCombatChip = false;
            }
        }
        else {
            if (holdingItem.id != 0) {
                if (holdingItem.q > 0) {
                    holdingItemIcon.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + holdingItem.id);
                    AnimIcon aIcon = (AnimIcon)holdingItemBack.GetComponent("AnimIcon");
                    if (holdingItem.id < 300 || holdingItem.id >= 2000) {
                        holdingItemBack.SetActive(false);
                        aIcon.anim = 0;
                    }
                    else {
                        holdingItemBack.GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + holdingItem.tier);
                        if (holdingItem.tier == 3) {
                            aIcon.anim = 1;
                        } else {
                            aIcon.anim = 0;
                        }
                        holdingItemBack.SetActive(true);
                    }
                    if (holdingItem.q > 1) {
                        holdingItemTxt.text = "" + holdingItem.q;
                    }
                    else {
                        holdingItemTxt.text = "";
                    }
                    holdingItemObj.SetActive(true);
                }
                else {
                    holdingItem = EmptyItem();
                    holdingItemObj.SetActive(false);
                }
            }
            else {
                holdingItemObj.SetActive(false);
            }
        }
    }
}
