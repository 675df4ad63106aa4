using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	// Called in Awake so this object survives the next scene load.
	Object.DontDestroyOnLoad (gameObject);
	}
}
