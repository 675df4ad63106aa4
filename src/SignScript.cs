/*
 * Scrolls the texture 0.05 every 0.1 s (0.5 per second) and resets to zero once the offset reaches
 * 10, after 200 steps.
 */
using UnityEngine;
using System.Collections;

public class SignScript : MonoBehaviour {

	
	private Renderer r;
	void Start () {
		r = GetComponent<Renderer>();
		StartCoroutine(Scroll());
	}
	
	
	IEnumerator Scroll() {
		while(true) {
			r.material.mainTextureOffset = new Vector2(r.material.mainTextureOffset.x + .05f, 0);
			yield return new WaitForSeconds(.1f);
			if(r.material.mainTextureOffset.x >= 10) {
				r.material.mainTextureOffset = new Vector2(0,0);
			}
			
		}
	}
}
