using UnityEngine;
using System.Collections;

//a worm egg of a district (obj/wormEgg1, obj/wormEgg2; isEgg): breaks when the player touches or hits it, and each one broken brings Urugorak closer (GameScript.WormBoss)
public class EggScript : EnemyScript {

	void Awake()
	{
		// 1 hp, no attack, 3 exp and 3 credits, so any single hit breaks the egg.
		Initialize(1, 0, 3, drops, 3);
	}

	[RPC]
	public new void Die()
	{
		base.Die();
		if (Network.isServer && hp <= 0) { // broken, not wiped with the district
			GameScript.wormBossCounter++;
			Camera.main.SendMessage("WormBoss");
		}
	}
}
