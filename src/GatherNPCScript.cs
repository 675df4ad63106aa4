/*
 * Runs one endless coroutine per ship-droid slot. On each gather it calls GameScript.GatherLoot,
 * plays the obj animation and, when not in an instance, plays a random droid sound. Higher slot
 * values wait less between gathers.
 */
using UnityEngine;
using System.Collections;

public class GatherNPCScript : MonoBehaviour {
	public GameObject obj;
	
	private GameScript gameScript;
	// Use this for initialization
	void Awake () {
		gameScript = (GameScript) Camera.main.gameObject.GetComponent("GameScript");
		for(int i=0;i<6;i++)
		{
			// The loop covers indices 0–5, so GameScript.shipDroid needs at least six entries.
			StartCoroutine(Gather(i));
		}
		
	}
	private IEnumerator Gather(int i)
	{
		while(true)
		{
			if(GameScript.shipDroid[i] > 0)
			{
				GatherLoot();
				// Random.Range(-3,4) on ints returns −3 to 3, which adds −1.5 to +1.5 s in
				// half-second steps to the GetWait base. A slot value of 3 therefore waits
				// 8.5–11.5 s.
				float wait = (0.5f * (Random.Range(-3,4))) + GetWait(GameScript.shipDroid[i]);
				yield return new WaitForSeconds(wait);
			}
			else
			{
				// Empty slots check again every 10 seconds.
				yield return new WaitForSeconds(10);
			}
		}
	}
	private float GetWait(int a)
	{
		float wait = 1;
		switch (a) {
		case 1:
			wait = 12;
			break;
		case 2:
			wait = 11;
			break;
		case 3:
			wait = 10;
			break;
		case 4:
			wait = 9;
			break;
		case 5:
			wait = 8;
			break;
		}
		return wait;
	}
	private void GatherLoot()
	{
		gameScript.GatherLoot();
		obj.GetComponent<Animation>().Play();
		if(!GameScript.inInstance)
		{
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/shipdroid" + Random.Range(0,3)),Menuu.soundLevel/10);
		}
	}
}
