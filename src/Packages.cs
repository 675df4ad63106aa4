/*
 * Five plain data holders, each bundling a damage value or id with a direction, target, burst
 * point or network player. Each constructor copies its parameters into public fields as given,
 * with no checks.
 */
using UnityEngine;
using System.Collections;

//the payloads that PlayerScript and GadgetScript send to the projectiles they spawn

public class Package2 {

	public Vector3 dir;
	public int dmg, id;

	public Package2(Vector3 dir, int dmg, int id){
		this.dir = dir;
		this.dmg = dmg;
		this.id = id;
	}
}

public class Package3 {

	public Vector3 target, burst;
	public int dmg;

	public Package3(Vector3 target, Vector3 burst, int dmg){
		this.target = target;
		this.burst = burst;
		this.dmg = dmg;
	}
}

public class Package4 {

	/// <summary>
	/// Package4 alone carries a NetworkPlayer, naming a connected peer alongside the id and damage.
	/// </summary>
	public int id, dmg;
	public NetworkPlayer player;

	public Package4(int id, int dmg, NetworkPlayer player){
		this.id = id;
		this.dmg = dmg;
		this.player = player;
	}
}

public class Package5 {

	public int dmg;
	public Vector3 dir;

	public Package5(int dmg, Vector3 dir){
		this.dmg = dmg;
		this.dir = dir;
	}
}

public class PackPlasma {

	public int dmg;
	public Vector3 target;

	public PackPlasma(int dmg, Vector3 target){
		this.dmg = dmg;
		this.target = target;
	}
}
