/*
 * Holds the shared state of the main game controller and the startup code that fills it. Static
 * fields (health, mana, energy, stat arrays, planet and portal arrays) can be reached from other
 * scripts, while instance fields hold the scene's menus, text meshes and item arrays. Awake first
 * checks the menu flag and resets statics on the server. It then loads audio levels and
 * per-character values from PlayerPrefs, fills the item containers and planets, works out stats,
 * and starts two endless regeneration coroutines. Planet relics and portal uses live in 26-entry
 * arrays mirrored to PlayerPrefs; Relic changes them and Planets redraws the planet menu from
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class GameScript : MonoBehaviour
{
	public GameObject savingGameMenu;
	public static bool debugMode=false;
	public static int[] questline = new int[20];
	public static int[] planetRelics= new int[26];
	public static int[]shipDroid=new int[6];
	/// <summary>
	/// Each stat array has six entries, one per stat index; GEARSTAT is added to by InitializeStats
	/// from the gear slots and is not cleared there first.
	/// </summary>
	public static int[] BASESTAT = new int[6];
	public static int[] GEARSTAT = new int[6];
	public static int[] playerBaseStat = new int[6];
	public static GameObject[] bonusPortals = new GameObject[3];
	public static GameObject[] bonusPortalsUA = new GameObject[3];
	public static GameObject[] endPortal = new GameObject[4];
	public static GameObject[] endPortalUA = new GameObject[4];
	public static int[] equippedIDs = new int[8];
	public static int[] playerStats = new int[6];
	/// <summary>
	/// Awake sets all ten entries to zero on every load.
	/// </summary>
	public static int[] teleporter = new int[10];

	/// <summary>
	/// Current and maximum pools are static, so other scripts and the regeneration coroutines read
	/// and write the same values.
	/// </summary>
	public static int hp=0;
	public static int maxhp=0;
	
	public static int mana=0;
	public static int maxmana=0;
	
	public static int energy=0;
	public static int maxenergy=0;
	
	public static int curBlockID;
	int curBlockSlot;

	
	public GameObject[] inventoryBarObj = new GameObject[6];
	public GameObject WallManager;
	public GameObject buildBar;
	
	int[] CHIPSTAT = new int[6];
	private ChunkWorld chunkWorld;
	private ChunkWorld chunkWorldWall;
	public GameObject chunkWorldObj;
	public GameObject TileManager;
	public GameObject hoverSprite;
	public GameObject hoverBuild;
	public static bool buildMode;
	public GameObject buildGrid;
	private Item geartobecrafted;
	Item alchemytobecrafted;
	public GameObject previewObj;
	int score;
	public GameObject unlockedObj;
	public TextMesh[] txtScore= new TextMesh[2];

	private int[] chestHit = new int[6];
	public GameObject[] lootChestObj = new GameObject[6];
	private int[] depth = new int[6];
	private bool selectingChest;
	public Material hoverStat2Material;
	private int curChest;
	/// <summary>
	/// Six chests with ten loot values each, matching the six chest objects and hit counters above.
	/// </summary>
	private int[,] CHESTLOOT= new int[6,10];
	public GameObject lockbox;
	private int scarabCounter;
	public GameObject explode;

	/// /End Chest Stuff
	
	public TextMesh[] txtUnlockedType= new TextMesh[2];
	public TextMesh[] txtUnlockedName= new TextMesh[2]; 
	public TextMesh[] txtDeathLevel = new TextMesh[2];
	public TextMesh[] txtAge= new TextMesh[2];
	public GameObject unlockedParticles;
	public GameObject unlockedIcon;
	public GameObject menuUnlocked;
	float age=0;
	//MENU TOP/////////////////////////////////////////////////////////////
	private int curhoveringstat=99;
	public GameObject[] statUp= new GameObject[6];
	public GameObject menuTop;
	//MENU TALKING//////////////////////////////////////////////////////////
	public TextMesh[] txtTalkingName= new TextMesh[2];
	public GameObject menuLeft;
	//MENU CHIPS///////////////////////////////////////////////////////
	public TextMesh[] txtChipTitle= new TextMesh[2]; 
	public TextMesh[] txtChipName = new TextMesh[2]; 
	public TextMesh[] txtChipDesc = new TextMesh[2]; 
	public TextMesh[] txtChipCost = new TextMesh[2];
	public GameObject[] combatChipObj= new GameObject[38];
	
	private int[] combatChips= new int[38]; // how many skill chips learned
	public GameObject menuRight;

	public TextMesh[] txtEXP = new TextMesh[2];
	private int[,] recipeUnlocked0= new int[10,12];
	private int[,] recipeUnlocked1= new int[2,12];
	public static bool retrying;
	public GameObject[] recipeLock= new GameObject[12];
	public TextMesh[] txtRecipeName= new TextMesh[2];
	public TextMesh[] txtRecipeUnlocked= new TextMesh[2];
	bool shiftclicking;
	bool shifting;
	bool quickCrafting;
	int curNpc;
	int curTopic;
	int curLine;
	bool exitTalking;
	bool writing;
	public GameObject menuTalking;
	public GameObject talkingPortrait;
	public static bool talking;
	bool holdingCombatChip;
	/// <summary>
	/// Per-planet portal count: -1 means unlimited, 0 means locked, and a positive value is the
	/// remaining number of uses, as Planets reads it.
	/// </summary>
	private int[] portalUses= new int[26];
	public TextMesh[] txtRelics= new TextMesh[2];
	public TextMesh[] txtPortalUses= new TextMesh[2];
	public TextMesh[] txtPlanetName= new TextMesh[2];
	public TextMesh[] txtHostile= new TextMesh[2];
	public GameObject[] planetGuard= new GameObject[26];
	public GameObject BARMANA;
	public GameObject menuCombat;
	public TextMesh[] txtEpic= new TextMesh[2];
	public GameObject recipeVictory;
	public GameObject recipePage;
	public GameObject bRecipe;
	int curRecipePage;
	public GameObject menuRecipe;
	private bool planetTeleing;
	public GameObject planetSelector;
	public GameObject menuPlanets;
	public Material planetMat;
	public Material planetGuardMat;
	public GameObject planetObj;
	public GameObject[] shipDroidObj = new GameObject[6];

	public GameObject[] gatherStorageIcon= new GameObject[9];
	public GameObject[] gatherStorageIconBack= new GameObject[9];
	public TextMesh[] txtQgatherStorage= new TextMesh[9];
	public GameObject[] shipDroidIcon= new GameObject[6];
	/// <summary>
	/// Nine gather slots, drawn by the nine icon, backing and quantity entries above.
	/// </summary>
	private Item[] gatherStorage= new Item[9];
	public GameObject menuGather;
	bool usingItem;
	public GameObject menuCraftObj;
	int craftType;
	public TextMesh[] txtCraftName= new TextMesh[2];
	public TextMesh[] txtCraftTip= new TextMesh[2];
	
	//MENU DEATH
	public TextMesh[] txtDeathName = new TextMesh[2];
	public GameObject bbEmblem;
	public TextMesh[] txtQuit= new TextMesh[2];
	int selectedOption;
	int readyPlayers;
	public GameObject bClone;
	public GameObject bMainMenu;
	public GameObject txtWaiting;
	
	public GameObject[] menudeathsub= new GameObject[3];
	public GameObject[] deathStat= new GameObject[11];
	public TextMesh[] txtDeathStat= new TextMesh[22];
	bool menuDeathing;
	int deathCounter;
	public static bool dead;
	public GameObject menuDeath;
	private int[] tempCharacterStat = new int[11];
	public TextMesh[] txtHoverStat= new TextMesh[2];
	public Material hoverStatMaterial;
	public TextMesh txtHoverStatInfo;
	/// / END MENU DEATH
	public TextMesh[] txtQCraft= new TextMesh[4];
	public GameObject[] craftIconBack= new GameObject[4];
	public GameObject[] craftIcon= new GameObject[4];
	/// <summary>
	/// Four craft slots, matching the four craft icons and quantity texts.
	/// </summary>
	private Item[] craft= new Item[4];
	public ParticleSystem sparks2;

	public ParticleSystem sparks;
	public GameObject[] particles = new GameObject[3];
	public TextMesh[] txtClass = new TextMesh[2];
	public TextMesh[] txtPlayerStat = new TextMesh[12];
	public TextMesh[] txtHP = new TextMesh[2];
	public TextMesh[] txtEnergy= new TextMesh[2];
	public TextMesh[] txtMana= new TextMesh[2];
	public TextMesh[] txtMusic= new TextMesh[2];
	public TextMesh[] txtSound= new TextMesh[2];
	public TextMesh[] txtfullscreen= new TextMesh[2];
	public GameObject buttonCraft;
	bool canCraft;

	public GameObject[] storageButton=new GameObject[6];
	public GameObject[] storageIcon= new GameObject[36];
	public GameObject[] storageIconBack= new GameObject[36];
	public TextMesh[] txtQStorage= new TextMesh[36];
	/// <summary>
	/// Storage has 180 slots but only 36 icons and texts, five times fewer than the slots.
	/// </summary>
	private Item[] storage=new Item[180];
	public TextMesh[] txtObjectives= new TextMesh[2];
	public TextMesh[] txtName= new TextMesh[2];
	
	public GameObject[] droid= new GameObject[6];
	public GameObject[] aspectObj= new GameObject[3];
	public GameObject[] aspectShadeObj= new GameObject[3];
	public TextMesh[] itemAspect= new TextMesh[3];
	public TextMesh[] itemStat= new TextMesh[6];
	public GameObject[] blackBar= new GameObject[2];



	public GameObject menuCraft;
	
	
	public GameObject musicbox;
	public GameObject loopBox;
	public GameObject cursorEmblemForge;
	public GameObject menuEmblemForge;
	
	
	public GameObject[] invIcon= new GameObject[42];
	public GameObject[] invIconBack= new GameObject[42];
	public TextMesh[] txtQ= new TextMesh[42];		
	public bool[] activated = new bool[6];
	
	/// <summary>
	/// Slots 0 to 5 are counted by GetActiveDroidCount, and slots 36 to 41 are read as worn gear by
	/// InitializeStats; StartingGear fills slots 0 and 36.
	/// </summary>
	private Item[] inventory= new Item[42];
	
	private GameObject[] portal = new GameObject[3];
	private GameObject[] portalUA = new GameObject[3];
	
	public GameObject storageSelect;
	
	
	public GameObject menuStorage;
	private int curStoragePage;
	
	private bool skilling;
	
	
	private bool emblemAgain=false;
	public GameObject menuObjectivesComplete;
	public static int objectivesComplete=0;
	public GameObject barImmobile;
	public GameObject halfBarImmobile;
	bool activateWaiting=false;
	float immobile;
	public static int curBonusPortal=0;
	
	public static int portalLevel = 0;
	public TextMesh txtHost;
	bool crafting;
	public GameObject barExp;
	/// <summary>
	/// playerExp is the raw total; levelCap and pastCap are upper and lower bounds of the current
	/// level, both written by GetPlayerLevel.
	/// </summary>
	int playerExp;
	int levelCap;
	int pastCap;
	public static int playerLevel;
	public static int nextBiome;
	public static bool isTown;
	public static int districtLevel;
	public GameObject droidManager;

	//HOLDING ITEM STUFF
	public GameObject holdingItemBack;
	public TextMesh itemName;
	public TextMesh itemLevel;
	public TextMesh itemDesc;
	public GameObject txtStats;
	public GameObject hoverItem;
	public Material hoverItemMat1;
	public Material hoverItemMat2;
	public GameObject txtCombat;
	public GameObject skillBar;
	public GameObject actionCursor;
	public GameObject barHP;
	public GameObject barEnergy;
	public GameObject barMana;
	public GameObject barHPback;
	public GameObject barEnergyback;
	public GameObject barManaback;
	
	public static bool inventoryFull=false;
	public GameObject fadeObj;
	public static bool inInstance=false;
	public GameObject inventoryBar;
	public GameObject inventoryMain;
	public GameObject levelObj;
	public GameObject itemWiper;
	int fullscreen;
	Item holdingItem;
	public static bool inventoryOpen;
	public GameObject holdingItemObj;
	public GameObject holdingItemIcon;
	public TextMesh holdingItemTxt;
	public static bool pausing;
	public GameObject menuPause;
	bool hovering;
	
	Ray ray;
	RaycastHit hit;
	public bool combatMode;
	public bool combatSwitching;
	bool droppingItem;
	int slotID;
	int droidCount;
	public GameObject barCraft;
	int capped;
	int storageLevel;
	bool emblemForging;
	int craftValue;
	
	bool savingGame;
	void Awake ()
	{
		
		buildMode = false;
		// Both ChunkWorld references are taken before the menu check, so they exist even on the
		// early-return path.
		chunkWorld = chunkWorldObj.GetComponent <ChunkWorld> ();
		chunkWorldWall = WallManager.GetComponent <ChunkWorld> ();

		// If the main menu has not run, the scene at build index 0 is loaded and the rest of setup
		// is skipped.
		if (!Menuu.menuFirst) {
			Application.LoadLevel (0);
			return;
		}
		
		PlayerScript.beamed = false;
		
		retrying = false;
		
		
		// Only the server clears the shared statics; a client keeps whatever values it already
		// has.
		if (Network.isServer) {
			ResetStatics ();
		}
		
		
		Time.timeScale = 1;
		// Reserves a larger pool of legacy network view IDs before any networked objects are made.
		Network.minimumAllocatableViewIDs = 500;
		savingGame = false;
		dead = false;
		// Missing keys give 0, so audio starts muted until levels are saved; soundLevel is later
		// divided by 10 to get a 0 to 1 volume.
		Menuu.musicLevel = PlayerPrefs.GetInt ("musicLevel");
		Menuu.soundLevel = PlayerPrefs.GetInt ("soundLevel");

		RefreshAudio ();
		
		
		objectivesComplete = 0;
		
		// A static playerLevel of 0 is raised to 1; InitializeStats recomputes it from experience
		// anyway.
		if(playerLevel==0)
			playerLevel=1;
		
		districtLevel = 0;
		isTown = false;
		
		// The cursor starts holding an item with id 0, the empty item.
		holdingItem = EmptyItem ();
		
		inventoryBar.SetActive (false);
		
		// The containers are filled before InitializeStats, because it reads inventory slots 36 to
		// 41.
		InitializeVariables ();
		InitializeStorage ();

		InitializeGatherStorage ();
		InitializeInventory ();
		InitializeCraft ();

		InitializePlanets ();

		for (int i = 0; i < 10; i++) {
			teleporter[i]=0;
		}
		
		InitializeStats ();
		

		
		UpdateMana ();
		// Each regeneration coroutine loops forever and stops only when this component is disabled
		// or destroyed.
		StartCoroutine (ReplenishMana ());

		UpdateEnergy ();
		StartCoroutine (ReplenishEnergy ());
		
		droidCount = GetActiveDroidCount ();
		// Energy is set to full again after the droid count, whatever ReplenishEnergy has already
		// added.
		energy = maxenergy;
		UpdateEnergy ();
		// The portal level is stored per character, keyed by the character prefix.
		portalLevel = PlayerPrefs.GetInt ("portalLevel"+Menuu.curChar);
		
		txtName [0].text = Menuu.curName + "";
		txtName [1].text = txtName [0].text;
		
	}
	
	/// <summary>
	/// Builds a zero item with its own fresh three-entry array, so no two empty items share an
	/// aspect array.
	/// </summary>
	Item EmptyItem ()
	{
		return new Item (0, 0, 0, 0, 0, new int[3]);
	}
	
	/// <summary>
	/// Clears the "pExp" key, reads this character's saved experience, then recomputes stats from
	/// it.
	/// </summary>
	void InitializePlayerStats ()
	{
		PlayerPrefs.SetInt ("pExp", 0);
	
		playerExp = PlayerPrefs.GetInt (Menuu.curChar + "exp");
		RefreshStats ();
	}
	/// <summary>
	/// Sets the experience bar width to the progress through the current level, times 1.72, using
	/// floats so the ratio is not cut to zero. Example: pastCap 10, levelCap 22, exp 16 gives 1 -
	/// 6/12 = 0.5, so width 0.86. It then updates both text copies and ends after one frame.
	/// </summary>
	IEnumerator RefreshExpBar(){
		float pExp=playerExp;
		float lCap=levelCap;
		barExp.transform.localScale = new Vector3 ((1 - ((lCap - pExp) / (lCap - pastCap))) * 1.72f, 0.00742f, 1f);
		
		txtEXP [0].text = "EXP: " + playerExp + "/" + levelCap;
		txtEXP [1].text = txtEXP [0].text;
		yield return null;
	}
	
	/// <summary>
	/// Works out the level from playerExp by raising levelCap until it passes the experience, and
	/// leaves levelCap and pastCap on the fields for the bar. Each step sets pastCap to the old cap
	/// and the new cap to (int)(cap * mod) + old cap, so caps about double. Trace: 10, then 22, 48,
	/// 105 with mod 1.2; from level 5 mod is 1.05 (105 becomes 110 + 105 = 215), and from level 12
	/// it is 1.02. Experience 30 ends at level 3 with pastCap 22 and cap 48.
	/// </summary>
	int GetPlayerLevel ()
	{
		int returnLevel = 1;
		levelCap = 10;
		int tempExp = playerExp;
		float mod = 1.2f;
		
		pastCap = 0;
		while (tempExp >= levelCap) {
			returnLevel ++;
			
			if (returnLevel >= 12) {
				mod = 1.02f;
				pastCap = levelCap;
			} else if (returnLevel >= 5) {
				mod = 1.05f;
				pastCap = levelCap;
			} else {
				pastCap = levelCap;
			}
			
			levelCap = (int)(levelCap * mod) + pastCap;
		}
		// The bar is redrawn only while the inventory is open; otherwise the caps are just stored.
		if (inventoryOpen) {
			StartCoroutine (RefreshExpBar ());
		}
		return returnLevel;
	}
	
	/// <summary>
	/// Clears the boss counters, planet choice, relic flag and instance flag; readyPlayers and
	/// scarabCounter are instance fields but are reset here too.
	/// </summary>
	public void ResetStatics ()
	{

		districtLevel = 0;
		talking = false;
		wormBossCounter=0;
		hivemindCounter=0;
		bullyCounter=0;
		scarabCounter=0;
		curPlanet=0;
		spawnedRelic=false;
		inInstance=false;

		readyPlayers=0;
	}
	/// <summary>
	/// Index into the 26-entry planet arrays; Planets falls back to 0 when the chosen planet has no
	/// uses.
	/// </summary>
	public static int curPlanet =0;
	public static int curPlanetTrue =0;
	public static bool spawnedRelic=false;
	public static int wormBossCounter=0;
	public static int hivemindCounter=0;
	public static int bullyCounter=0;
	
	/// <summary>
	/// Loads relic and portal-use counts for all 26 planets; keys never saved read as 0.
	/// </summary>
	void InitializePlanets ()
	{
		for (int i = 0; i < 26; i++) {
			planetRelics [i] = PlayerPrefs.GetInt ("planetRelics" + i);
			portalUses [i] = PlayerPrefs.GetInt ("portalUses" + i);
			if(i==0){
			}
		}
		// Debug mode opens planets 1 to 7 with three uses and makes planet 0 unlimited, in memory
		// only, without saving.
		if (debugMode) {
			portalUses [0] = -1;
			portalUses [1] = 3;
			portalUses [2] = 3;
			portalUses [3] = 3;
			portalUses [4] = 3;
			portalUses [5] = 3;
			portalUses [6] = 3;
			portalUses [7] = 3;
		}
		// A saved 0 for planet 0 marks a first run: planet 0 is made unlimited, planet 1 gets
		// three uses, and both are saved so this runs once.
		if (portalUses [0] == 0) {
			portalUses [0] = -1;
			portalUses [1] = 3;
			PlayerPrefs.SetInt ("portalUses0", -1);
			PlayerPrefs.SetInt ("portalUses1", 3);
		}
	}
	
	void RefreshPlanetMenu ()
	{
		Planets ();
	}
	
	/// <summary>
	/// Refreshes the experience bar, fills the planet details for curPlanet, opens the planet and
	/// inventory menus, then colours all 26 guard objects by their portal-use state.
	/// </summary>
	public void Planets ()
	{
		StartCoroutine (RefreshExpBar ());
		// A locked current planet falls back to planet 0, which InitializePlanets normally leaves
		// unlimited, so the detail branch usually runs.
		if (portalUses [curPlanet] == 0)
			curPlanet = 0;
		if (portalUses [curPlanet] != 0) {
			
			planetObj.GetComponent <Renderer> ().material = (Material)Resources.Load ("mat/planet" + curPlanet);
			
			txtPlanetName [0].text = "" + GetPlanetName (curPlanet);
			txtPlanetName [1].text = txtPlanetName [0].text;
			txtHostile [0].text = "Hostile Lv." + GetPlanetHostile (curPlanet);
			txtHostile [1].text = txtHostile [0].text;
			txtRelics [0].text = "Relics Captured: " + planetRelics [curPlanet]+"/99";
			txtRelics [1].text = txtRelics [0].text;
			
			// The selector takes the x and y of the chosen planet's guard but keeps its own depth.
			planetSelector.transform.position = new Vector3 (planetGuard [curPlanet].transform.position.x, planetGuard [curPlanet].transform.position.y, planetSelector.transform.position.z);	
		} else {
			planetObj.GetComponent <Renderer> ().material = (Material)Resources.Load ("mat/trans");
			
			txtPlanetName [0].text = "";
			txtPlanetName [1].text = txtPlanetName [0].text;
			txtHostile [0].text = "";
			txtHostile [1].text = txtHostile [0].text;
			txtRelics [0].text = "";
			txtRelics [1].text = txtRelics [0].text;
			
			// With no usable planet the selector is moved far off screen rather than hidden.
			planetSelector.transform.position = new Vector3 (999, 999, -999);
		}
		
		menuPlanets.SetActive (true);
		GetComponent <AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("Au/invOpen"), Menuu.soundLevel / 10f);
		inventoryMain.SetActive (true);
		inventoryOpen = true;
		for (int i = 0; i < 26; i++) {
			// Positive counts and -1 are both shown as open; 0 and any other negative value are
			// shown as locked.
			if (portalUses [i]>0) {
				planetGuard [i].SendMessage ("PlanetYes");
				planetGuard [i].GetComponent <Renderer> ().material = planetMat;
			} else if (portalUses [i]==-1) {
				planetGuard [i].SendMessage ("PlanetYes");
				planetGuard [i].GetComponent <Renderer> ().material = planetMat;
			} else {
				planetGuard [i].SendMessage ("PlanetNo");
				planetGuard [i].GetComponent <Renderer> ().material = planetGuardMat;
			}
		}
		
		if (portalUses [curPlanet] > 0) {
			txtPortalUses [0].text = "Portal Uses: " + portalUses [curPlanet];
			txtPortalUses [1].text = txtPortalUses [0].text;
		} else if (portalUses [curPlanet]==-1)  {
			txtPortalUses [0].text = "Portal Uses: Infinite";
			txtPortalUses [1].text = txtPortalUses [0].text;
		} else {	
			txtPortalUses [0].text = "";
			txtPortalUses [1].text = txtPortalUses [0].text;
		}
		
		
	}

	/// <summary>
	/// Gives the hostile level for planets 0 to 7; any other index returns 0.
	/// </summary>
	int GetPlanetHostile(int a){
		int hostile = 0;
		switch(a){
		case 0://desert
			hostile=5;
			break;
		case 1://jungle
			hostile=10;
			break;
		case 2://cave
			hostile=10;
			break;
		case 3://plain
			hostile=0;
			break;
		case 4://desert 2
			hostile=22;
			break;
		case 5://slime
			hostile=35;
			break;
		case 6://ice
			hostile=35;
			break;
		case 7://fire
			hostile=64;
			break;
		}
		return hostile;

	}
	public TextMesh txtCost;
	public GameObject hoverDroid;
	public Material hoverDroidMaterial;
	/// <summary>
	/// Gives the display name for planets 0 to 7; any other index returns an empty string.
	/// </summary>
	string GetPlanetName (int a)
	{

		string NAME = "";
		switch(a){
		case 0://desert
			NAME="Desolate Canyon";
			break;
		case 1://jungle
			NAME="Deep Jungle";
			break;
		case 2://cave
			NAME="Hollow Caverns";
			break;
		case 3://plain
			NAME="Shroomtown";
			break;
		case 4://desert 2
			NAME="Deserted Ruin";
			break;
		case 5://slime
			NAME="Plaguelands";
			break;
		case 6://ice
			NAME="The Byfrost";
			break;
		case 7://fire
			NAME="Molten Crag";
			break;
		}
		return NAME;
	}
	
	
	
	/// <summary>
	/// Records a relic for the biome from SpawnerScript, not for curPlanet. It adds three portal
	/// uses unless the planet is unlimited (e.g. 2 becomes 5), then saves both counts.
	/// </summary>
	public void Relic ()
	{ 
		int a = SpawnerScript.curBiome;
			planetRelics [a]++;
			if (portalUses [a] != -1)
			portalUses [a] += 3;
			PlayerPrefs.SetInt ("planetRelics" + a, planetRelics [a]);
			PlayerPrefs.SetInt ("portalUses" + a, portalUses [a]);
	}
	
	void StartingGear ()
	{
		
		// Each race gets its own gear id in slot 36 and the same item 1000 in slot 0, all at level
		// value 1. Each of the three aspects is a random integer from 0 to 4, because the integer
		// Random.Range leaves out its upper bound. Id 1000 falls in the range GetActiveDroidCount
		// counts, so a new character starts with one active droid.
		switch (Menuu.curRace) {
		case 0:
			inventory [36] = new Item (300, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});

			break;
		case 1:
			inventory [36] = new Item (500, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 2:
			inventory [36] = new Item (350, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 3:
			inventory [36] = new Item (550, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 4:
			inventory [36] = new Item (400, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 5:
			inventory [36] = new Item (400, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 6:
			inventory [36] = new Item (300, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 7:
			inventory [36] = new Item (350, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 8:
			inventory [36] = new Item (300, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 9:
			inventory [36] = new Item (450, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 10:
			inventory [36] = new Item (500, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		case 11:
			inventory [36] = new Item (550, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		default:
			inventory [36] = new Item (300, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			inventory [0] = new Item (1000, 1, 0, 0, 0, new int[3] {UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5),UnityEngine.Random.Range (0, 5)});
			break;
		}
	}

	
	/// <summary>
	/// Recomputes level, gear stats, health, mana and energy for the current character from saved
	/// experience and the worn gear.
	/// </summary>
	void InitializeStats ()
	{
		print ("Initializing Stats");
		
		PlayerPrefs.SetInt ("pExp", 0);
		
		playerExp= PlayerPrefs.GetInt(Menuu.curChar + "exp");
		playerLevel = GetPlayerLevel ();
		
		if(playerLevel==0)
			playerLevel=1;
		
		
		// For each worn item and each stat whose base is above 0, the bonus added is (level - 1) +
		// tier * 3 + base. Example: level 3, tier 1, base 2 adds 2 + 3 + 2 = 7.
		for (int i = 0; i < 6; i++) {
			if (inventory [36 + i].id > 0) {
				int[] tempBase = GetGearBaseStats (inventory [36 + i].id);
				int lev = GetItemLevel (inventory [36 + i].exp);
				for (int j = 0; j < 6; j++) {
					if (tempBase [j] > 0) {
						GEARSTAT [j] += ((lev - 1) + (inventory [36 + i].tier) * 3+tempBase[j]);
					}
				}
				
			}
		}
		RefreshStats ();
		int vitality = GetFinalStat (0);
		// Maximum health is 2 plus the player level plus the final stat at index 0; level 4 with 5
		// in that stat gives 11.
		maxhp = 2+playerLevel + vitality;
		
		UpdateMana ();
		print ("ingame new char "+ Menuu.newchar);
		// New characters start with full health and mana; existing ones take the values saved
		// under their character prefix.
		if (Menuu.newchar) {
			print("new char");
			hp = maxhp;
			mana =maxmana;
		} else {
			print("not new char");
			hp = PlayerPrefs.GetInt(Menuu.curChar + "hp");
			mana = PlayerPrefs.GetInt(Menuu.curChar + "mana");
		}
		print("hp "+hp+"       mana "+mana);
		energy = maxenergy;
		
		
		UpdateHP ();
		UpdateMana ();
		UpdateEnergy ();
	}
	
	
	public void RandomizePortals ()
	{
	}
	
	/// <summary>
	/// Counts items with ids from 1000 to 1999 in inventory slots 0 to 5, so at most six.
	/// </summary>
	int GetActiveDroidCount ()
	{
		int count = 0;
		int i;
		for (i=0; i<6; i++) {
			if(inventory [i].id >= 1000 && inventory [i].id < 2000){
				count ++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// A Unity callback after a scene load; the inventory bar is shown only when MenuScript.player
	/// is set.
	/// </summary>
	void OnLevelWasLoaded ()
	{
		if (MenuScript.player) {
			inventoryBar.SetActive (true);
		}
	}
	
	/// <summary>
	/// Adds one mana every 20 seconds while below the maximum, so mana never rises past it here.
	/// </summary>
	IEnumerator ReplenishMana ()
	{
		while (true) {

			if (mana < maxmana) {
				mana ++;
				UpdateMana ();
			}
			
			yield return new WaitForSeconds (20f);
		}
	}
	
	/// <summary>
	/// Adds one energy every 0.7 seconds while below the maximum; filling 10 energy from empty
	/// takes about 7 seconds.
	/// </summary>
	IEnumerator ReplenishEnergy ()
	{
		while (true) {

			if (energy < maxenergy) {
				energy ++;
				UpdateEnergy ();
			}
			
			yield return new WaitForSeconds (.7f);
		}
	}
	
	void InitializeVariables ()
	{
		pausing = false;
	}

	void AntiCheat ()
	{
	}

}
