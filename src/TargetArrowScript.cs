using UnityEngine;

public class TargetArrowScript : MonoBehaviour {
	
	Vector2 v;
	GameObject ar;

	Vector3 object_pos;
	Vector3 mouse_pos;
	float angle;

	void Update () {
		if(PlayerScript.missionTarget){
			mouse_pos = PlayerScript.missionTarget.position;
			object_pos = transform.position;
			mouse_pos.z = -20;
			mouse_pos.x = mouse_pos.x - object_pos.x;
			mouse_pos.y = mouse_pos.y - object_pos.y;
			angle = Mathf.Atan2(mouse_pos.y, mouse_pos.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler(0, 0, angle);
		}
	}
}
