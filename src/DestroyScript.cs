using UnityEngine;

public class DestroyScript : MonoBehaviour {

	public float wait;

	// Use this for initialization
	void Start () {
		// Destruction is delayed by wait seconds after Start; zero removes it at frame end.
		Destroy (this.gameObject, wait);
	}
}
