/*
 * Plays through a district that the teleporter generates from a fixed seed: holding an objective,
 * opening a chest, breaking worm eggs, and hitting a death chest after dying. District sets
 * Random's seed just before the teleport, so the same objects appear on every run. RunInto names
 * an object as NAME#k, so the bump command reaches that exact object among clones of the same
 * name. Counters in Menuu.characterStat are read before and after each action, so the checks hold
 * whatever the save started with.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests : Scene
{
	/// <summary>A district generated from a known seed, as the teleporter makes it.</summary>
	internal static GameScript District()
	{
		GameScript game = StartGame();
		// The seed is set after StartGame, right before the teleport, so the district is generated
		// from it on every run.
		Random.InitState(2);
		UseStation("Teleporter");
		// Three seconds let the district finish loading before the caller searches it.
		Engine.RunFor(3);
		return game;
	}

	[Fact]
	public void AnObjectiveHeldAtCompletesIsCountedAndGivesItsPlaceToABonusPortal()
	{
		GameScript game = District();
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		GameObject objective = Engine.Find("objective1(Clone)");
		// characterStat[3] counts completed objectives. It is taken first so the check is one more
		// than it.
		int counted = Menuu.characterStat[3];
		UseStation("objective1(Clone)");
		Assert.True(player.immobile);
		Assert.True(game.barImmobile.activeSelf);

		// About two and a half seconds of holding completes the objective and frees the player.
		Engine.RunFor(2.5f);
		Assert.Equal(1, GameScript.objectivesComplete);
		Assert.Equal(counted + 1, Menuu.characterStat[3]);
		Assert.False(objective);
		// The newest bonus portal sits at curBonusPortal - 1 in bonusPortals.
		GameObject portal = GameScript.bonusPortals[GameScript.curBonusPortal - 1];
		Assert.Equal("portal(Clone)", portal.name);
		Assert.Equal(SpawnerScript.curBiome, portal.GetComponent<PortalScript>().biome);
		Assert.False(game.barImmobile.activeSelf);
		Assert.False(player.immobile);
		Assert.Null(PlayerScript.curInteractObj);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChestOpenedWithUpDropsItsLootOnce()
	{
		District();
		GameObject chest = Engine.Find("chest(Clone)");
		int opened = Menuu.characterStat[8];
		UseStation("chest(Clone)");
		GameObject loot = Engine.Find("i(Clone)");
		Assert.Equal(chest.transform.position, loot.transform.position);
		Assert.Equal(opened + 1, Menuu.characterStat[8]);

		// After a second, Up on the opened chest again drops nothing and leaves the count
		// unchanged.
		Engine.RunFor(1);
		Program.Do("press Up");
		Assert.Single(Engine.Objects, o => o.name == "i(Clone)");
		Assert.Equal(opened + 1, Menuu.characterStat[8]);
		Assert.Empty(Engine.errors);
	}

	/// <summary>The player runs into the object: the example's `bump`, as NAME#k for one of several of that name.</summary>
	internal static void RunInto(GameObject obj)
	{
		// k is the 1-based place of obj among objects of its name. The third of three eggs gives k
		// = 3, so the command reads bump "NAME#3".
		int k = Engine.Objects.Where(o => o.name == obj.name).ToList().IndexOf(obj) + 1;
		Program.Do("bump \"" + obj.name + "#" + k + "\" \"player(Clone)\"");
	}

	[Fact]
	public void TheFifthWormEggBrokenCallsUrugorakDownOnThePlayer()
	{
		GameScript game = District();
		// The first five objects that carry an EggScript. The boss must not appear before the
		// fifth egg breaks.
		GameObject[] eggs = Engine.Objects.Where(o => Engine.Existing<EggScript>(o)).Take(5).ToArray();
		foreach (GameObject egg in eggs) {
			Assert.DoesNotContain(Engine.Objects, o => o.name == "millipede(Clone)");
			RunInto(egg);
			Assert.True(egg.GetComponent<EggScript>().dead);
		}
		GameObject boss = Engine.Objects.Single(o => o.name == "millipede(Clone)");
		// The boss appears 50 units above the player.
		Assert.Equal(MenuScript.player.transform.position.y + 50, boss.transform.position.y);
		Engine.RunFor(1);
		Assert.Equal("Lenny", game.txtTalkingName[0].text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADeathChestHitThreeTimesUnlocksTheRaceItHolds()
	{
		Random.InitState(3);   // a start whose one-in-four roll gives the chest
		Owns();
		Saved("0cS5", 10);   // ten ores mined
		GameScript game = StartGame();
		// Dying to a slimey brings up the six loot chests after a short wait.
		DeathTests.KilledBySlimey();
		Engine.RunFor(2.5f);
		// CHESTLOOT is private and read through Field. The chest whose row starts with 3 is the
		// one expected to unlock a race.
		int[,] loot = Field<int[,]>(game, "CHESTLOOT");
		int chest = Enumerable.Range(0, 6).First(i => loot[i, 0] == 3);
		Assert.True(game.lootChestObj[chest].activeSelf);

		// A chest is clicked by pointing at an object named p plus its index.
		Engine.pointed = new GameObject("p" + chest);
		// Three clicks, two frames apart, are the three hits.
		for (int i = 0; i < 3; i++) { Engine.Press("Mouse0"); Engine.Run(2); }
		Engine.RunFor(0.5f);
		Assert.True(game.menuUnlocked.activeSelf);
		Assert.Equal("NEW RACE UNLOCKED", game.txtUnlockedType[0].text);
		Assert.Equal(1, PlayerPrefs.GetInt("uR3"));
		Assert.Empty(Engine.errors);
	}
}
