/*
 * Builds and tears down the networked play areas. The server rolls a layout and sends it to every
 * peer as a buffered RPC: GenerateSeed for a district, GenerateTown for a town. Each peer then
 * runs World or Town and instantiates the same chunks from Resources. The int[] seed is the only
 * data passed from generator to builder, with the biome in slot 0. DestroyWorld removes portals,
 * buffered RPCs and the chunk arrays. After that the server raises districtLevel and alternates
 * towns with districts, or sends everyone back to the ship through BackToShip.
 */
using UnityEngine;
using System.Collections;

public class SpawnerScript : MonoBehaviour {
	/// <summary>
	/// The district grid is gridWidth by gridHeight. GenerateSeed flattens it and World rebuilds it
	/// with these same sizes, so both must agree: 2*9 cells plus the biome slot make 19 ints.
	/// </summary>
	int gridWidth = 2;
	int gridHeight = 9;
	int townWidth = 2;
	int townHeight = 3;

	public GameObject musicbox;
	/// <summary>
	/// Replaced by each call to GenerateTown or GenerateSeed, so its starting size of 100 is never
	/// relied on.
	/// </summary>
	int[] seed = new int[100];
	GameObject[] localStuff = new GameObject[50];

	GameObject[] networkStuff = new GameObject[50];
	/// <summary>
	/// Exactly indexes 0 to 3 are used. World and Town give them biome materials, and
	/// BackToShipFinal sets all four to trans.
	/// </summary>
	public GameObject[] bg = new GameObject[4];
	float altitude = 0;
	
	// NEW WORLD CODE
	GameObject[] chunks = new GameObject[50];
	/// <summary>
	/// Holds one mid chunk per filled cell. Its capacity of 20, and the 50 of chunks, must match
	/// the clearing loops in DestroyWorldFinal. A full 18-cell grid plus entrance and exit fits in
	/// both.
	/// </summary>
	GameObject[] midChunks = new GameObject[20];

	int levelLength = 2;
	int maxLevelHeight = 9;

	/// <summary>
	/// Taken from seed slot 0. It picks the bg/b{n}bg{0-3} and par/parallax{n} resources, the light
	/// colour and the music tune.
	/// </summary>
	public static int curBiome = 2;

	public static int spawnedMonsters;
	/// <summary>
	/// Raised by WaitLevelTick from 0 up to 3 while districtLevel stays unchanged, and reset here
	/// in Awake.
	/// </summary>
	public static int waitLevel;

	public static int hazards;

	public GameObject shipInfo;

	public GameObject ship;
	public Material trans;
	GameScript gameScript;

	public GameObject mainLight;
	public GameObject backLights;
	
	/// <summary>
	/// Caches GameScript from the main camera. Retry and the coroutines below call through
	/// gameScript, so this must run before any of them.
	/// </summary>
	void Awake(){
		waitLevel = 0;
		gameScript = (GameScript) Camera.main.GetComponent("GameScript");
	}
	
	[RPC]
	public void BackToShip(){
		print ("recieved Back to Ship RPC");
		GameScript.inInstance = false;
		StartCoroutine(BackToShipFinal());
	}
	
	[RPC]
	void Retry(){
		gameScript.Retry();
	}
	
	/// <summary>
	/// The ship is reactivated, all four backgrounds are blanked, the biome lights are switched off
	/// and the player is moved to spot 99, all before the 0.8 s wait. The reset, tune 1 and fade-in
	/// then happen with the ship already in place.
	/// </summary>
	IEnumerator BackToShipFinal(){
		hazards = 0;
		GameScript.districtLevel = 0;
		ship.SetActive (true);
		bg[0].GetComponent<Renderer>().material = trans;
		bg[1].GetComponent<Renderer>().material = trans;
		bg[2].GetComponent<Renderer>().material = trans;
		bg[3].GetComponent<Renderer>().material = trans;
		mainLight.gameObject.SetActive(false);
		backLights.SetActive(false);
		gameScript.TeleportPlayer(99);
		shipInfo.SetActive (false);
		// Quest step 2 moves from 1 to 2 only once. The value is also saved under "quest2" so it
		// survives a restart.
		if(GameScript.questline[2]==1){
			GameScript.questline[2] = 2;
			PlayerPrefs.SetInt("quest2", 2);
		}

		if(Network.isServer && GameScript.retrying){
			GetComponent<NetworkView>().RPC("Retry", RPCMode.All);
		}

		yield return new WaitForSeconds(0.8f);
		MenuScript.player.SendMessage("Reset");
		gameScript.DisableObjectives();
		musicbox.SendMessage("PlayTune", 1);
		gameScript.fadeObj.SendMessage("fadeIn2");
	}

