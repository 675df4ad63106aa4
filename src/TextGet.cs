/*
 * Floating text. Each Init method writes the same string into both text meshes and picks a speed,
 * and Update moves the text along its local up axis.
 */
using UnityEngine;

public class TextGet : MonoBehaviour {

	public TextMesh[] txt = new TextMesh[2];
	bool moving = false;
	Transform t;
	float speed;

	void Init(Package1 package){
		t = transform;
		txt[0].text = "" + package.name + " x" + package.q;
		txt[1].text = txt[0].text;
		// Random.Range with ints excludes its top, so 2 to 19 times 0.2 gives a speed of 0.4 to
		// 3.8.
		speed = Random.Range(2, 20)* 0.2f;
		
		moving = true;
	}

	void InitSkill(string a){
		t = transform;
		txt[0].text = "" + a;
		txt[1].text = txt[0].text;
		// The speed is negative, from -3 to -5.7, so skill text sinks instead of rising.
		speed = Random.Range(10, 20)* -0.3f;
		
		moving = true;
	}

	void InitChip(string a){
		t = transform;
		txt[0].text = "+" + a;
		txt[1].text = txt[0].text;
		speed = Random.Range(10, 20)* 0.3f;
		
		moving = true;
	}

	/// <summary>
	/// Sets neither speed nor moving, so error text stays where it was spawned.
	/// </summary>
	void InitError(string a){
		txt[0].text = a;
		txt[1].text = txt[0].text;
	}

	void InitExp(int a){
		t = transform;
		txt[0].text = "EXP +" + a;
		txt[1].text = txt[0].text;
		speed = Random.Range(10, 20)* 0.3f;
		
		moving = true;
	}
	
	void Update () {
		if(moving){
			transform.Translate(Vector3.up * speed * Time.deltaTime);
		}
	}
}
