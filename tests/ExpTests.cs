using UnityEngine;
using Xunit;

public class ExpTests : Scene
{
	[Fact]
	public void TheOrbsOfAKillWalkedIntoAddTheirExpAndTenExpLevelsUpWithTheTraitStats()
	{
		Owns();
		Saved("0pStat1", 20);   // 20 strength: two swings kill a Slimey, which drops 12 EXP as a 10 and two 1s
		GameScript game = StartGame();
		int stat0 = GameScript.playerBaseStat[Menuu.curTrait0];
		// The slimey is spawned directly as a network object, 5 units right of the player.
		Network.Instantiate(Resources.Load("e/slimey"), MenuScript.player.transform.position + new Vector3(5, 0, 0), Quaternion.identity, 0);
		PlayerAttackTests.Fight("slimey(Clone)");
		PlayerAttackTests.Swing("slimey(Clone)");
		Program.Do("wait 0.5");
		PlayerAttackTests.Swing("slimey(Clone)");

		// The orb named exp2 is worth 10.
		GameObject orb = Engine.Find("exp2(Clone)");
		GameObject up = game.statUp[Menuu.curTrait0].GetComponent<StatUp>().up;
		Assert.False(up.activeSelf);
		Program.Do("touch trigObj exp2(Clone)");
		// 10 EXP reaches the first cap of 10, giving level 2 and raising the trait stat by 2.
		Assert.Equal(10, Field<int>(game, "playerExp"));
		Assert.Equal(2, GameScript.playerLevel);
		Assert.Equal(stat0 + 2, GameScript.playerBaseStat[Menuu.curTrait0]);
		Assert.True(up.activeSelf);	// the trait's banner rises, and after 2.5 s goes down again
		Assert.Equal(1, up.GetComponent<Animation>()["up"].speed);
		Assert.Contains(Engine.Objects, o => o.name == "txtGet2(Clone)");
		Assert.True(orb.transform.position.y < -490);	// sent out of the way (to -500) until it is destroyed
		// An orb already taken gives nothing a second time.
		Program.Do("touch trigObj exp2(Clone)");
		Assert.Equal(10, Field<int>(game, "playerExp"));
		Engine.RunFor(2.5f);
		// After 2.5 seconds the banner animation runs backwards.
		Assert.Equal(-1, up.GetComponent<Animation>()["up"].speed);
		Assert.True(up.activeSelf);
		Engine.RunFor(2.5f);
		Assert.False(up.activeSelf);
		Assert.False(orb);

		// The orb named exp0 is worth 1: 10 + 1 = 11.
		Program.Do("touch trigObj exp0(Clone)");
		Assert.Equal(11, Field<int>(game, "playerExp"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OneOrbThatCrossesTwoCapsGivesBothLevelUpsStats()
	{
		Owns();
		// The character starts with 9 EXP, so the 15 orb brings it to 24.
		Saved("0exp", 9);
		Saved("0pStat1", 80);   // one swing kills a Shroomy, which drops 20 EXP as a 15 and a 5
		GameScript game = StartGame();
		int stats = 0;
		foreach (int stat in GameScript.playerBaseStat) stats += stat;
		Program.Do("spawn e/shroomy2 5 -4");
		PlayerAttackTests.Fight("shroomy2(Clone)");
		PlayerAttackTests.Swing("shroomy2(Clone)");
		Program.Do("touch trigObj exp3(Clone)");   // 24 EXP: past 10 and 22
		Assert.Equal(3, GameScript.playerLevel);
		foreach (int stat in GameScript.playerBaseStat) stats -= stat;
		Assert.Equal(-3, stats);   // level 2 raises both traits, level 3 one stat
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PastLevelFiveEachCapGrowsByTheSmallerFactorOfItsBand()
	{
		Owns();
		Saved("0exp", 220);
		StartGame();
		Program.Do("press Inventory");
		Assert.Equal(6, GameScript.playerLevel);   // caps 10, 22, 48, 105, then 105·1.05 + 105 = 215
		// The next cap is 215 × 1.05 + 215 = 440.75, shown as 440.
		Assert.Equal("EXP: 220/440", Engine.Find("txtEXP[0]").GetComponent<TextMesh>().text);
	}
}
