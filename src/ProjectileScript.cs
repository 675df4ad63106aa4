using UnityEngine;
using System.Collections;

//the shots of the player's weapons, chips and gadget, and the enemies' shots: each flies along its direction or
//toward its target for two seconds. A player's shot hits the first enemy it enters and goes; an enemy's shot
//(EnemySet) hurts and knocks back the player it enters, as an enemy's body does, and goes
public class ProjectileScript : MonoBehaviour {
	public float speed = 30.0f;
	public int dmg;
	private bool enemyShot;
	private Vector3 dir;
	private Transform t;

	void Awake(){
		t = transform;
	}
	void Update(){
		t.Translate(dir*speed*Time.deltaTime);
	}
	void Fly(Vector3 d,int damage){
		// z is dropped so the shot stays in the play plane, and the length is normalized so only
		// speed sets the pace; a zero vector stays zero and the shot hangs in place
		dir = new Vector3(d.x,d.y,0);
		dir.Normalize();
		dmg = damage;
		// every shot goes after two seconds, hit or not
		Destroy(gameObject,2.0f);
	}
	void Set(Package2 p){
		Fly(p.dir,p.dmg);
	}
	void Set2(Package3 p){
		Fly(p.target+p.burst-t.position,p.dmg);
	}
	void Plasma2(PackPlasma p){
		Fly(p.target-t.position,p.dmg);
	}
	void Set5(Package5 p){
		Fly(p.dir,p.dmg);
	}
	[RPC]
	void SetNetworked(int d,int id,Vector3 v){
		Fly(v,d);
	}
	[RPC]
	void SetStaff(int d,NetworkPlayer p){
		//a staff's bolt goes where its caster points
		if (p == Network.player){
			Fly(Camera.main.ScreenToWorldPoint(Input.mousePosition)-t.position,d);
		}
	}
	void EnemySet(Vector3 target){
		enemyShot = true;
		Fly(target-t.position,dmg);
	}
	void OnTriggerEnter(Collider c){
		GameObject g = c.gameObject;
		if (enemyShot){
			// an enemy's shot goes only when it hurts the local player
			if (HitPlayer(g,dmg,t.position.x)){
				Destroy(gameObject);
			}
		}
		else if (g.layer != 8 && g.layer != 26){
			// the shot's x goes along so the struck one knows which side the hit came from
			g.SendMessage("TD",new float[]{dmg,t.position.x},SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
	//an enemy's shot or a hazard's ball that runs into the local player hurts it and knocks it back from x
	public static bool HitPlayer(GameObject g,int dmg,float x){
		// only the machine owning that player hurts it, so each hit lands once
		if (g.layer == 8 && g.GetComponent<NetworkView>().isMine){
			g.SendMessage("TD",dmg);
			g.SendMessage("K",x);
			return true;
		}
		return false;
	}
}
