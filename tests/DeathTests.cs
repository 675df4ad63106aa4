/*
 * The tests kill a saved character with two Slimey bumps, then check the score, the death menu and
 * what each of its buttons does to the save and to the next character. KilledBySlimey is shared
 * with the other tests here. The death menu appears about 2.5 seconds after death, so each test
 * waits that long before it clicks a menu button.
 */
using UnityEngine;
using Xunit;

public class DeathTests : Scene
{
	// A Slimey (attack 3) runs into the player twice, a second apart: enough for a character of 4 hp.
	internal static void KilledBySlimey()
	{
		Program.Do("spawn e/slimey");
		Program.Do("bump slimey(Clone) \"player(Clone)\"");
		// The first bump takes exactly the Slimey's 3 attack off full hp.
		Assert.Equal(GameScript.maxhp - 3, GameScript.hp);
		Program.Do("wait 1");
		Program.Do("bump slimey(Clone) \"player(Clone)\"");
	}

	[Fact]
	public void DamageToZeroHpShowsTheDeathMenuAndCloneStartsAgainOnTheShip()
	{
		Owns();
		Saved("0cS0", 2);   // two kills
		Saved("0cc1", 3);   // Strength I: +3 strength
		GameScript game = StartGame();
		KilledBySlimey();
		Assert.True(GameScript.dead);
		Assert.Equal(0, GameScript.hp);
		// Score: five per character stat but the second, 25 per level.
		Assert.Equal("Score: 35", game.txtScore[0].text);
		Engine.RunFor(2.5f);
		Assert.True(game.menuDeath.activeSelf);
		Assert.Equal("Starfarer has died.", game.txtDeathName[0].text);
		// The death menu's first stat shows the 2 kills saved above.
		Assert.Equal("2", game.txtDeathStat[0].text);
		// The save marks the character as gone as soon as it dies.
		Assert.Equal(0, PlayerPrefs.GetInt("0isChar"));

		Engine.pointed = new GameObject("bClone");
		Engine.Press("Mouse0");
		Engine.RunFor(3);
		Assert.False(GameScript.dead);
		Assert.False(game.menuDeath.activeSelf);
		Assert.True(GameScript.hp > 0);
		// The clone starts again with the sword in slot 36 and is marked as a character again,
		// while the saved chip that gave +3 strength is cleared.
		Assert.Equal(300, Field<Item[]>(game, "inventory")[36].id);
		Assert.Equal(1, PlayerPrefs.GetInt("0isChar"));
		Assert.Equal("1", game.txtPlayerStat[1].text);   // the clone's sword only
		Assert.Equal(0, PlayerPrefs.GetInt("0cc1"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MainMenuAfterDeathGoesBackToTheMenuWhichStartsANewCharacterWithoutTheDeadOnesItems()
	{
		Owns(7, 52, 500);
		Assert.Equal(52, Field<Item[]>(StartGame(), "inventory")[7].id);
		KilledBySlimey();
		Engine.RunFor(2.5f);
		Engine.pointed = new GameObject("bMainMenu");
		Engine.Press("Mouse0");
		Engine.RunFor(2);

		Assert.True(Menuu.newchar);
		Assert.False(GameScript.dead);
		// Level 1 is the scene that the menu loads.
		Assert.Equal(1, Application.loadedLevel);
		Item[] inventory = Field<Item[]>(Engine.Find("Main Camera").GetComponent<GameScript>(), "inventory");
		// The new character gets the starting sword but not the 500 of item 52 that the dead one
		// held in slot 7.
		Assert.Equal(300, inventory[36].id);
		Assert.Equal(0, inventory[7].id);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABonusChestOnTheDeathMenuAddsToTheScore()
	{
		Owns();
		Saved("0cS0", 200);   // 200 kills: a score of 1000 and more
		GameScript game = StartGame();
		Random.InitState(3);   // a death menu whose chests hold a bonus on top
		KilledBySlimey();
		Assert.True(GameScript.dead);
		// Substring(7) skips the seven characters of "Score: ".
		int score = int.Parse(game.txtScore[0].text.Substring(7));
		Assert.True(score >= 1000);
		Engine.RunFor(2.5f);
		int[,] loot = Field<int[,]>(game, "CHESTLOOT");
		int chest = 0;
		while (loot[chest, 0] != 9999) chest++;

		// The chest is clicked three times, and the score must rise by an amount from 100 to 999.
		for (int i = 0; i < 3; i++) Click("p" + chest);
		Assert.InRange(int.Parse(game.txtScore[0].text.Substring(7)), score + 100, score + 999);
		Assert.Empty(Engine.errors);
	}
}
