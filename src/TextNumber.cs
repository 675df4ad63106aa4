using UnityEngine;
using System.Collections;

// the number texts (txt, txt2, txt3, txt4, txtScore): damage, healing, mana and score
public class TextNumber : MonoBehaviour {

	public TextMesh[] txt = new TextMesh[2];

	/// <summary>
	/// Both text meshes get the same number, so txt needs two entries.
	/// </summary>
	void Init(int a){
		txt[0].text = "" + a;
		txt[1].text = txt[0].text;
	}
}
