using UnityEngine;
using System.Collections;

//the mid chunk (z/midChunk0, z/midChunk1) laid over a chunk of a district: hands the chunk its spawn spots, which the chunk fills (Chunk.MidChunk)
public class SubChunkScript : MonoBehaviour {

	public GameObject[] spawnSpot = new GameObject[4];

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reached by message; hands all four spawn spots to the chunk's MidChunk in one array.
	/// </summary>
	void Init(GameObject chunk){
		chunk.SendMessage("MidChunk", spawnSpot);
	}
}
