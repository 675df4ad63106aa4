/*
 * Handles a character's death in a networked session, plus the crafting table and chest rewards.
 * On death, MenuDeath scores the run, wipes the character's PlayerPrefs entries and plays the
 * staged death screen. Each player then picks clone or main menu. Clients report readiness to the
 * server through AddReady, and the server's CheckToProceed waits until every peer is ready before
 * broadcasting either a level reload or MenuFinal; Retry resets state for a new character.
 * Crafting reads the three input slots of craft: CraftCheck caches the result and shows a preview,
 * Craft advances a progress counter and fills slot 3, and recipe discovery is stored in two
 * page-by-index grids. SelectChest draws items from CHESTLOOT that either unlock races and
 * variants or add score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameScript : MonoBehaviour
{
    #region Death Funcs
    /// <summary>
    /// Hides both choice buttons and shows the waiting text once a choice has been sent, so the
    /// buttons are gone while the other players decide.
    /// </summary>
    void SelectedOption()
    {
        bClone.SetActive(false);
        bMainMenu.SetActive(false);
        txtWaiting.gameObject.SetActive(true);
    }

    /// <summary>
    /// Started only by the host's Clone or MainMenu. It polls twice a second and acts on the
    /// selectedOption the host recorded, so the host's choice is what every peer gets.
    /// </summary>
    IEnumerator CheckToProceed()
    {
        while (true)
        {
            print("readyplayers:" + readyPlayers + "   connections:" + (Network.connections.Length + 1));
            // Network.connections lists only remote peers, so one is added for the server itself;
            // with two clients, three AddReady calls are needed before this passes.
            if (readyPlayers >= Network.connections.Length + 1)
            {
                if (selectedOption == 0) //clone selected
                {
                    retrying = true;
                    nextBiome = 99;
                    // The reload is sent through the player's NetworkView to all peers, and the
                    // loop then breaks so it is sent only once.
                    MenuScript.player.GetComponent<NetworkView>().RPC("ReloadLevel", RPCMode.All);
                }
                else //main menu selected
                {
                    GetComponent<NetworkView>().RPC("MenuFinal", RPCMode.All);
                }
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Turns a dead player into a fresh character. It saves first, clears death and UI state,
    /// rebuilds storage, inventory, crafting, planets and stats, restarts mana and energy
    /// regeneration, then restores hp and appearance.
    /// </summary>
    [RPC]
    public void Retry()
    {
        // SaveGame runs while the old values still stand; SaveCharacter then rewrites the
        // character slot with a blank inventory and the chosen appearance.
        SaveGame();
        SaveCharacter(Menuu.curChar);
        dead = false;
        curPlanet = 0;
        curPlanetTrue = 0;
        inventoryBar.SetActive(true);
        retrying = false;
        deathCounter = 0;
        menuDeath.SetActive(false);
        readyPlayers = 0;
        Camera.main.SendMessage("DeathCamera0");
        if (Network.isServer) { ResetStatics(); }
        Time.timeScale = 1;
        Network.minimumAllocatableViewIDs = 500; //makes instantiating possible
        savingGame = false;
        dead = false;
        Menuu.musicLevel = PlayerPrefs.GetInt("musicLevel");
        Menuu.soundLevel = PlayerPrefs.GetInt("soundLevel");
        RefreshAudio();
        objectivesComplete = 0;

        // EraseCharacter sets playerLevel to 0 at death, so a cloned character restarts at level
        // 1.
        if (playerLevel == 0) { playerLevel = 1; }
        districtLevel = 0;
        isTown = false;
        holdingItem = EmptyItem();
        InitializeVariables();
        InitializeStorage();
        InitializeGatherStorage();
        InitializeInventory();
        InitializeCraft();
        InitializePlanets();
        // Clears all ten teleporter entries.
        int i = 0;
        while (i < 10)
        {
            teleporter[i] = 0;
            i++;
        }
        InitializeStats();
        StartCoroutine(ReplenishMana());
        UpdateEnergy();
        StartCoroutine(ReplenishEnergy());
        droidCount = GetActiveDroidCount();

        // EraseCharacter stores hp as 0, so a freshly cloned character reads 0 here and starts at
        // maxhp; any nonzero saved value is restored as is.
        if (PlayerPrefs.GetInt(Menuu.curChar + "hp") == 0)
        {
            hp = maxhp;
        }
        else
        {
            hp = PlayerPrefs.GetInt(Menuu.curChar + "hp");
        }
        energy = maxenergy;
        portalLevel = PlayerPrefs.GetInt("portalLevel" + Menuu.curChar);
        if (Menuu.curName == string.Empty) { Menuu.curName = "Starfarer"; }
        // AllBuffered keeps this RPC in the network buffer, so players who connect later also
        // receive the current equippedIDs.
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
        // Hides the eleven death-stat rows that MenuDeath2 revealed, so the next death screen
        // starts blank.
        i = 0;
        while (i < 11)
        {
            deathStat[i].SetActive(false);
            i++;
        }
        UpdateDroids();
        UpdateHP();
    }//retry

    /// <summary>
    /// Marks slot a as an existing character with zero exp and clears all 42 item slots. The ""
    /// between the two ints forces string concatenation: character 2, slot 5 gives the key "25id"
    /// and not "7id".
    /// </summary>
    void SaveCharacter(int a)
    {
        PlayerPrefs.SetString(a + "name", Menuu.curName);
        PlayerPrefs.SetInt(a + "exp", 0);
        PlayerPrefs.SetInt(a + "isChar", 1);
        for (int i = 0; i < 42; i++)
        {
            PlayerPrefs.SetInt(a + "" + i + "id", 0);
            PlayerPrefs.SetInt(a + "" + i + "q", 0);
            PlayerPrefs.SetInt(a + "" + i + "exp", 0);
            PlayerPrefs.SetInt(a + "" + i + "tier", 0);
            PlayerPrefs.SetInt(a + "" + i + "corrupted", 0);
            PlayerPrefs.SetInt(a + "" + i + "a0", 0);
            PlayerPrefs.SetInt(a + "" + i + "a1", 0);
            PlayerPrefs.SetInt(a + "" + i + "a2", 0);
        }
        // Equipped slots 4 to 7 take the race, variant, uniform and augment selected in the menu,
        // which carries the look over into the clone.
        equippedIDs[4] = Menuu.curRace;
        equippedIDs[5] = Menuu.curVariant;
        equippedIDs[6] = Menuu.curUniform;
        equippedIDs[7] = Menuu.curAugment;
        print("EQUIPEDIDs 4 AND 5 " + equippedIDs[4] + "  " + equippedIDs[5]);
        print("cloned character");
    }//RCPSaveChar

    [RPC]
    void MenuFinal()
    {
        savingGameMenu.SetActive(true);
        Quit();
    }

    /// <summary>
    /// The host records option 0, starts the readiness poll and counts itself directly. A client
    /// only asks the server to count it, because the poll reads readyPlayers only on the host.
    /// </summary>
    void Clone()
    {
        if (Network.isServer)
        {
            selectedOption = 0;
            StartCoroutine(CheckToProceed());
            AddReady();
        }
        else
        {
            GetComponent<NetworkView>().RPC("AddReady", RPCMode.Server);
        }
    }

    [RPC]
    void AddReady() //clients u server can use this
    {
        readyPlayers += 1;
    }

    /// <summary>
    /// Same flow as Clone, but it records option 1, which makes CheckToProceed send MenuFinal
    /// instead of reloading.
    /// </summary>
    void MainMenu()
    {
        if (Network.isServer)
        {
            selectedOption = 1;
            StartCoroutine(CheckToProceed());
            AddReady();
        }
        else
        {
            GetComponent<NetworkView>().RPC("AddReady", RPCMode.Server);
        }
    }

    /// <summary>
    /// Adds 5 points per count in each of the eleven stats except index 1, which
    /// GetCharacterStatName labels credits collected, plus 25 per player level. For example, 10
    /// enemies and 4 ores at level 3 give 50 + 20 + 75 = 145.
    /// </summary>
    int GetScore()
    {
        int total = 0;
        int i = 0;

        for (i = 0; i < 11; i++)
        {
            if (i != 1)
            {
                total += (tempCharacterStat[i] * 5);
            }
        }
        total += GetPlayerLevel() * 25;
        return total;
    }

    /// <summary>
    /// Guarded by menuDeathing, so only the first call does anything. The score and the level text
    /// are read before EraseCharacter zeroes playerLevel and playerExp.
    /// </summary>
    [RPC]
    void MenuDeath()
    {
        if (!menuDeathing)
        {
            score = GetScore();
            txtScore[0].text = "Score: " + (score);
            txtScore[1].text = txtScore[0].text;
            StartCoroutine(CalculateChests());
            menuDeathing = true;
            bClone.SetActive(true);
            bMainMenu.SetActive(true);
            txtWaiting.gameObject.SetActive(false);
            menuTop.transform.position = new Vector3(0, 100, 200);
            menuLeft.transform.position = new Vector3(-100, 0, 200);
            menuRight.transform.position = new Vector3(100, 0, 200);
            txtDeathLevel[0].text = "Level: " + GetPlayerLevel();
            txtDeathLevel[1].text = txtDeathLevel[0].text;
            // Must run after the score and level are taken. It also fills age from the lifetime it
            // then zeroes, and MenuDeath2 reads that age after its two-second wait.
            EraseCharacter(Menuu.curChar);
            StartCoroutine(MenuDeath2());
            ResetStatics();
        }
    }//menudeath

    /// <summary>
    /// Plays the death screen in timed steps: the camera effect, a two-second pause, name, age and
    /// stat texts, a restart of the three panel animations, then the eleven stat rows 0.05 s apart.
    /// At the end it saves portal uses and relics.
    /// </summary>
    IEnumerator MenuDeath2()
    {
        Camera.main.SendMessage("DeathCamera");
        yield return new WaitForSeconds(2.0f);
        txtDeathName[0].text = Menuu.curName + " has died.";
        txtDeathName[1].text = txtDeathName[0].text;
        // age holds lifetime divided by 60, set by EraseCharacter; the cast drops any fraction, so
        // a lifetime of 150 shows as 2.
        int minutes = (int)age;
        txtAge[0].text = "Age: " + minutes + " Minutes.";
        txtAge[1].text = txtAge[0].text;

        menuDeath.SetActive(true);
        int i = 0;
        while (i < 11)
        {
            // Each stat text has a twin at index i + 11, so 22 labels show the eleven values
            // twice.
            txtDeathStat[i].text = "" + tempCharacterStat[i];
            txtDeathStat[i + 11].text = txtDeathStat[i].text;
            i++;
        }

        yield return new WaitForSeconds(0.1f);

        i = 0;
        while (i < 3)
        {
            // Stop before Play makes each panel clip start over, even if it was still running.
            menudeathsub[i].GetComponent<Animation>().Stop();
            menudeathsub[i].GetComponent<Animation>().Play();
            i++;
        }
        yield return new WaitForSeconds(0.1f);
        i = 0;
        while (i < 11)
        {
            yield return new WaitForSeconds(0.05f);
            deathStat[i].SetActive(true);
            i++;
        }

        // These 26 entries use keys without a character number, so EraseCharacter leaves them
        // alone and all characters on this machine share them.
        i = 0;
        while (i < 26)
        {
            PlayerPrefs.SetInt("portalUses" + i, portalUses[i]);
            PlayerPrefs.SetInt("planetRelics" + i, planetRelics[i]);
            i++;
        }
    }

    /// <summary>
    /// Maps a stat index from 0 to 10 to its label; any other index returns the empty string.
    /// </summary>
    string GetCharacterStatName(int a)
    {
        string statName = string.Empty;
        switch (a)
        {
            case 0:
                statName = "Enemies Defeated";
                break;
            case 1:
                statName = "Credits Collected";
                break;
            case 2:
                statName = "EXP Acquired";
                break;
            case 3:
                statName = "Objectives Complete";
                break;
            case 4:
                statName = "Trees Chopped";
                break;
            case 5:
                statName = "Ores Mined";
                break;
            case 6:
                statName = "Bugspots Harvested";
                break;
            case 7:
                statName = "Foods Eaten";
                break;
            case 8:
                statName = "Chests Opened";
                break;
            case 9:
                statName = "Bosses Defeated";
                break;
            case 10:
                statName = "Items Bought";
                break;
        }//sw
        return statName;
    }//fun

    /// <summary>
    /// Zeroes level and exp in memory and turns the lifetime into age before clearing it. It then
    /// overwrites the character's PlayerPrefs entries with zeros: name, flags, hp, eleven stats, 38
    /// combat chips, all 42 item slots with their eight fields, and six base stats. The matching
    /// in-memory arrays are cleared along the way.
    /// </summary>
    void EraseCharacter(int a)
    {
        playerLevel = 0;
        playerExp = 0;
        // age has to be taken here, before MenuScript.lifetime is zeroed a few lines below.
        age = MenuScript.lifetime;
        age /= 60;

        // Writing hp 0 here is what makes Retry start the next character at maxhp.
        PlayerPrefs.SetString(a + "name", null);
        PlayerPrefs.SetInt(a + "exp", 0);
        PlayerPrefs.SetInt(a + "isChar", 0);
        PlayerPrefs.SetInt(a + "starting", 0);
        PlayerPrefs.SetInt(a + "hp", 0);
        // Some keys use the parameter a and others use Menuu.curChar; MenuDeath passes
        // Menuu.curChar, so both name the same character there.
        PlayerPrefs.SetInt(Menuu.curChar + "lifetime", 0);
        MenuScript.lifetime = 0;

        int i = 0;
        while (i < 11)
        {
            PlayerPrefs.SetInt(Menuu.curChar + "cS" + i, 0);
            Menuu.characterStat[i] = 0;
            i++;
        }

        i = 0;
        while (i < 38)
        {
            PlayerPrefs.SetInt(Menuu.curChar + "cc" + i, 0);
            combatChips[i] = 0;
            i++;
        }


        i = 0;
        while (i < 42)
        {
            PlayerPrefs.SetInt(a + "" + i + "id", 0);
            PlayerPrefs.SetInt(a + "" + i + "q", 0);
            PlayerPrefs.SetInt(a + "" + i + "exp", 0);
            PlayerPrefs.SetInt(a + "" + i + "tier", 0);
            PlayerPrefs.SetInt(a + "" + i + "corrupted", 0);
            PlayerPrefs.SetInt(a + "" + i + "a0", 0);
            PlayerPrefs.SetInt(a + "" + i + "a1", 0);
            PlayerPrefs.SetInt(a + "" + i + "a2", 0);
            i++;
        }

        i = 0;
        while (i < 6)
        {
            GEARSTAT[i] = 0;
            PlayerPrefs.SetInt(Menuu.curChar + "pStat" + i, 0);
            playerBaseStat[i] = 0;
            PlayerPrefs.SetInt(Menuu.curChar + "pStat" + i, 0);
            i++;
        }
        print("erased character");
    }//erase char
    #endregion

    #region Crafting Functions
    /// <summary>
    /// Below are the Crafting Functions
    /// </summary>
    bool CanPlaceCraft(int a)
    {
        // Checks item id a against the three input slots. An exact duplicate fails with error 4,
        // and a tier (last digit) that differs from any filled slot fails with error 5. Empty
        // slots are skipped, so any nonzero id fits when all three are empty. With 112 placed, 131
        // fails (tier 1 against 2) while 132 passes.
        int i;
        bool canPlace = true;
        for (i = 0; i < 3; i++)
        {
            // The duplicate test comes before the tier test, so placing the same emblem twice
            // reports error 4 even though its tier matches.
            if (craft[i].id == a)
            {
                canPlace = false;
                Error(4);
                break;
            }
            else if (craft[i].id > 0)
            {
                int placedTier = craft[i].id % 10;
                int newTier = a % 10;
                if (placedTier != newTier)
                {
                    canPlace = false;
                    Error(5);
                    break;
                }
            }
        }
        return canPlace;
    }//canplace

    /// <summary>
    /// Spawns a txtError popup carrying the message for code a. Codes 7 to 10 appear at the
    /// player's position and the rest at the cursor's world point on z 0. A code with no case, such
    /// as 1, shows an empty message.
    /// </summary>
    public void Error(int a)
    {
        string s = string.Empty;
        Vector3 spawnloc = MenuScript.player.transform.position;
        Vector3 mousePos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        switch (a)
        {
            case 0:
                s = "Cannot place that there!";
                spawnloc = new Vector3(spawnloc.x + 10, spawnloc.y + 4, 0);
                break;
            case 2:
                s = "Cannot place that there!";
                spawnloc = new Vector3(spawnloc.x - 10, spawnloc.y + 4, 0);
                break;
            case 3:
                s = "Not enough Credits!";
                spawnloc = new Vector3(spawnloc.x - 10, spawnloc.y + 4, 0);
                break;
            case 4:
                s = "Cannot place that there!";
                spawnloc = new Vector3(spawnloc.x + 10, spawnloc.y + 4, 0);
                break;
            case 5:
                s = "Emblems must be the same tier!";
                spawnloc = new Vector3(spawnloc.x + 10, spawnloc.y + 4, 0);
                break;
            case 6:
                s = "Insufficient Materials!";
                spawnloc = new Vector3(spawnloc.x + 10, spawnloc.y + 4, 0);
                break;
            case 7:
                s = "Insufficient Credits!";
                mousePos = spawnloc;
                break;
            case 8:
                s = "Insufficient World Fragments!";
                mousePos = spawnloc;
                break;
            case 9:
                s = "This is not your ship!";
                mousePos = spawnloc;
                break;
            case 10:
                s = "Insufficient Scrap Metal!";
                mousePos = spawnloc;
                break;
        }
        GameObject so = (GameObject)Instantiate(Resources.Load("txtError"), mousePos, Quaternion.identity);
        so.SendMessage("InitError", s);
    }

    /// <summary>
    /// Decides whether the slots form a craftable set and caches the result in geartobecrafted or
    /// alchemytobecrafted, which Craft later hands out, so it must run after every slot change. The
    /// preview icon appears only for recipes already unlocked. craftType values other than 0 and 1
    /// leave canCraft unchanged.
    /// </summary>
    void CraftCheck()
    {
        if (craftType == 0) //item
        {
            // Gear needs three ids above 100 in the input slots and an empty slot 3; tier
            // agreement between the inputs comes from CanPlaceCraft when the slots are filled.
            if (craft[0].id > 100 && craft[1].id > 100 && craft[2].id > 100 && craft[3].id == 0)
            {
                canCraft = true;
                buttonCraft.SendMessage("CanCraft", craftType);
                // The result is rolled here and not in Craft, so each CraftCheck call rerolls its
                // three random values and calls GetRandomTier again.
                geartobecrafted = GetGearCrafted();
                if (RecipeCraftedAlready(geartobecrafted.id, 0))
                {
                    previewObj.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + geartobecrafted.id);
                    previewObj.SetActive(true);
                }
                else
                {
                    previewObj.SetActive(false);
                }
            }
            else
            {
                previewObj.SetActive(false);
                canCraft = false;
                buttonCraft.SendMessage("CantCraft", craftType);
            }
        }
        else if (craftType == 1) //alchemy
        {
            // Alchemy accepts ids from 11 to 39 in each input slot. The exact ordering is checked
            // later by GetAlchemyCrafted, which falls back to id 53 for any unknown sequence.
            if (craft[0].id > 10 && craft[0].id < 40 && craft[1].id > 10 && craft[1].id < 40 && craft[2].id > 10 && craft[2].id < 40 && craft[3].id == 0)
            {
                canCraft = true;
                if (buttonCraft.activeSelf)
                {
                    buttonCraft.SendMessage("CanCraft", craftType);
                }
                alchemytobecrafted = GetAlchemyCrafted();
                // q is passed too, because one alchemy id maps to different recipe cells depending
                // on its yield, and the yield has already been rolled at this point.
                if (RecipeCraftedAlready(alchemytobecrafted.id, alchemytobecrafted.q))
                {
                    previewObj.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + alchemytobecrafted.id);
                    previewObj.SetActive(true);
                }
                else
                {
                    previewObj.SetActive(false);
                }
            }
            else
            {
                previewObj.SetActive(false);
                canCraft = false;
                if (buttonCraft.activeSelf)
                {
                    buttonCraft.SendMessage("CantCraft", craftType);
                }
            }
        }//alchemy
    }//cft chk

    /// <summary>
    /// Each call adds 10 progress, so the tenth call on a craftable set completes it: nine calls
    /// leave craftValue at 90 and the tenth reaches 100. On completion the cached result goes into
    /// slot 3, each input stack loses one and progress resets.
    /// </summary>
    void Craft()
    {
        if (canCraft)
        {
            craftValue += 10;
            if (craftValue >= 100)
            {
                Item c;
                if (craftType == 0)
                {
                    c = geartobecrafted;
                }
                else if (craftType == 1)
                {
                    c = alchemytobecrafted;
                }
                else
                {
                    // Any other craftType uses GetCookingCrafted, which returns an empty item.
                    c = GetCookingCrafted();
                }
                craftValue = 0;
                craft[3] = c;
                for (int i = 0; i < 3; i++)
                {
                    // Each input loses one, so a stack of 1 drops to 0 here.
                    craft[i].q--;
                    RefreshSlotCraft(i);
                }
                RefreshSlotCraft(3);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/create"), Menuu.soundLevel / 10.0f);
                // Id 53 is the fallback result for invalid or unknown sets, so it never unlocks a
                // recipe cell.
                if (c.id != 53) // ashen dust is no recipe
                {
                    CheckRecipeStatus(c.id, c.q);
                }
                // Slot 3 now holds the result, so for a nonzero id CraftCheck's empty-output test
                // fails and crafting stays off until slot 3 is cleared.
                CraftCheck();
            }
        }
    }

    /// <summary>
    /// Gear input ids have the form 100 + 10*e + t, where t is the tier (1 to 3) and e is one of
    /// four families (0 to 3). The family left out and the order of the slots together pick the
    /// gear. A tier outside 1 to 3 yields a single id 53.
    /// </summary>
    Item GetGearCrafted()
    {
        int x1 = craft[0].id, x2 = craft[1].id, x3 = craft[2].id;
        print("a:" + x1 + " b:" + x2 + " c:" + x3);
        int t = x1 % 10; // tier, the same for all three
        if (t < 1 || t > 3)
        {
            return new Item(53, 1, 0, 0, 0, new int[3]);
        }
        // 0: 10x, 1: 11x, 2: 12x, 3: 13x emblems; the set lacks one of the four (QuickCraft's recipes)
        int e1 = (x1 - 100) / 10, e2 = (x2 - 100) / 10, e3 = (x3 - 100) / 10;
        // With three distinct families from 0 to 3, their sum is 6 minus the absent one, so
        // missing names the fourth family; 101, 111 and 121 give e values 0, 1, 2 and missing 3.
        int missing = 6 - e1 - e2 - e3;
        // the order picks the gear, in GetAlchemyCrafted's order: abc, acb, bac, bca, cab, cba
        int order;
        // order is the rank pattern of e1, e2 and e3. e1 smallest gives 0 or 1, e1 largest gives 4
        // or 5, and e1 in the middle gives 2 or 3, with e2 < e3 choosing the lower value. For
        // example, e values 2, 0, 1 have e1 largest and e2 < e3, so order is 4.
        if (e1 < e2 && e1 < e3)
        {
            order = (e2 < e3) ? 0 : 1;
        }
        else if (e1 > e2 && e1 > e3)
        {
            order = (e2 < e3) ? 4 : 5;
        }
        else
        {
            order = (e2 < e3) ? 2 : 3;
        }
        // n steps by 2 per tier: 0, 2 and 4 for tiers 1, 2 and 3.
        int n = 2 * (t - 1);
        int id;
        if (missing == 3 || missing == 1) // sword, lance, gun, cannon, gauntlet, staff
        {
            // Each order owns a block of 50 ids starting at 300, and missing family 1 adds one. So
            // 101, 111, 121 give 300, and 122, 102, 112 give 300 + 200 + 2 = 502.
            id = 300 + order * 50 + n + (missing == 1 ? 1 : 0);
        }
        else // shield, helm, helm, armor, armor, droid
        {
            // Missing family 0 or 2 uses this table, where k is 1 when family 0 is absent. Orders
            // 1 to 4 step by 2, so two orders interleave within one hundred. For example, 111,
            // 121, 131 give order 0, k 1 and id 601; tier 3 with order 1 and missing 2 gives 700 +
            // 8 = 708.
            int k = (missing == 0) ? 1 : 0;
            switch (order)
            {
                case 0: id = 600 + n + k; break;
                case 1: id = 700 + 2 * n + 2 * k; break;
                case 2: id = 701 + 2 * n + 2 * k; break;
                case 3: id = 800 + 2 * n + 2 * k; break;
                case 4: id = 801 + 2 * n + 2 * k; break;
                default: id = 1000 + n + k; break;
            }
        }
        // Random.Range with ints excludes its upper bound, so each of the three extra values is
        // from 0 to 4.
        return new Item(id, 1, 0, GetRandomTier(), 0, new int[] { UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5) });
    }

    /// <summary>
    /// Matches the three input ids as an exact ordered triple. Each group uses 1t, 2t and 3t for
    /// one last digit t from 1 to 6, and each of the six orders gives a fixed result id and yield
    /// range. Int Random.Range excludes its maximum, so (1, 4) yields 1 to 3 and (4, 8) yields 4 to
    /// 7.
    /// </summary>
    Item GetAlchemyCrafted()
    {
        Item a = EmptyItem();
        int x1 = craft[0].id, x2 = craft[1].id, x3 = craft[2].id;
        print("a:" + x1 + " b:" + x2 + " c:" + x3);
        if (x1 == 11 && x2 == 21 && x3 == 31)
        {
            a.id = 60;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 11 && x2 == 31 && x3 == 21)
        {
            a.id = 61;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 21 && x2 == 11 && x3 == 31)
        {
            a.id = 62;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 21 && x2 == 31 && x3 == 11)
        {
            a.id = 63;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 31 && x2 == 11 && x3 == 21)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(3, 10);
        }
        else if (x1 == 31 && x2 == 21 && x3 == 11)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(3, 10);
        }
        //~~//~~//
        else if (x1 == 12 && x2 == 22 && x3 == 32)
        {
            // Same id as the first group's first recipe but with a yield of 4 to 7;
            // GetAlchemyIndex tells the two recipes apart only by whether q is above 3.
            a.id = 60;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 12 && x2 == 32 && x3 == 22)
        {
            a.id = 61;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 22 && x2 == 12 && x3 == 32)
        {
            a.id = 62;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 22 && x2 == 32 && x3 == 12)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(10, 25);
        }
        else if (x1 == 32 && x2 == 12 && x3 == 22)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(10, 25);
        }
        else if (x1 == 32 && x2 == 22 && x3 == 12)
        {
            a.id = 64;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        //~~//~~//
        else if (x1 == 13 && x2 == 23 && x3 == 33)
        {
            a.id = 65;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 13 && x2 == 33 && x3 == 23)
        {
            a.id = 66;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 23 && x2 == 13 && x3 == 33)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(25, 60);
        }
        else if (x1 == 23 && x2 == 33 && x3 == 13)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(25, 60);
        }
        else if (x1 == 33 && x2 == 13 && x3 == 23)
        {
            a.id = 67;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 33 && x2 == 23 && x3 == 13)
        {
            a.id = 68;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        //~~//~~//
        else if (x1 == 14 && x2 == 24 && x3 == 34)
        {
            a.id = 65;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 14 && x2 == 34 && x3 == 24)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(60, 100);
        }
        else if (x1 == 24 && x2 == 14 && x3 == 34)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(60, 100);
        }
        else if (x1 == 24 && x2 == 34 && x3 == 14)
        {
            a.id = 66;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 34 && x2 == 14 && x3 == 24)
        {
            a.id = 67;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 34 && x2 == 24 && x3 == 14)
        {
            a.id = 69;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        //~~//~~//
        else if (x1 == 15 && x2 == 25 && x3 == 35)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(100, 151);
        }
        else if (x1 == 15 && x2 == 35 && x3 == 25)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(100, 151);
        }
        else if (x1 == 25 && x2 == 15 && x3 == 35)
        {
            a.id = 70;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 25 && x2 == 35 && x3 == 15)
        {
            a.id = 71;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 35 && x2 == 15 && x3 == 25)
        {
            a.id = 72;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 35 && x2 == 25 && x3 == 15)
        {
            a.id = 73;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        //~~//~~//
        else if (x1 == 16 && x2 == 26 && x3 == 36)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(150, 251);
        }
        else if (x1 == 16 && x2 == 36 && x3 == 26)
        {
            a.id = 70;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 26 && x2 == 16 && x3 == 36)
        {
            a.id = 71;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 26 && x2 == 36 && x3 == 16)
        {
            a.id = 72;
            a.q = UnityEngine.Random.Range(4, 8);
        }
        else if (x1 == 36 && x2 == 16 && x3 == 26)
        {
            a.id = 74;
            a.q = UnityEngine.Random.Range(1, 4);
        }
        else if (x1 == 36 && x2 == 26 && x3 == 16)
        {
            a.id = 53;
            a.q = UnityEngine.Random.Range(150, 251);
        }
        else
        {
            // An unmatched triple keeps whatever quantity EmptyItem gives; only the id is set.
            a.id = 53;
        }
        return a;
    }

    #endregion

    /// <summary>
    /// Returns EmptyItem whatever the slots hold.
    /// </summary>
    Item GetCookingCrafted()
    {
        Item a = EmptyItem();
        int x1 = craft[0].id, x2 = craft[1].id, x3 = craft[2].id;
        return a;
    }

    /// <summary>
    /// Marks the recipe for a crafted result as unlocked the first time it is made and plays
    /// RecipeVictory; later crafts of the same recipe change nothing. Gear ids map to a page p and
    /// index x, and alchemy results use GetAlchemyIndex.
    /// </summary>
    void CheckRecipeStatus(int a, int q)
    {
        int p = 0, x = 0;
        int y;
        int orig = 1000;
        if (craftType == 0) // item
        {
            print("Item Crafting: " + a);

            // orig drops from 1000 to the hundred at or below a, and x becomes a's offset within
            // its block of 50: 708 gives orig 700 and x 8, and 352 gives x 2.
            while (a < orig)
            {
                orig -= 100;
            }
            y = a - orig;
            if (y >= 50)
            {
                y -= 50;
            }
            x = y;
            // Pages are counted by subtracting 200 once for ids of 1000 and up, then 100 per step
            // until below 700, then 50 per step until below 350, with one page per subtraction. So
            // 502 is page 4, 601 page 6, 708 page 7, 800 page 8 and 1000 page 9; a weapon's page
            // equals its order.
            if (a >= 1000)
            {
                a -= 200;
                p++;
            }
            while (a >= 700)
            {
                a -= 100;
                p++;
            }
            while (a >= 350)
            {
                a -= 50;
                p++;
            }
            print("RecipeUnlocked[" + p + "," + x + "]");
            if (recipeUnlocked0[p, x] == 0)
            {
                print("Unlocked Recipe " + x + " on Page " + p);
                recipeUnlocked0[p, x] = 1;
                RefreshRecipeUnlock();
                StartCoroutine(RecipeVictory());
            }
        }
        else if (craftType == 1) // alchemy
        {
            int[] indexes = GetAlchemyIndex(a, q);
            p = indexes[0];
            x = indexes[1];
            if (recipeUnlocked1[p, x] == 0)
            {
                print("Unlocked Recipe " + x + " on Page " + p);
                recipeUnlocked1[p, x] = 1;
                RefreshRecipeUnlock();
                StartCoroutine(RecipeVictory());
            }
        }

    }
    /// <summary>
    /// Reads the same cell that CheckRecipeStatus writes but changes nothing, so the two mappings
    /// must stay identical. craftType values other than 0 and 1 return false.
    /// </summary>
    bool RecipeCraftedAlready(int a, int q)
    {
        int p = 0, x = 0;
        int y;
        int orig = 1000;
        if (craftType == 0)
        {
            print("Item Crafting: " + a);

            while (a < orig)
            {
                orig -= 100;
            }
            y = a - orig;
            if (y >= 50)
            {
                y -= 50;
            }
            x = y;
            if (a >= 1000)
            {
                a -= 200;
                p++;
            }
            while (a >= 700)
            {
                a -= 100;
                p++;
            }
            while (a >= 350)
            {
                a -= 50;
                p++;
            }
            print("RecipeUnlocked[" + p + "," + x + "]");
            if (recipeUnlocked0[p, x] == 0)
            {
                print("not crafted");
                return false;
            }
            else
            {
                print("crafted already");
                return true;
            }
        }// item
        else if (craftType == 1) // alchemy
        {
            int[] indexes = GetAlchemyIndex(a, q);

            p = indexes[0];
            x = indexes[1];
            if (recipeUnlocked1[p, x] == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }// alchemy        
        return false;
    }

    /// <summary>
    /// Maps alchemy results to cells on two pages, indices 0 to 11. Ids 60, 61, 62, 65, 66, 67, 70,
    /// 71 and 72 each have two neighbouring cells, one for a low yield (q of 3 or less) and one for
    /// a high yield, so 60 with q 5 is page 0, cell 1. Ids 63, 64, 68, 69, 73 and 74 each have one
    /// cell. Ids with no case, such as 53, fall through to page 0, cell 0.
    /// </summary>
    int[] GetAlchemyIndex(int a, int q)
    {
        int p = 0, x = 0;
        int[] i = new int[2];
        switch (a)
        {
            case 60:
                if (q <= 3)
                {
                    p = 0; x = 0;
                }
                else
                {
                    p = 0; x = 1;
                }
                break;
            case 61:
                if (q <= 3)
                {
                    p = 0; x = 6;
                }
                else
                {
                    p = 0; x = 7;
                }
                break;
            case 62:
                if (q <= 3)
                {
                    p = 1; x = 0;
                }
                else
                {
                    p = 1; x = 1;
                }
                break;
            case 63:
                {
                    p = 1; x = 6;
                }
                break;
            case 64:
                {
                    p = 1; x = 7;
                }
                break;
            //-----//-----//-----//-----//-----//
            case 65:
                if (q <= 3)
                {
                    p = 0; x = 2;
                }
                else
                {
                    p = 0; x = 3;
                }
                break;
            case 66:
                if (q <= 3)
                {
                    p = 0; x = 8;
                }
                else
                {
                    p = 0; x = 9;
                }
                break;
            case 67:
                if (q <= 3)
                {
                    p = 1; x = 2;
                }
                else
                {
                    p = 1; x = 3;
                }
                break;
            case 68:
                {
                    p = 1; x = 8;
                }
                break;
            case 69:
                {
                    p = 1; x = 9;
                }
                break;
            //-----//-----//-----//-----//-----//
            case 70:
                if (q <= 3)
                {
                    p = 0; x = 4;
                }
                else
                {
                    p = 0; x = 5;
                }
                break;
            case 71:
                if (q <= 3)
                {
                    p = 0; x = 10;
                }
                else
                {
                    p = 0; x = 11;
                }
                break;
            case 72:
                if (q <= 3)
                {
                    p = 1; x = 4;
                }
                else
                {
                    p = 1; x = 5;
                }
                break;
            case 73:
                {
                    p = 1; x = 10;
                }
                break;
            case 74:
                {
                    p = 1; x = 11;
                }
                break;
        }
        i[0] = p;
        i[1] = x;
        return i;
    }

    /// <summary>
    /// Plays the unlock sound, shows and animates the banner, then hides it two seconds later.
    /// </summary>
    IEnumerator RecipeVictory()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/recipeUnlock"), Menuu.soundLevel / 10.0f);
        recipeVictory.SetActive(true);
        recipeVictory.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(2.0f);
        recipeVictory.SetActive(false);
    }

    /// <summary>
    /// Chest a needs three hits to open. Hits 1 and 2 play a sound and release the lock; the third
    /// resets the counter and takes the loot at depth[a], then clears that entry and advances
    /// depth[a], so the next opening yields the following entry. selectingChest blocks further hits
    /// until the result is shown.
    /// </summary>
    void SelectChest(int a)
    {
        if (selectingChest == false)
        {
            selectingChest = true;
            chestHit[a] += 1;
            if (chestHit[a] > 2)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chesthit2"), Menuu.soundLevel / 10.0f);
                chestHit[a] = 0;
                // The 9999 branch grants a score reward from 100 to 999 (the upper bound is
                // excluded) and releases the lock at once; the other branch leaves releasing the
                // lock to UnlockedMenu.
                if (CHESTLOOT[a, depth[a]] != 9999)
                {
                    // StartCoroutine runs UnlockedMenu up to its first yield before returning, so
                    // the loot id is used before the entry is zeroed below.
                    StartCoroutine(UnlockedMenu(CHESTLOOT[a, depth[a]]));
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/create"), Menuu.soundLevel / 10.0f);
                    GameObject g = (GameObject)Instantiate(Resources.Load("txtScore"), new Vector3(8.2f, 2.3f, -3.8f), Quaternion.identity);
                    int i = UnityEngine.Random.Range(100, 1000);
                    g.SendMessage("Init", i);
                    score += i;
                    txtScore[0].text = "Score: " + (score);
                    txtScore[1].text = txtScore[0].text;
                    selectingChest = false;
                }


                CHESTLOOT[a, depth[a]] = 0;
                depth[a]++;
                RefreshChests();
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chesthit"), Menuu.soundLevel / 10.0f);
                selectingChest = false;
            }
        }
    }
    /// <summary>
    /// Picks the unlock by id range. An id under 100 unlocks that race; 100 to 199 and 200 to 299
    /// add a variant to race id minus 100 or minus 200. The new count is saved under "uR" plus the
    /// race number. It then plays the reveal: the menu opens with the icon hidden, a sound plays,
    /// after 0.4 s an explosion appears at the camera, the texts are copied to the second label,
    /// the icon shows and the chest lock is released. An id of 300 or more unlocks nothing and
    /// keeps the previous texts.
    /// </summary>
    IEnumerator UnlockedMenu(int id)
    {
        if (id < 100)//unlock race
        {
            Menuu.unlockedRace[id] = 1;
            PlayerPrefs.SetInt("uR" + id, 1);
            txtUnlockedType[0].text = "NEW RACE UNLOCKED";
            txtUnlockedName[0].text = ("" + GetRaceName(id));
            unlockedObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + id + "v0");
        }
        else if (id < 200)//unlock race variant
        {
            id -= 100;
            Menuu.unlockedRace[id]++;
            PlayerPrefs.SetInt("uR" + id, Menuu.unlockedRace[id]);
            txtUnlockedType[0].text = "NEW VARIANT UNLOCKED";
            txtUnlockedName[0].text = ("" + GetRaceName(id) + " #2");
            // unlockedRace holds how many variants are open, so the new variant's index is that
            // count minus one; a count going from 1 to 2 loads material v1.
            unlockedObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + id + "v" + (Menuu.unlockedRace[id] - 1));
        }
        else if (id < 300)//unlock race variant2
        {
            id -= 200;
            Menuu.unlockedRace[id]++;
            PlayerPrefs.SetInt("uR" + id, Menuu.unlockedRace[id]);
            txtUnlockedType[0].text = "NEW VARIANT UNLOCKED";
            txtUnlockedName[0].text = ("" + GetRaceName(id) + " #3");
            unlockedObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + id + "v" + (Menuu.unlockedRace[id] - 1));
        }

        lockbox.GetComponent<Animation>()["i"].speed = 2.5f;
        unlockedIcon.SetActive(false);
        unlockedParticles.SetActive(false);
        menuUnlocked.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/unlocked"), Menuu.soundLevel / 10.0f);
        yield return new WaitForSeconds(0.4f);
        Instantiate(explode, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        txtUnlockedType[1].text = txtUnlockedType[0].text;
        txtUnlockedName[1].text = txtUnlockedName[0].text;
        unlockedIcon.SetActive(true);
        unlockedParticles.SetActive(true);
        selectingChest = false;
    }
}
