/*
 * Each frame, turns this object about z so its x axis points toward PlayerScript.missionTarget. A
 * target up and to the right at equal offsets gives 45 degrees.
 */
using UnityEngine;

public class TargetArrowScript : MonoBehaviour {
	
	Vector2 v;
	GameObject ar;

	Vector3 object_pos;
	Vector3 toTarget;
	float angle;

	void Update () {
		if(PlayerScript.missionTarget){
			toTarget = PlayerScript.missionTarget.position;
			object_pos = transform.position;
			toTarget.z = -20;
			toTarget.x = toTarget.x - object_pos.x;
			toTarget.y = toTarget.y - object_pos.y;
			angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler(0, 0, angle);
		}
	}
}
