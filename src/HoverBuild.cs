using UnityEngine;
using System.Collections;

public class HoverBuild : MonoBehaviour {

	// the build cursor: it stands on the cell of the ship's grid (x*4-62, y*4-62) nearest the pointer,
	// where GameScript places or removes a tile
	void Update () {
		Refresh();
	}

	/// <summary>
	/// Pointer x 1 gives (1+62)/4 = 15.75, rounded to 16, placed at 16*4-62 = 2.
	/// </summary>
	void Refresh () {
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		int x = Mathf.RoundToInt((p.x+62)/4);
		int y = Mathf.RoundToInt((p.y+62)/4);
		transform.position = new Vector3(x*4-62, y*4-62, transform.position.z);
	}
}
