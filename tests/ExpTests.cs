using System.Linq;
using UnityEngine;
using Xunit;

public class ExpTests : Scene
{
	// An orb as EnemyScript.DropEXP leaves it where the enemy died: exp/exp1 is worth 5 EXP.
	static GameObject DroppedOrb() { return (GameObject)Network.Instantiate(Resources.Load("exp/exp1"), new Vector3(3, 0, 0), Quaternion.identity, 0); }

	[Fact]
	public void OrbsWalkedIntoAddTheirExpAndTenExpLevelsUpWithTheTraitStats()
	{
		GameScript game = StartGame();
		int stat0 = GameScript.playerBaseStat[Menuu.curTrait0];
		GameObject orb = DroppedOrb();
		Engine.Call(orb, "OnTriggerEnter", MenuScript.player.GetComponent<Collider>());
		Engine.RunFor(0.3f);

		Program.Do("touch trigObj exp1(Clone)");
		Assert.Equal(5, Field<int>(game, "playerExp"));
		Assert.Contains(Engine.Objects, o => o.name == "txtGet2(Clone)");
		Assert.True(orb.transform.position.y < -490);	// sent out of the way (to -500) until it is destroyed
		Engine.RunFor(5);
		Assert.False(orb);

		DroppedOrb();
		Program.Do("touch trigObj exp1(Clone)");
		Assert.Equal(10, Field<int>(game, "playerExp"));
		Assert.Equal(2, GameScript.playerLevel);
		Assert.Equal(stat0 + 2, GameScript.playerBaseStat[Menuu.curTrait0]);
		Assert.Empty(Engine.errors);
	}
}
