using System.Linq;
using UnityEngine;
using Xunit;

public class ExpTests : Scene
{
	[Fact]
	public void AnOrbPickedUpAddsItsExpAndTenExpLevelsUpWithTheTraitStats()
	{
		GameScript game = StartGame();
		int stat0 = GameScript.playerBaseStat[Menuu.curTrait0];
		GameObject orb = (GameObject)Network.Instantiate(Resources.Load("exp/exp2"), new Vector3(3, 0, 0), Quaternion.identity, 0);
		Engine.Call(orb, "OnTriggerEnter", MenuScript.player.GetComponent<Collider>());
		Engine.RunFor(0.3f);

		game.PickUpItem(orb);
		Assert.Equal(10, Field<int>(game, "playerExp"));
		Assert.Equal(2, GameScript.playerLevel);
		Assert.Equal(stat0 + 2, GameScript.playerBaseStat[Menuu.curTrait0]);
		Assert.Contains(Engine.Objects, o => o.name == "txtGet2(Clone)");
		Assert.Equal(new Vector3(-100, -500, 0), orb.transform.position);
		Engine.RunFor(5);
		Assert.False(orb);
		Assert.Empty(Engine.errors);
	}
}