	/// <summary>
	/// A town seed is just {biome, mid chunk variant 0 or 1}. AllBuffered makes the server run
	/// CreateTown as well and replays it to peers that join later.
	/// </summary>
	public void GenerateTown(){
		seed = new int[]{curBiome, Random.Range(0, 2)};
		GetComponent<NetworkView>().RPC("CreateTown", RPCMode.AllBuffered, seed);
	}
	
	/// <summary>
	/// Cells hold 0 for empty or a room value from 1 to 9, since Random.Range's int upper bound is
	/// exclusive. Column 0 fills the middle row y=4 and one neighbour. Column 1 fills three
	/// consecutive rows that always share at least one row with column 0's pair, and every row used
	/// stays within 1 to 7.
	/// </summary>
	public void GenerateSeed(){
		int[,] grid = new int[gridWidth, gridHeight];
		int x = 0;
		int y = gridHeight/2;

		bool UDIndicator = false;

		grid[x,y] = Random.Range(1, 10);

		//start room
		int horizResult = Random.Range(0,2);
		// horizResult 0 puts the second room above, at y+1, and sets UDIndicator. horizResult 1
		// puts it below. UDIndicator records the side so column 1 can be aligned to it.
		if(horizResult==0){
			UDIndicator = true;
			grid[x,y+1] = Random.Range(1, 10);
		}else{
			UDIndicator = false;
			grid[x,y-1] = Random.Range(1, 10);
		}
		x++;

		////generate second level
		int horizVary = Random.Range(0,2);
		int result = Random.Range(0, 3);
		
		// horizVary 0 places column 1's three rows around row y. Otherwise they shift toward
		// UDIndicator's side. For example, rows 4 and 5 in column 0 with horizVary 1 and result 0
		// give rows 5, 6 and 7, joined through row 5.
		if(horizVary==0){
			if(result==0){
				grid[x,y] = Random.Range(1, 10);
				grid[x,y+1] = Random.Range(1, 10);
				grid[x,y+2] = Random.Range(1, 10);
			}else if(result==1){
				grid[x,y] = Random.Range(1, 10);
				grid[x,y-1] = Random.Range(1, 10);
				grid[x,y+1] = Random.Range(1, 10);
			}else{
				grid[x,y] = Random.Range(1, 10);
				grid[x,y-1] = Random.Range(1, 10);
				grid[x,y-2] = Random.Range(1, 10);
			}
		}else{
			if(UDIndicator == true){
				if(result==0){
					grid[x,y+1] = Random.Range(1, 10);
					grid[x,y+2] = Random.Range(1, 10);
					grid[x,y+3] = Random.Range(1, 10);
				}else if(result==1){
					grid[x,y] = Random.Range(1, 10);
					grid[x,y+1] = Random.Range(1, 10);
					grid[x,y+2] = Random.Range(1, 10);
				}else{
					grid[x,y+1] = Random.Range(1, 10);
					grid[x,y] = Random.Range(1, 10);
					grid[x,y-1] = Random.Range(1, 10);
				}
			}else{
				if(result==0){
					grid[x,y] = Random.Range(1, 10);
					grid[x,y+1] = Random.Range(1, 10);
					grid[x,y+2] = Random.Range(1, 10);
				}else if(result==1){
					grid[x,y] = Random.Range(1, 10);
					grid[x,y-1] = Random.Range(1, 10);
					grid[x,y-2] = Random.Range(1, 10);
				}else{
					grid[x,y-1] = Random.Range(1, 10);
					grid[x,y-2] = Random.Range(1, 10);
					grid[x,y-3] = Random.Range(1, 10);
				}
			}
		}
		
		
		////generate exit
		int target = Random.Range(0, gridHeight);
		// Scans from a random row, wrapping from row 8 back to 0, until it reaches a filled cell
		// in column 1. Column 1 always has three filled rows, so the scan stops.
		while(grid[x,target]==0){
			target++;
			if(target>gridHeight-1){
				target = 0;
			}
		}
		x++;
		
		// Slot 0 is GameScript.nextBiome. The grid follows column by column, c outer and p inner,
		// giving 19 ints. World reads them back in the same order.
		seed = new int[gridWidth*gridHeight+1];
		
		int seedIndex = 0;
		seed[seedIndex] = GameScript.nextBiome;
		seedIndex++;
		for(int c = 0;c<gridWidth;c++){
			for(int p = 0;p<gridHeight;p++){
				seed[seedIndex] = grid[c,p];
				seedIndex++;
			}
		}
		// Buffered, so every peer, including later joiners, builds the same layout until
		// DestroyWorld removes this view's buffered RPCs.
		GetComponent<NetworkView>().RPC("CreateWorld", RPCMode.AllBuffered, seed);
	}
	
