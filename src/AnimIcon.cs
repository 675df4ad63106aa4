using UnityEngine;
using System.Collections;

//on an item icon's background: anim is 1 while it shows a tier-3 item, whose back is animated
public class AnimIcon : MonoBehaviour {

	public int anim;

	/// <summary>
	/// Values other than 0 and 1 leave the animation as it is.
	/// </summary>
	void Update () {
		Animation a = GetComponent<Animation>();
		if(anim == 1 && !a.isPlaying){
			a.Play();
		}else if(anim == 0 && a.isPlaying){
			a.Stop();
		}
	}
}
