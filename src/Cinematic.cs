/*
 * Each Space press, if no caption is being typed, clears the text, starts a slow camera zoom-out
 * and types the next of five captions letter by letter. After the last caption it cycles back to
 * the first. Start only changes the playback speed of animations on the scene objects.
 */
using UnityEngine;
using System.Collections;

public class Cinematic : MonoBehaviour {

	public TextMesh mainText;
	private int scene = 0, caption;
	private bool writing;
public GameObject soldier, planet, flamethrower, targetCube, human, sword, lighting;
	private string[] txt = new string[]
	{
		"COLLECT RESOURCES\nFOR CRAFTING",
		"SAVE THE GALAXY",
		"COLLECT\nEPIC LOOT",
		"CRAFT AN ARSENAL\nOF WEAPONS",
		"BUILD & UNLOCK\nNEW DROIDS"
	};

	// Use this for initialization
	void Start () {
		// Speeds above 1 play faster and below 1 slower; each object needs an Animation with the
		// named clip.
		soldier.GetComponent<Animation>()["i"].speed = 2.5f;
		planet.GetComponent<Animation>()["i"].speed = 0.3f;
		targetCube.GetComponent<Animation>()["cingoal"].speed = 0.75f;
		human.GetComponent<Animation>()["i"].speed = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space) && !writing) {
			StartCoroutine(WriteCaption());
		}
	}

	IEnumerator WriteCaption()
	{
		// The flag stops Update from starting a second, overlapping typing run until this one
		// ends.
		writing = true;
		mainText.text = string.Empty;
		yield return new WaitForSeconds(1f);
		StartCoroutine(SceneText());
		for (var i = 0; i < txt[caption].Length; i++) {
			mainText.text += string.Empty + txt[caption][i];
			yield return new WaitForSeconds(0.01f);
		}	
		// After the fifth caption (index 4), the modulo brings the next press back to index 0.
		caption = (caption + 1) % txt.Length;
		writing = false;
	}

	IEnumerator SceneText()
	{
		Camera.main.orthographicSize = 4.3f;
		// Zooms from 4.3 to 5 in 0.01 steps every 0.05 s, about 70 steps or roughly 3.5 s; the
		// final assignment removes float drift.
		while (Camera.main.orthographicSize < 5f) {
			Camera.main.orthographicSize += 0.01f;
			yield return new WaitForSeconds(0.05f);
		}
		Camera.main.orthographicSize = 5f;
		yield return new WaitForSeconds(0.1f);
	}
	
	IEnumerator Scene0()
	{//INTRO
		while (true) {
			Camera.main.orthographicSize = 4.3f;
			while (Camera.main.orthographicSize < 5f) {
				Camera.main.orthographicSize += 0.01f;
				yield return new WaitForSeconds(0.1f);
			}
			Camera.main.orthographicSize = 5f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator Scene1()
	{
		yield return null;
	}

	IEnumerator Scene2()
	{
		yield return new WaitForSeconds(3.5f);
	}

	IEnumerator Scene5()
	{
		yield return new WaitForSeconds(0.5f);
	}

}
