/*
 * One level chunk. It hides side walls from open/closed flags, applies biome materials, and
 * populates its spawn spots with network-instantiated enemies, chests, ores, trees, hazards or
 * town stands. Biome comes from SpawnerScript.curBiome, and GameScript.isTown picks town or wild
 * generation. InitializeSides stores the flags that the generation coroutine started by MidChunk
 * reads 0.2 seconds later, so it has to have run by then. Every spawn that goes through the slot
 * methods, SetObjective or the town coroutine is recorded in networkStuff, so OnDestroy on the
 * server can strip its buffered RPCs and destroy it network-wide.
 */
using UnityEngine;
using System.Collections;

public class Chunk : MonoBehaviour {

	/// <summary>
	/// Four side walls indexed 0–3. SetMaterial gives 0 and 2 the vertical material and 1 and 3 the
	/// horizontal one, and InitializeSides deactivates any whose flag is 1.
	/// </summary>
	public GameObject[] sides;
	/// <summary>
	/// Next free index in networkStuff. Every recorded spawn writes at this index and then
	/// increments it, so it also counts how many slots have been used.
	/// </summary>
	int stuffCount;
	/// <summary>
	/// Two candidate objective positions. SetObjective picks index 0 or 1 at random.
	/// </summary>
	public GameObject[] objectiveSpawn = new GameObject[2];
	/// <summary>
	/// Objects this chunk created over the network, kept so OnDestroy can remove them. Entries are
	/// written in order at stuffCount, and empty entries are skipped at cleanup.
	/// </summary>
	GameObject[] networkStuff = new GameObject[40];
	/// <summary>
	/// Indexed by slot number. In GenerateInside, 0–7 are always used, 8–10 depend on the down
	/// flag, 11–14 on the right flag and 15–18 on the left flag.
	/// </summary>
	public GameObject[] spawnSpot = new GameObject[20];
	/// <summary>
	/// Replaced wholesale by MidChunk. Null entries are skipped by both generators, so a sparse
	/// array is allowed.
	/// </summary>
	public GameObject[] spawnSpotMid = new GameObject[20];
	/// <summary>
	/// Copy of the side flags from InitializeSides. The generators read index 1 as left, 2 as down
	/// and 3 as right. Down counts as open when its flag is 0, while left and right count as open
	/// when their flag is 1.
	/// </summary>
	int[] sidesOpen = new int[4];

	void Awake () {
		// Reset here, before any spawn can write into networkStuff.
		stuffCount = 0;
	}

	void Start () {
		SetGrass(SpawnerScript.curBiome);
	}

	void AlmostEnd () {
		// Hides only the wall at index 1, one of the two that SetMaterial gives the horizontal
		// material.
		sides[1].SetActive(false);
	}

	void SetGrass (int a) {
		for (int i = 0; i < 10; i++) {
		}
	}

	/// <summary>
	/// s must hold at least four entries, because indices 0–3 are read. A value of 1 hides that
	/// wall, and any other value leaves it active.
	/// </summary>
	void InitializeSides (int[] s) {
		// s contains type of each side (door vs ouch or whatever)
		for (int i = 0; i < 4; i++) {
			sidesOpen[i] = s[i];
			if (s[i] == 1) {
				sides[i].SetActive(false);
			}
		}
		// Extra rule: a chunk with x below 301 and y exactly 0 always loses wall 3. sidesOpen[3]
		// is not changed, so right-side slots still follow s[3]. Example: a chunk at (300, 0) with
		// s[3] = 0 has wall 3 hidden, but slots 11–14 are not spawned.
		if (transform.position.x < 301) {
			if (transform.position.y == 0) {
				sides[3].SetActive(false);
			}
		}
		if (Network.isServer) {
		}

		// Called directly here rather than as an RPC, so the materials are applied on this machine
		// only.
		SetMaterial(SpawnerScript.curBiome);
	}

	public void SpawnEndPortal () {
	}