	/// <summary>
	/// Takes a snapshot of districtLevel, then every 30 s raises waitLevel by one while the level
	/// is unchanged, reaching 3 from 0 after 90 s. On the tick after that it clears waitLevelling
	/// and, if waitLevelNew is set, starts a fresh tick and clears the flag. A level change ends
	/// the loop and leaves both flags untouched.
	/// </summary>
	IEnumerator WaitLevelTick(){
		int check = GameScript.districtLevel;
		while(true){
			yield return new WaitForSeconds(30);
			if(check==GameScript.districtLevel){
				if(waitLevel<3){
					waitLevel+=1;
					print("wait level increased "+waitLevel);
				}else{
					waitLevelling = false;
					if(waitLevelNew){
						StartCoroutine(WaitLevelTick());
						waitLevelNew = false;
					}
					break;
				}
			}else{
				break;
			}
		}
	}
	
	bool waitLevelling;
	bool waitLevelNew;

	[RPC]
	void CreateWorld(int[] s){
		print("CreateWorld() called");
		StartCoroutine(World(s));
	}
	
	[RPC]
	void CreateTown(int[] s){
		print("CreateTown() called");
		StartCoroutine(Town(s));
	}

	/// <summary>
	/// Fades out for 0.5 s, applies biome s[0]'s backgrounds and lighting, and rebuilds the grid
	/// from the seed. It then creates the entrance, a chunk with a mid chunk for each filled cell,
	/// and the exit. Only the server adds objectives and the end portal.
	/// </summary>
	IEnumerator World(int[] s){
		// Level 0 means the player is coming from the ship, so the first district becomes 1.
		// DestroyWorldFinal then raises it to 2, which is even, so the next area is a town.
		if(GameScript.districtLevel==0){
			GameScript.districtLevel = 1;
		}

		// The player is hidden and the fade starts before any scene object changes, so the rebuild
		// happens behind the 0.5 s fade.
		MenuScript.player.GetComponent<NetworkView>().RPC("Invis", RPCMode.All);
		gameScript.fadeObj.SendMessage("fadeOut2");
		yield return new WaitForSeconds(0.5f);
		MenuScript.player.SendMessage("Reset");
		GameScript.inInstance = true;
		ship.SetActive (false);
		curBiome = s[0];
		bg[0].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg0");
		bg[1].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg1");
		bg[2].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg2");
		bg[3].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg3");

		float[] pc = GetParallaxColors(curBiome);
		float[] lc = GetLight(curBiome);
		
		mainLight.gameObject.SetActive(true);
		// GetLight already returns 0 to 1 components, ready for Color.
		mainLight.GetComponent<Light>().color = new Color(lc[0], lc[1], lc[2], lc[3]);
		backLights.SetActive(true);
		backLights.GetComponent<Renderer>().material = (Material) Resources.Load ("par/parallax"+curBiome);

		// NEW WAY TO MAKE WORLD
		int[,] grid = new int[gridWidth, gridHeight];
		int height = 0;
		// A chunk sits at x = 300 + i*128 and y = -256 + j*64, so row 4 lands at y=0, level with
		// the entrance. For example, cell (1,5) is placed at (428, 64).
		int xPos = 300;
		int yPos = -64*(gridHeight/2);
		int counter = 0;
		// Starts at 1 because slot 0 holds the biome.
		int seedIndex = 1;
		int midCounter = 0;
		
		for(int i=0;i<gridWidth;i++){
			for(int j=0;j<gridHeight;j++){
				grid[i,j] = s[seedIndex];
				seedIndex++;
			}
		}
		
		// The entrance is always chunks[0], which is why SpawnObjectives starts its picks at index
		// 1.
		chunks[counter] = (GameObject)Instantiate(Resources.Load("z/entrance"), new Vector3(224.5f, 0, 5), Quaternion.Euler(0, 0, 0));
		counter++;

		for(int i=0;i<gridWidth;i++){
			for(int j=0;j<gridHeight;j++){
				if(grid[i,j]>0){
					chunks[counter] = (GameObject)Instantiate(Resources.Load("z/chunk"), new Vector3(xPos+i*128, yPos+j*64, 5), Quaternion.Euler(0, 180, 180));

					// Flags filled neighbours for InitializeSides. Index 0 reads row j+1, index 1
					// column i+1, index 2 row j-1 and index 3 column i-1.
					int[] sides = new int[4];

					if(j > 0){
						if(grid[i,j+1] > 0){
							sides[0] = 1;
						}
					}
					if(i < gridWidth-1){
						if(grid[i+1,j] > 0){
							sides[1] = 1;
						}
					}
					if(j < gridHeight-1){
						if(grid[i,j-1] > 0){
							sides[2] = 1;
						}
					}
					if(i > 0){
						if(grid[i-1,j] > 0){
							sides[3] = 1;
						}
					}

					chunks[counter].SendMessage("InitializeSides", sides);
					counter++;


					// Values 4 to 9 get mid chunk variant 0 and values 1 to 3 get variant 1. Init
					// receives chunks[counter-1], the chunk just created, so each overlay is
					// paired with its own chunk.
					if(grid[i,j] > 3){
						midChunks[midCounter] = (GameObject)Instantiate(Resources.Load("z/midChunk0"), new Vector3(xPos+i*128, yPos+j*64, 5), Quaternion.Euler(0, 180, 180));
						midChunks[midCounter].gameObject.SendMessage("Init", chunks[counter-1]);
						midCounter++;
					}else if(grid[i,j] > 0){
						midChunks[midCounter] = (GameObject)Instantiate(Resources.Load("z/midChunk1"), new Vector3(xPos+i*128, yPos+j*64, 5), Quaternion.Euler(0, 180, 180));
						midChunks[midCounter].gameObject.SendMessage("Init", chunks[counter-1]);
						midCounter++;
					}
				}
			}
		}
		
		// The last filled cell in scan order, the highest column and then the highest row, gets
		// AlmostEnd. The exit is placed at that chunk's height.
		chunks[counter-1].SendMessage("AlmostEnd");

		chunks[counter] = (GameObject)Instantiate(Resources.Load("z/exit"), new Vector3(503.5f, chunks[counter-1].transform.position.y, 5), Quaternion.Euler(0, 0, 180));
		counter++;
		// Here counter-1 is the exit's index, so objectives are picked among the chunks between
		// entrance and exit. Five filled cells give entrance 0, chunks 1 to 5 and exit 6.
		if(Network.isServer){
			SpawnObjectives(counter-1);
			chunks[counter-1].SendMessage("SpawnEndPortal");
		}

		gameScript.TeleportPlayer(0);
		yield return new WaitForSeconds(0.8f);
		musicbox.SendMessage("PlayTune", curBiome);
		gameScript.fadeObj.SendMessage("fadeIn2");
		GameScript.wormBossCounter = 0;
		GameScript.hivemindCounter = 0;
		
		// END NEW WAY TO MAKE WORLD
	}

