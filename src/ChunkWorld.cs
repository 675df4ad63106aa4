/*
 * Keeps the ship's built tiles in two parallel 64 x 64 grids, a normal layer and a special layer,
 * each paired with an array of the tile objects it has spawned. The place and destroy messages
 * take world coordinates, map them to a cell, and record the id there, or zero on removal. They
 * also spawn or destroy the "construct/t<id>" prefab as a child. SaveShip writes both grids to
 * PlayerPrefs under keys built from this object's name, and Start reads them back.
 */
using UnityEngine;
using System.Collections;

public class ChunkWorld : MonoBehaviour {

	// the ship's 64 x 64 tile grid; a cell is ((x+62)/4, (y+62)/4) of a world position
	public int[,] grid = new int[64,64];
	public int[,] gridSpecial = new int[64,64];
	GameObject[,] tileObj = new GameObject[64,64];
	GameObject[,] tileObjSpecial = new GameObject[64,64];

	void Start () {
		LoadShip();
	}

	// m = {x, y, id}
	void PlaceTile (int[] m) {
		// Example: x = 2 gives (2+62)/4 = 16, and LoadShip's 16*4-62 gives back 2, so positions
		// with x ≡ 2 (mod 4) round-trip exactly.
		int x = (m[0]+62)/4;
		int y = (m[1]+62)/4;
		grid[x,y] = m[2];
		tileObj[x,y] = MakeTile(m[0], m[1], m[2]);
	}

	void PlaceTileSpecial (int[] m) {
		int x = (m[0]+62)/4;
		int y = (m[1]+62)/4;
		gridSpecial[x,y] = m[2];
		tileObjSpecial[x,y] = MakeTile(m[0], m[1], m[2]);
	}

	// m = {x, y}
	void DestroyTile (int[] m) {
		int x = (m[0]+62)/4;
		int y = (m[1]+62)/4;
		grid[x,y] = 0;
		Destroy(tileObj[x,y]);
	}

	void DestroyTileSpecial (int[] m) {
		int x = (m[0]+62)/4;
		int y = (m[1]+62)/4;
		gridSpecial[x,y] = 0;
		Destroy(tileObjSpecial[x,y]);
	}

	GameObject MakeTile (int x, int y, int id) {
		GameObject t = (GameObject)Instantiate(Resources.Load("construct/t" + id), new Vector3(x, y, transform.position.z), Quaternion.identity);
		t.transform.parent = transform;
		return t;
	}

	public void SaveShip () {
		string s = "";
		string sS = "";
		for (int x = 0; x < 64; x++) {
			for (int y = 0; y < 64; y++) {
				s += grid[x,y] + ",";
				sS += gridSpecial[x,y] + ",";
			}
		}
		PlayerPrefs.SetString(gameObject.name + "grid", s);
		PlayerPrefs.SetString(gameObject.name + "gridSpecial", sS);
	}

	void LoadShip () {
		string s = PlayerPrefs.GetString(gameObject.name + "grid");
		if (s == "") {
			return;
		}
		string[] g = s.Split(',');
		string[] gS = PlayerPrefs.GetString(gameObject.name + "gridSpecial").Split(',');
		for (int x = 0; x < 64; x++) {
			for (int y = 0; y < 64; y++) {
				// The index x*64+y matches SaveShip's loop order, x outer and y inner, and zero
				// cells are skipped so they spawn nothing.
				if (int.Parse(g[x*64+y]) != 0) {
					PlaceTile(new int[3]{x*4-62, y*4-62, int.Parse(g[x*64+y])});
				}
				if (int.Parse(gS[x*64+y]) != 0) {
					PlaceTileSpecial(new int[3]{x*4-62, y*4-62, int.Parse(gS[x*64+y])});
				}
			}
		}
	}
}
