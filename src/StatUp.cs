/*
 * Shows the up object and plays its "up" clip forward. After holding for 2.5 s it plays the clip
 * backward for 0.5 s, then hides the object.
 */
using UnityEngine;
using System.Collections;

public class StatUp : MonoBehaviour {

	public GameObject up;

	// Use this for initialization
	void Set () {
		StartCoroutine(Play());
	}

	IEnumerator Play(){
		up.transform.localPosition = new Vector3(13, 0, 5.5f);
		up.SetActive(true);
		up.GetComponent<Animation>()["up"].speed = 1;
		up.GetComponent<Animation>().Play();
		yield return new WaitForSeconds(2.5f);
		up.GetComponent<Animation>()["up"].speed = -1;
		// With a negative speed the clip has to start from its end, or there would be nothing left
		// to play backward.
		up.GetComponent<Animation>()["up"].time = up.GetComponent<Animation>()["up"].length;
		up.GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.5f);
		up.SetActive(false);
	}
	

}