	/// <summary>
	/// Holds two RGBA colours as 0 to 255 values for biomes 0 to 2, and all zeros for any other
	/// biome. Each value is divided by 255 into Color's range, so 74 becomes about 0.29.
	/// </summary>
	float[] GetParallaxColors(int b){
		float[] colors = new float[8];
		switch(b){
			case 0: colors = new float[]{255, 74, 0, 255, // c1
										255, 26, 0, 255};// c2
				break;
			case 1: colors = new float[]{137, 255, 0, 255, // c1
				0, 255, 44, 255};// c2
				break;
			case 2: colors = new float[]{72, 0, 255, 255,  // c1
				0, 2, 255, 255};// c2
				break;
			default: colors = new float[]{0, 0, 0, 0,  // c1
				0, 0, 0, 0};// c2
				break;
		}
		for(int i=0;i<8;i++){
			colors[i] /= 255;
		}
		return colors;
	}

	/// <summary>
	/// Holds one RGBA colour per biome 0 to 4, scaled the same way. Case 0 becomes (1, 0.435, 0,
	/// 1), biomes 3 and 4 have alpha 0, and any other biome gets all zeros.
	/// </summary>
	float[] GetLight(int b){
		float[] l = new float[4];
		switch(b){
			case 0: l = new float[]{255, 111, 0, 255}; break;
			case 1: l = new float[]{107, 23, 23, 255}; break;
			case 2: l = new float[]{0, 44, 255, 255}; break;
			case 3: l = new float[]{255, 185, 0, 0}; break;
			case 4: l = new float[]{255, 227, 0, 0}; break;
			default: l = new float[]{0, 0, 0, 0}; break;
		}
		for(int i=0;i<4;i++){
			l[i] /= 255;
		}
		return l;
	}


