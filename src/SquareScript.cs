/*
 * A menu square that plays a hover sound and animation and switches between its normal, hover and
 * selected materials.
 */
using UnityEngine;
using System.Collections;

public class SquareScript : MonoBehaviour {
	public Material materialNormal;
	public Material materialHovering;
	public Material materialSelected;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseEnter(){
		// Volume is soundLevel divided by 10, so a level of 10 plays at full volume.
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel/10f);
		GetComponent<Renderer>().material = materialHovering;
		GetComponent<Animation>().Play("square");
	}
	
	void OnMouseExit(){
		GetComponent<Renderer>().material = materialNormal;
	}
	
	void Hit(){
		StartCoroutine(Selected());
	}
	
	/// <summary>
	/// Shows the selected material for 0.25 s, then returns to normal even if the pointer is still
	/// over the square.
	/// </summary>
	IEnumerator Selected(){
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("square2");
		GetComponent<Renderer>().material = materialSelected;
		yield return new WaitForSeconds(.25f);
		GetComponent<Renderer>().material = materialNormal;
	}
}
