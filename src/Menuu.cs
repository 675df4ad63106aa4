/*
 * Holds the current character's settings and stats in static fields shared across scenes. On Awake
 * it reads the twelve race unlock flags from PlayerPrefs, then the character's name under keys
 * prefixed with the slot number curChar. An unused slot is claimed with the default name and
 * marked as a character, so the next Awake finds it.
 */
using UnityEngine;

public class Menuu : MonoBehaviour {
	public static float soundLevel;
	public static float musicLevel;
	public static int curChar;
	public static string curName;
	public static bool newchar;
	public static int curRace;
	public static int curVariant;
	public static int curUniform;
	public static int curAugment;
	public static int curClass;
	public static int curAllegiance;
	public static int curTrait0;
	public static int curTrait1;
	public static int[] raceStat = new int[6];
	public static int[] characterStat = new int[11];
	public static int[] unlockedRace = new int[12];
	public static bool menuFirst;

	void Awake(){
		menuFirst = true;
		for (int i = 0; i < 12; i++) {
			unlockedRace[i] = PlayerPrefs.GetInt("uR" + i);
		}
		if (PlayerPrefs.GetInt(curChar + "isChar") == 1) {
			newchar = false;
			curName = PlayerPrefs.GetString(curChar + "name");
		}
		else {
			newchar = true;
			curName = "Starfarer";
			PlayerPrefs.SetString(curChar + "name", curName);
			PlayerPrefs.SetInt(curChar + "isChar", 1);
		}
	}
}
