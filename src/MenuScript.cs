/*
 * Starts single-player at once: it opens a local server on port 25000 and loads level 1, where it
 * spawns the networked player and asks the camera to set up droids. Any other level load destroys
 * it.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	public static GameObject player;
	public static GameObject playerAppearance;
	public static int playersReady;
	public static bool selectedMultiplayer;
	public static int lifetime;
	private float second;
	private bool playing;

	void Start(){
		SinglePlayer();
	}
	void SinglePlayer(){
		selectedMultiplayer = false;
		playing = true;
		DontDestroyOnLoad(gameObject);
		Network.InitializeServer(0, 25000, false);
		Application.LoadLevel(1);
	}
	void OnLevelWasLoaded(int level){
		if (level == 1) {
			player = (GameObject)Network.Instantiate(Resources.Load("player"), new Vector3(0, -4, 0), Quaternion.identity, 0);
			player.layer = 8;
			playerAppearance = player;
			Camera.main.SendMessage("InitializeDroids");
		}
		else if (playing) {
			Destroy(gameObject);
		}
	}
	void Update(){
		if (player) {
			second += Time.deltaTime;
			if (second >= 1) {
				// Subtracting keeps the leftover fraction, so 1.3 s leaves 0.3.
				second--;
				lifetime++;
			}
		}
	}
}
