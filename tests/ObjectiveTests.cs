using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests : Scene
{
	// What the objective prefab would do on completion (its script is not in the project).
	class Objective : MonoBehaviour { public bool completed; void Complete() { completed = true; } }

	[Fact]
	public void HoldingStillAtAnObjectiveFillsTheBarAndCompletesIt()
	{
		GameScript game = StartGame();
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		GameObject obj = (GameObject)Network.Instantiate(Resources.Load("objective/objective1"), Vector3.zero, Quaternion.identity, 0);
		Objective objective = obj.AddComponent<Objective>();
		UseStation("objective1(Clone)");
		Assert.True(player.immobile);
		Assert.True(game.barImmobile.activeSelf);

		Engine.RunFor(2.5f);
		Assert.True(objective.completed);
		Assert.False(game.barImmobile.activeSelf);
		Assert.False(player.immobile);
		Assert.Null(PlayerScript.curInteractObj);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFifthWormEggCallsUrugorakDownOnThePlayer()
	{
		GameScript game = StartGame();
		GameScript.wormBossCounter = 5;
		game.WormBoss();
		Assert.Equal(-50, GameScript.wormBossCounter);
		GameObject boss = Engine.Objects.Single(o => o.name == "millipede(Clone)");
		Assert.Equal(MenuScript.player.transform.position.y + 50, boss.transform.position.y);
		Engine.RunFor(1);
		Assert.Equal("Lenny", game.txtTalkingName[0].text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADeathChestHitThreeTimesUnlocksTheRaceItHolds()
	{
		GameScript game = StartGame();
		Menuu.characterStat[5] = 10;
		MenuScript.player.SendMessage("TD", 99);
		Engine.RunFor(2.5f);
		int[,] loot = Field<int[,]>(game, "CHESTLOOT");
		int chest = Enumerable.Range(0, 6).First(i => loot[i, 0] == 3);
		Assert.True(game.lootChestObj[chest].activeSelf);

		Engine.pointed = new GameObject("p" + chest);
		for (int i = 0; i < 3; i++) { Engine.Press("Mouse0"); Engine.Run(2); }
		Engine.RunFor(0.5f);
		Assert.True(game.menuUnlocked.activeSelf);
		Assert.Equal("NEW RACE UNLOCKED", game.txtUnlockedType[0].text);
		Assert.Equal(1, PlayerPrefs.GetInt("uR3"));
		Assert.Empty(Engine.errors);
	}
}