	public void SetObjective () {
		// Integer Random.Range excludes its upper bound, so this yields 0 or 1, one of the two
		// objectiveSpawn entries.
		int a = Random.Range(0,2);
		networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("objective/objective1"), objectiveSpawn[a].transform.position, Quaternion.identity, 0);
		stuffCount++;
	}

	void MidChunk (GameObject[] g) {
		// The array reference is taken as given, so a null g would fail on g.Length on the next
		// line.
		spawnSpotMid = g;
		System.Array.Resize(ref networkStuff, networkStuff.Length + 2 * g.Length); // up to two things a spot: the 40 hold the chunk's own 19 spots and its objective, this adds the mid spots
		// The coroutine chosen here reads sidesOpen, spawnSpot and spawnSpotMid after its 0.2
		// second wait.
		if (!GameScript.isTown) {
			StartCoroutine(GenerateInside());
		} else {
			StartCoroutine(GenerateInsideTown());
		}
	}

	void OnDestroy () {
		// Cleanup runs only on the server, which is where the spawns were made.
		if (Network.isServer) {
			for (int i = 0; i < networkStuff.Length; i++) {
				// The Unity object check is false both for empty slots and for objects that have
				// already been destroyed, so neither is touched.
				if (networkStuff[i]) {
					// Each recorded object must carry a NetworkView. Buffered RPCs for its view
					// are removed before destroying it, so clients joining later do not replay
					// them.
					Network.RemoveRPCs(networkStuff[i].GetComponent<NetworkView>().viewID);
					Network.Destroy(networkStuff[i]);
				}
			}
		}
	}

	/// <summary>
	/// Marked as an RPC so other peers can invoke it by name. a selects asset names by suffix.
	/// Example: with a = 2 the chunk loads "z/z2", sides 0 and 2 load "side/sideV2", and sides 1
	/// and 3 load "side/sideH2".
	/// </summary>
	[RPC] void SetMaterial (int a) {
		GetComponent<Renderer>().material = (Material)Resources.Load("z/z" + a);
		sides[0].GetComponent<Renderer>().material = (Material)Resources.Load("side/sideV" + a);
		sides[1].GetComponent<Renderer>().material = (Material)Resources.Load("side/sideH" + a);
		sides[2].GetComponent<Renderer>().material = (Material)Resources.Load("side/sideV" + a);
		sides[3].GetComponent<Renderer>().material = (Material)Resources.Load("side/sideH" + a);
	}

	void SpawnEnemy (int biome, int i) {

		int a = Random.Range(0,100);
		switch(biome) {
			case 0:
			if (a < 50) {
				// enemy 1
			} else if (a < 75) {
				// enemy 2
			}
			break;
			case 1:
			// different biome
			break;
			case 2:
			// different biome
			break;
		}
	}

	void SpawnTownSlot (int biome, int i, int mid) { //spawns stuff in TOWN
		// spawnSpot[i] is dereferenced even when mid is 1, so index i must be valid in spawnSpot
		// as well as in spawnSpotMid.
		Transform n = spawnSpot[i].transform;
		if (mid == 1) { n = spawnSpotMid[i].transform; }
		// Roll 0–99. 0–39 gives a stand, 40–59 a biome creature, 60–64 a chest, and 65–99 nothing.
		// Each branch fills at most one slot.
		int a = Random.Range(0,100);
		// spawning decisions are here. relies on SpawnerScript.
		// this script should keep track of all spawned shit so on
		// the reltion to chunk beng deleted it can get rid of
		// everything
		switch (biome) {
			case 0: // standard biome
				if (a < 40) {
					// One in five stands is a chipStand, so 8% of rolls give a chipStand and 32%
					// give an itemStand.
					int ss = Random.Range(0, 5);
					if (ss == 0) {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chipStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					} else {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					}
				} else if (a < 60) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shmoo"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 65) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
					stuffCount++;
				}
			break;
			// Same weights as the standard biome; only the creature prefab differs.
			case 1:	// sandy biome
				if (a < 40) {
					int ss = Random.Range(0, 5);
					if (ss == 0) {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chipStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					} else {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					}
				} else if (a < 60) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/chamcham"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 65) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
					stuffCount++;
				}
			break;
			// Same weights again, with glibglob as the creature.
			case 2:	// swamp biome
				if (a < 40) {
					int ss = Random.Range(0, 5);
					if (ss == 0) {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chipStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					} else {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), n.position, Quaternion.identity, 0);
						stuffCount++;
					}
				} else if (a < 60) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/glibglob"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 65) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
					stuffCount++;
				}
			break;
			// Every biome value other than 0–2 lands here. It uses only itemStands for the 40%
			// band, and 40–59 spawns nothing.
			default:	// magical biome
				if (a < 40) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 60) {
				} else if (a < 65) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
					stuffCount++;
				}
			break;
		}
	}

	void SpawnBiomeSlot (int biome, int i, int mid) { //spawns stuff in BIOME
		// Spot selection and the 0–99 roll work as in SpawnTownSlot. Biome values outside 0–3
		// match no case and spawn nothing.
		Transform n = spawnSpot[i].transform;
		if (mid == 1) { n = spawnSpotMid[i].transform; }
		int a = Random.Range(0,100);

		switch (biome) {
			case 0:	// standard biome
				if (a < 30) { // enemy with random chance for treasure
					// Within the 30% enemy band, 75% go to the three-way split and 25% to shmoo.
					// Shmoo's share of enemies is 0.75 × 0.25 + 0.25 = 43.75%.
					int ss = Random.Range(0,100);
					
						if (ss < 75) {
							int sss = Random.Range(0,100);
							if (sss < 35) {
								networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/wasp"), n.position, Quaternion.identity, 0);
								stuffCount++;
							} else if (sss < 75) {
								networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/spider"), n.position, Quaternion.identity, 0);
								stuffCount++;
							} else {
								// Shmoo is placed 2 units above the spot, unlike the other enemies
								// here.
								networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shmoo"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);
								stuffCount++;
							}
						} else {
							networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shmoo"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);
							stuffCount++;
						}
					
				} else if (a < 31) { // treasure
					// Only a = 30 reaches this branch, so treasure is 1% of rolls. Of those, 14 in
					// 15 are plain chests and 1 in 15 is a gold chest.
					int tt = Random.Range(0,15);
					if (tt < 14) {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
					} else {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chestGold"), n.position, Quaternion.identity, 0);
					}
					stuffCount++;
				} else if (a < 40) {
					// The hazard prefab name takes the biome number, so this loads "haz/haz0".
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("haz/haz" + biome), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 60) { // egg
					// Integer Random.Range(1,3) gives 1 or 2, choosing wormEgg1 or wormEgg2.
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/wormEgg" + Random.Range(1,3)), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 70) { // tree. not sure how well networking these will work.
					// The tree name uses SpawnerScript.curBiome, not the biome parameter. The two
					// agree only when the caller passes curBiome, as both generators do.
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/tree" + SpawnerScript.curBiome), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 80) { // ore
					int aa = Random.Range(0,10);
					// One ore in ten is ore1, and the rest are ore0.
					if (aa == 0) {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/ore1"), n.position, Quaternion.identity, 0);
					} else {
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/ore0"), n.position, Quaternion.identity, 0);
					}
					stuffCount++;
				} else if (a < 90) { // monster egg.
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/bugspot0"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else if (a < 99) { // plant
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/plant0"), n.position, Quaternion.identity, 0);
					stuffCount++;
				} else { // relic
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/relic"), n.position, Quaternion.identity, 0);
					stuffCount++;
				}
			break;
			case 1:	// sandy biome
			if (a < 30) { // enemy with random chance for treasure
				int ss = Random.Range(0,100);
				
					if (ss < 75) {
						int sss = Random.Range(0,100);
						if (sss < 35) {
							networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/sluglord"), n.position, Quaternion.identity, 0);
							stuffCount++;
						} else if (sss < 75) {
							networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/slugmother"), n.position, Quaternion.identity, 0);
							stuffCount++;
						} else {
							// When the last 25% of the split is reached, one in three of these is
							// a chamcham and the rest are blastbugs, both raised 2 units.
							int ssss = Random.Range(0,3);
							if (ssss == 0) {
								networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/chamcham"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);
							} else {
								networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/blastbug"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);
							}
							stuffCount++;
						}
					} else {
					// A coin flip gives a blastbug on 0 and nothing on 1. stuffCount advances only
					// when something is spawned.
					int ssss = Random.Range(0,2);
						if (ssss == 0) {
							networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/blastbug"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);
							stuffCount++;
						}
					}
				
			} else if (a < 31) { // treasure
				int tt = Random.Range(0,15);
				if (tt < 14) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
				} else {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chestGold"), n.position, Quaternion.identity, 0);
				}
				stuffCount++;
			} else if (a < 40) {
				// Rolls 31–39 and 40–49 both load "haz/haz1", so hazards take 19% of sandy rolls.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("haz/haz" + biome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 50) {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("haz/haz" + biome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 75) { // tree. not sure how well networking these will work.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/tree" + SpawnerScript.curBiome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 89) { // ore
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/ore0"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 96) { // plant
				// The plant name is suffixed with the current biome, giving "obj/plant1" when
				// curBiome is 1.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/plant" + SpawnerScript.curBiome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 99) {
			} else if (!GameScript.spawnedRelic) {
				GameScript.spawnedRelic = true;
				print("spawned relic");
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/relic"), n.position, Quaternion.identity, 0);
				stuffCount++;
			}
			break;
			case 2:	// swamp biome
			// I don't feel like putting shmoo as one of them so it wouldn't stay boring so long.
			if (a < 30) { // enemy with random chance for treasure
				int ss = Random.Range(0,100);
				
					// Note that 75% of enemy rolls go to the three-way split and 25% to the paired
					// spawn below.
					if (ss < 75) {
						int sss = Random.Range(0,100);
						if (sss < 35) {
							// In each band of this split, tt decides between two creature prefabs.
							// The 1-in-3 pick is sploopy and the rest are rockspider.
							int tt = Random.Range(0,3);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/sploopy"), n.position, Quaternion.identity, 0);
							stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/rockspider"), n.position, Quaternion.identity, 0); stuffCount++; }

						} else if (sss < 75) {
							int tt = Random.Range(0,2);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/slimey"), n.position, Quaternion.identity, 0); stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/rockspider"), n.position, Quaternion.identity, 0); stuffCount++; }
						} else {
							int tt = Random.Range(0,3);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/glibglob"), n.position, Quaternion.identity, 0); stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/slimey"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);	stuffCount++;	}
							
						}
					} else {
						// The only branch in this class that fills two networkStuff slots from one
						// spot: a glibglob raised 2 units and a glibglob2 a further 3 units to the
						// right.
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/glibglob"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0); stuffCount++;
						networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/glibglob2"), new Vector3(n.position.x + 3, n.position.y + 2, n.position.z), Quaternion.identity, 0); stuffCount++;
					}
				
			} else if (a < 31) { // treasure
				int tt = Random.Range(0,15);
				if (tt < 14) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
				} else {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chestGold"), n.position, Quaternion.identity, 0);
				}
				stuffCount++;
			} else if (a < 40) {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("haz/haz" + biome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 60) {
			} else if (a < 70) { // tree. not sure how well networking these will work.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/tree" + SpawnerScript.curBiome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 90) { // ore
				// A coin flip between ore1 and oreBig0; a single slot is used either way.
				int tt = Random.Range(0,2);
				if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/ore1"), n.position, Quaternion.identity, 0); }
				else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/oreBig0"), n.position, Quaternion.identity, 0); }
				stuffCount++;
			} else if (a < 95) {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/bugspot0"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 99) {
				// Rolls 95–98 give oreBig0 outright, and a = 99 below gives a relic with no
				// spawnedRelic check.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/oreBig0"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/relic"), n.position, Quaternion.identity, 0);
				stuffCount++;
			}
			break;
			case 3:	// magical biome
			if (a < 30) { // enemy with random chance for treasure
				// Every enemy in this biome is shroomy or shroomy2, with shroomy2 at 1 in 3 or 1
				// in 2 depending on the band.
				int ss = Random.Range(0,100);
				
					if (ss < 75) {
						int sss = Random.Range(0,100);
						if (sss < 35) {
							int tt = Random.Range(0,3);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy2"), n.position, Quaternion.identity, 0); stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy"), n.position, Quaternion.identity, 0); stuffCount++; }

						} else if (sss < 75) {
							int tt = Random.Range(0,2);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy2"), n.position, Quaternion.identity, 0); stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy"), n.position, Quaternion.identity, 0); stuffCount++; }
						} else {
							int tt = Random.Range(0,3);
							if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy2"), n.position, Quaternion.identity, 0); stuffCount++;
							} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy"), new Vector3(n.position.x, n.position.y + 2, n.position.z), Quaternion.identity, 0);  stuffCount++; }
							
						}
					} else {
						// In the 25% non-enemy share, one in three gives a chest and the rest give
						// the fixed "obj/tree3", both at spot height.
						int tt = Random.Range(0,3);
						if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
						stuffCount++;
						} else { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/tree3"), new Vector3(n.position.x, n.position.y, n.position.z), Quaternion.identity, 0);
						stuffCount++; }
					}
				
			} else if (a < 31) { // treasure
				int tt = Random.Range(0,15);
				if (tt < 14) {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chest"), n.position, Quaternion.identity, 0);
				} else {
					networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/chestGold"), n.position, Quaternion.identity, 0);
				}
				stuffCount++;
			} else if (a < 40) {
				// Rolls 31–39 spawn shroomy2 instead of a hazard.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("e/shroomy2"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 60) {
			} else if (a < 70) { // tree. not sure how well networking these will work.
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/tree" + SpawnerScript.curBiome), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 90) { // ore
				int tt = Random.Range(0,2);
				if (tt == 0) { networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/bugspot3"), n.position, Quaternion.identity, 0); }
				stuffCount++;
			} else if (a < 95) {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/bugspot3"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else if (a < 99) {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/bugspot3"), n.position, Quaternion.identity, 0);
				stuffCount++;
			} else {
				networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("obj/relic"), n.position, Quaternion.identity, 0);
				stuffCount++;
			}
			break;
		}
	}

	IEnumerator GenerateInside () {
		// The 0.2 second wait means sidesOpen and spawnSpotMid are read after MidChunk returns, so
		// InitializeSides only needs to have run within that window.
		yield return new WaitForSeconds(0.2f);
		// Fixed slots give 8 always, plus 3 when down is open, 4 when right is open and 4 when
		// left is open, so at most 19 in all.
		for (int i = 0; i < 8; i++) { // generate main 8 points
			SpawnBiomeSlot(SpawnerScript.curBiome,i,0); // 0 is regular chunk
		}
		if (sidesOpen[2] == 0) { // down open
			for (int i = 8; i < 11; i++) {
				SpawnBiomeSlot(SpawnerScript.curBiome,i,0);
			}
		}
		if (sidesOpen[3] == 1) {	// right open
			for (int i = 11; i < 15; i++) {
				SpawnBiomeSlot(SpawnerScript.curBiome,i,0);
			}
		}
		if (sidesOpen[1] == 1) {	// left open
			for (int i = 15; i < 19; i++) {
				SpawnBiomeSlot(SpawnerScript.curBiome,i,0);
			}
		}

		// Mid spots are spawned by their own indices with mid = 1. Each index must also exist in
		// spawnSpot, because SpawnBiomeSlot reads spawnSpot[i] first.
		for (int i = 0; i < spawnSpotMid.Length; i++) { // spawns mid chunk one
			if (spawnSpotMid[i] != null) {
				SpawnBiomeSlot(SpawnerScript.curBiome,i,1);	
			}
		}

		yield return null;
	}

	IEnumerator GenerateInsideTown () {
		yield return new WaitForSeconds(0.2f);
		// Two npcStorage objects are placed at fixed world coordinates, x = 237 and x = 362, not
		// relative to this chunk. Both are recorded, so they take the first two slots.
		networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("npcStorage"), new Vector3(237,-6.118f,0), Quaternion.identity, 0);
		stuffCount++;
		networkStuff[stuffCount] = (GameObject)Network.Instantiate(Resources.Load("npcStorage"), new Vector3(362,-6.118f,0), Quaternion.identity, 0);
		stuffCount++;
		for (int i = 0; i < 8; i++) { // generate main 8 points
			SpawnTownSlot(SpawnerScript.curBiome,i,0); // 0 is regular chunk
		}
		if (sidesOpen[2] == 0) { // down open
			for (int i = 8; i < 11; i++) {
				SpawnTownSlot(SpawnerScript.curBiome,i,0);
			}
		}
		// The town ranges are narrower than GenerateInside's: right covers 12–14 and left 15–17.
		if (sidesOpen[3] == 1) {	// right open
			for (int i = 12; i < 15; i++) {
				SpawnTownSlot(SpawnerScript.curBiome,i,0);
			}
		}
		if (sidesOpen[1] == 1) {	// left open
			for (int i = 15; i < 18; i++) {
				SpawnTownSlot(SpawnerScript.curBiome,i,0);
			}
		}

		for (int i = 0; i < spawnSpotMid.Length; i++) { // spawns mid chunk one
			if (spawnSpotMid[i] != null) {
				SpawnTownSlot(SpawnerScript.curBiome,i,1);	
			}
		}

		yield return null;
	}

	IEnumerator GeneratePlatforms () {
		// Each of the five GetPlatPos positions gets plat0 with a 1-in-2 chance from whom. These
		// platforms are not stored in networkStuff, so OnDestroy does not remove them.
		int type = Random.Range(0,4);
		if (type < 3) {
		for (int i = 0; i < 5; i++) {
			int whom = Random.Range(0,2);
			if (whom == 0) {
				Network.Instantiate(Resources.Load("plat/plat0"), GetPlatPos(i), Quaternion.identity, 0);
				}
			}
		} else {
		for (int i = 0; i < 5; i++) {
			int whom = Random.Range(0,2);
			if (whom == 0) {
				Network.Instantiate(Resources.Load("plat/plat0"), GetPlatPos(i), Quaternion.identity, 0);
			}
		}	}
		yield return null;
	}


	IEnumerator GenerateSmallChunks () {
		// A type of 0–2 (3 in 4) gives each of the four corner positions a 1-in-3 chance of a
		// small chunk. A type of 3 places exactly two, one above and one below the centre. None
		// are recorded in networkStuff.
		int type = Random.Range(0,4);
		if (type < 3) {
		for (int i = 0; i < 4; i++) {
			int whom = Random.Range(0,3);
			if (whom == 0) {
				Network.Instantiate(Resources.Load("smallChunk"), GetSmallChunkPos(i), Quaternion.identity, 0);
				}
			}
		} else {
			Network.Instantiate(Resources.Load("smallChunk"), GetSmallChunkPos2(0), Quaternion.identity, 0);
			Network.Instantiate(Resources.Load("smallChunk"), GetSmallChunkPos2(1), Quaternion.identity, 0);
		}
		yield return null;
	}


	Vector3 GetSmallChunkPos (int i) {
		Vector3 v3 = new Vector3(0,0,0);
		Vector3 a = transform.position;
		// Integer Random.Range(-5,6) yields −5 to 5, so offsets run from −2.5 to 2.5 in 0.5 steps.
		// Example: a chunk at (100, 0) with i = 1, xo = 1.5 and yo = −2 gives (117.5, 14, 5).
		float xo = Random.Range(-5,6) * 0.5f; // x offset
		float yo = Random.Range(-5,6) * 0.5f;
		switch (i) {
			case 0: // top left
			v3 = new Vector3(a.x - 16 + xo, a.y + 16 + yo, 5);
			break;
			case 1: // top right
			v3 = new Vector3(a.x + 16 + xo, a.y + 16 + yo, 5);
			break;
			case 2: // bottom right
			v3 = new Vector3(a.x + 16 + xo, a.y - 16 + yo, 5);
			break;
			case 3: // bottom left
			v3 = new Vector3(a.x - 16 + xo, a.y - 16 + yo, 5);
			break;
		}
		return v3;
	}


	Vector3 GetPlatPos (int i) {
		Vector3 v3 = new Vector3(0,0,0);
		Vector3 a = transform.position;
		// xo spans −7 to 7 in 0.7 steps, and yo spans −4.9 to 4.9. Example: a chunk at (0, 0) with
		// i = 2, xo = 2.1 and yo = −1.4 gives (18.1, −17.4, 5).
		float xo = Random.Range(-10,11) * 0.7f; // x offset, max 7
		float yo = Random.Range(-7,8) * 0.7f;
		switch (i) {
			case 0: // top left
			v3 = new Vector3(a.x - 16 + xo, a.y + 16 + yo, 5);
			break;
			case 1: // top right
			v3 = new Vector3(a.x + 16 + xo, a.y + 16 + yo, 5);
			break;
			case 2: // bottom right
			v3 = new Vector3(a.x + 16 + xo, a.y - 16 + yo, 5);
			break;
			case 3: // bottom left
			v3 = new Vector3(a.x - 16 + xo, a.y - 16 + yo, 5);
			break;
			case 4:
			// The fifth platform sits near the centre with the x offset doubled, reaching up to
			// ±14.
			v3 = new Vector3(a.x + (xo * 2), a.y + yo, 5);
			break;
		}
		return v3;
	}

	Vector3 GetSmallChunkPos2 (int i) {
		Vector3 v3 = new Vector3(0,0,0);
		Vector3 a = transform.position;
		float xo = Random.Range(-5,6) * 0.5f; // x offset
		float yo = Random.Range(-5,6) * 0.5f;
		// Uses the same offset range as GetSmallChunkPos. An i of 0 places the small chunk 16
		// above the centre, and any other value places it 16 below.
		if (i == 0) v3 = new Vector3(a.x + xo, a.y + 16 + yo, 5);  
		else v3 = new Vector3(a.x + xo, a.y - 16 + yo, 5);  // 2nd case
		return v3;
	}
}