	/// <summary>
	/// Uses the same fade, background and lighting steps as World, but leaves inInstance false and
	/// builds a fixed layout. That layout is the entrance, one chunk at (300, 0), the s[1] mid
	/// chunk variant and an exit at x 375.5. Only the server adds the town portal.
	/// </summary>
	IEnumerator Town(int[] s){
		MenuScript.player.GetComponent<NetworkView>().RPC("Invis", RPCMode.All);
		gameScript.fadeObj.SendMessage("fadeOut2");
		yield return new WaitForSeconds(0.5f);
		MenuScript.player.SendMessage("Reset");
		GameScript.inInstance = false;
		ship.SetActive (false);
		curBiome = s[0];
		int midChunkVariant = s[1];
		bg[0].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg0");
		bg[1].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg1");
		bg[2].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg2");
		bg[3].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b"+curBiome+"bg3");
		
		float[] pc = GetParallaxColors(curBiome);
		float[] lc = GetLight(curBiome);
		
		mainLight.gameObject.SetActive(true);
		mainLight.GetComponent<Light>().color = new Color(lc[0], lc[1], lc[2], lc[3]);
		backLights.SetActive(true);
		backLights.GetComponent<Renderer>().material = (Material) Resources.Load ("par/parallax"+curBiome);
		
		int[,] grid = new int[gridWidth, gridHeight];
		int height = 0;
		int xPos = 300;
		int yPos = -64*(gridHeight/2);
		int counter = 0;
		int temp = 1;
		int midCounter = 0;
		
		chunks[counter] = (GameObject)Instantiate(Resources.Load("z/entrance"), new Vector3(224.5f, 0, 5), Quaternion.Euler(0, 0, 0));
		counter++;
		
		int j = 0;
		int i = 0;
		chunks[counter] = (GameObject)Instantiate(Resources.Load("z/chunk"), new Vector3(xPos+i*128, 0, 5), Quaternion.Euler(0, 180, 180));
		int[] sides = new int[4];
		// Only indices 1 and 3 are set, the horizontal neighbours in World's convention, so the
		// single chunk opens toward both the entrance and the exit.
		sides[1] = 1;
		sides[3] = 1;
		
		chunks[counter].SendMessage("InitializeSides", sides);
		counter++;

		// s[1] is 0 or 1, from GenerateTown's Random.Range(0, 2).
		if(midChunkVariant == 0){
			midChunks[midCounter] = (GameObject)Instantiate(Resources.Load("z/midChunk0"), new Vector3(xPos+i*128, 0, 5), Quaternion.Euler(0, 180, 180));
			midChunks[midCounter].gameObject.SendMessage("Init", chunks[counter-1]);
			midCounter++;
		}else{
			midChunks[midCounter] = (GameObject)Instantiate(Resources.Load("z/midChunk1"), new Vector3(xPos+i*128, 0, 5), Quaternion.Euler(0, 180, 180));
			midChunks[midCounter].gameObject.SendMessage("Init", chunks[counter-1]);
			midCounter++;
		}
		
		chunks[counter] = (GameObject)Instantiate(Resources.Load("z/exit"), new Vector3(375.5f, chunks[counter-1].transform.position.y, 5), Quaternion.Euler(0, 0, 180));
		counter++;

		if(Network.isServer){
			chunks[counter-1].SendMessage("SpawnTownPortal");
		}

		gameScript.TeleportPlayer(0);
		yield return new WaitForSeconds(0.8f);
		musicbox.SendMessage("PlayTune", curBiome);
		gameScript.fadeObj.SendMessage("fadeIn2");
		GameScript.wormBossCounter = 0;
		GameScript.hivemindCounter = 0;
		
	}
	
