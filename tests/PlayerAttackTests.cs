/*
 * Checks combat: combat mode entered by a right click, a sword swing's timed hit box, a pistol
 * shot, two combat chips, and contact damage from a slimey. Fight and Swing wrap script commands
 * that point the mouse at a named enemy. Hits are made by touch or bump commands naming both
 * objects, so no test waits for physics to bring them together. Saved keys prepare the save with
 * the gear, chips and stats that each case needs.
 */
using UnityEngine;
using Xunit;

public class PlayerAttackTests : Scene
{
	/// <summary>Combat mode, entered with a right click on the enemy.</summary>
	internal static void Fight(string enemy) { Program.Do("rclick " + enemy); Program.Do("wait 0.5"); }
	/// <summary>A swing at the enemy whose body comes into the hit box while it is out.</summary>
	internal static void Swing(string enemy) { Program.Do("click " + enemy); Program.Do("wait 0.3"); Program.Do("touch attackCube " + enemy); }

	[Fact]
	public void InCombatModeAClickSwingsTheSwordAndItsHitBoxIsOutForAFifthOfASecond()
	{
		GameScript game = StartGame();
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		Assert.False(player.attackCube.activeSelf);
		Engine.Press("Mouse1");
		Engine.RunFor(0.5f);
		Assert.True(game.combatMode);

		Engine.Press("Mouse0");
		Engine.RunFor(0.1f);
		// Animation "3" is the swing.
		Assert.Equal("3", player.b.GetComponent<Animation>().playing);
		Assert.False(player.attackCube.activeSelf);
		// The hit box comes out 0.4 s after the click and is gone 0.2 s later, at 0.6 s.
		Engine.RunFor(0.3f);
		Assert.True(player.attackCube.activeSelf);
		Engine.RunFor(0.2f);
		Assert.False(player.attackCube.activeSelf);
		// The swing plays the equipped sword's sound, i300.
		Assert.Contains("i300", player.GetComponent<AudioSource>().played);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void APistolShotFliesWhereThePlayerPointsAndHitsTheEnemyItReaches()
	{
		Owns(36, 400, 1);
		Saved("0starting", 1);
		Saved("0pStat2", 9);   // the pistol in hand, 10 dexterity with it
		StartGame();
		GameObject player = MenuScript.player;
		// The slimey stands 8 units to the right, so the shot must fly along +x at the height it
		// started from.
		GameObject slimey = (GameObject)Network.Instantiate(Resources.Load("e/slimey"), player.transform.position + new Vector3(8, 0, 0), Quaternion.identity, 0);
		Fight("slimey(Clone)");
		Program.Do("click slimey(Clone)");
		Program.Do("wait 0.3");
		GameObject shot = Engine.Find("shot400(Clone)");
		Vector3 was = shot.transform.position;
		Engine.Run(1);
		Assert.True(shot.transform.position.x > was.x);
		// The shot's height holds to three decimals.
		Assert.Equal(was.y, shot.transform.position.y, 3);

		Program.Do("touch shot400(Clone) slimey(Clone)");
		// The hit leaves the slimey with 25 hp, and the shot is destroyed on contact.
		Assert.Equal(25, slimey.GetComponent<EnemyScript>().hp);
		Assert.False(shot);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheWardChipHealsThePlayerAndTheBubbleChipRaisesItsShield()
	{
		Owns();
		Saved("0hp", 1);
		Saved("0mana", 15);
		Saved("0cc1", 16);
		Saved("0cc2", 17);
		Saved("0pStat4", 11);
		Saved("0pStat5", 2);   // Ward and Bubble on the bar, 15 mana at most, 2 faith
		StartGame();
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		Fight("ground");

		// Ward heals the player from 1 hp to 3.
		Program.Do("press UseItem2");
		Assert.Equal(3, GameScript.hp);
		Assert.False(player.bubbleShield.activeSelf);
		Program.Do("wait 1");   // a chip casts again a tenth of a second after the last
		// Bubble spends all 15 mana and raises the shield.
		Program.Do("press UseItem3");
		Assert.Equal(0, GameScript.mana);
		Assert.True(player.bubbleShield.activeSelf);
		Network.Instantiate(Resources.Load("e/slimey"), player.transform.position + new Vector3(2, 0, 0), Quaternion.identity, 0);
		Program.Do("bump slimey(Clone) player(Clone)");
		Assert.Equal(2, GameScript.hp);   // the shield takes 2 of the slimey's 3, and breaks
		Assert.False(player.bubbleShield.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnEnemyThatRunsIntoThePlayerHurtsAndKnocksItAway()
	{
		GameScript game = StartGame();
		GameObject player = MenuScript.player;
		int hp = GameScript.hp;
		Network.Instantiate(Resources.Load("e/slimey"), player.transform.position + new Vector3(2, 0, 0), Quaternion.identity, 0);

		Engine.Hold("Right");
		Program.Do("bump slimey(Clone) player(Clone)");
		// Even with Right held, the bump sets x velocity to -25, away from the slimey on the
		// right.
		Assert.Equal(-25f, player.GetComponent<Rigidbody>().velocity.x);
		// The slimey deals 3, and a txt2 damage number appears.
		Assert.Equal(hp - 3, GameScript.hp);
		Assert.NotNull(Engine.Find("txt2(Clone)"));
		// 0.2 s later the held Right has the run speed of 9 back.
		Engine.RunFor(0.2f);
		Assert.Equal(9f, player.GetComponent<Rigidbody>().velocity.x);
	}
}