	/// <summary>
	/// Marks three distinct chunks as objectives, chosen from indices 1 to width-1, so the entrance
	/// at 0 and the exit at width are never picked. If a pick is already taken it probes forward,
	/// wrapping back to 1. The probing only ends if at least three such indices exist, and
	/// GenerateSeed's layouts always give five.
	/// </summary>
	void SpawnObjectives(int width){
		int i, j;
		int number = 3;
		int[] chosen = new int[width];

		for(i=0;i<number;i++){
			j = Random.Range(1, width);
			while(chosen[j]==1){
				j++;
				if(j>=width){
					j = 1;
				}
			}
			chosen[j] = 1;
			chunks[j].SendMessage("SetObjective");
		}
	}
	
	[RPC]
	public void DestroyWorld(int bonus){
		print("DESTROYING WORLD");
		GameScript.objectivesComplete = 0;

		//obj finish
		if(Network.isServer){

			// Four end portal slots are checked, and empty slots fail Unity's object test and are
			// skipped.
			for(int i=0;i<4;i++){
				if(GameScript.endPortal[i]){
					Network.RemoveRPCs(GameScript.endPortal[i].GetComponent<NetworkView>().viewID);
					Network.RemoveRPCs(GameScript.endPortalUA[i].gameObject.GetComponent<NetworkView>().viewID);
					Network.Destroy(GameScript.endPortal[i].gameObject);
				}
			}
			
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Camera.main.SendMessage("StartWipe");

		}

		StartCoroutine(DestroyWorldFinal(bonus));
	}

	/// <summary>
	/// After 0.5 s the server destroys up to three bonus portals and every peer destroys its local
	/// chunks and mid chunks. After another 0.2 s the server chooses the next area.
	/// </summary>
	IEnumerator DestroyWorldFinal(int bonus){
		print("DestroyWorld() called");
		GameScript.curBonusPortal = 0;
		GameScript.objectivesComplete = 0;
		yield return new WaitForSeconds(0.5f);
		
		if(Network.isServer){
			for(int i=0;i<3;i++){
				if(GameScript.bonusPortals[i]){
					Network.RemoveRPCs(GameScript.bonusPortals[i].gameObject.GetComponent<NetworkView>().viewID);
					Network.RemoveRPCs(GameScript.bonusPortalsUA[i].gameObject.GetComponent<NetworkView>().viewID);
					Network.Destroy(GameScript.bonusPortals[i].gameObject);
				}
			}
		}

		int j;
		// The bounds 50 and 20 equal the two arrays' sizes. The arrays are not emptied afterwards,
		// so entries left over from an earlier larger area are destroyed here too.
		for(j=0;j<50;j++){
			if(chunks[j]){
				Destroy(chunks[j].gameObject);
			}
		}
		for(j=0;j<20;j++){
			if(midChunks[j]){
				Destroy(midChunks[j].gameObject);
			}
		}
		
		yield return new WaitForSeconds(0.2f);
		
		if(Network.isServer){

			// Only bonus 1 advances. A nextBiome of 99 returns everyone to the ship. Otherwise
			// districtLevel goes up by one and its parity decides the area: even builds a town and
			// odd a district, so 1 to 2 gives a town and 2 to 3 a district. GenerateTown reads
			// curBiome, so it is set first.
			if(bonus == 1){
				if(GameScript.nextBiome==99){
					print("back to ship");
					GameScript.isTown = false;
					GetComponent<NetworkView>().RPC("BackToShip", RPCMode.All);
				}else{
					GameScript.districtLevel+=1;
					if(GameScript.districtLevel%2==0){
						GameScript.isTown = true;
						curBiome = GameScript.nextBiome;
						GenerateTown();
					}else{
						GameScript.isTown = false;
						curBiome = GameScript.nextBiome;
						GenerateSeed();
					}
				}
			}
		}
	}
	
}
