/*
 * Each test saves a character, starts the game and drives it through combat mode or the chip menu,
 * then reads the outcome from GameScript's static and private fields and from the player's
 * objects. The Saved and Owns calls must come before StartGame, because the started game loads
 * from what they stored. The chip array and the mana text are read back after each step, so every
 * assert sees the state that the step before it left.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 8: combat mode, its skills, the chip menu and the stats that chips give.</summary>
public class CombatChipTests : Scene
{
	[Fact]
	public void RightClickEntersCombatModeWhereTheHotbarCastsTheChipsSkill()
	{
		Owns();
		// Mana starts at 10 and one cast costs 5, so the 5 checked below shows that the second
		// press cast nothing.
		Saved("0pStat4", 6);   // six intelligence: 10 mana at most, all of it left
		Saved("0mana", 10);
		GameScript game = StartGame();

		Engine.Press("Mouse1");
		Engine.RunFor(0.5f);
		Assert.True(game.combatMode);
		Assert.True(game.skillBar.activeSelf);

		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		Engine.Press("UseItem1");   // chip 1, Swiftness: 5 mana, +7 speed for 15 seconds
		Engine.Run(2);
		Engine.Press("UseItem1");   // too soon to cast again
		Engine.Run(2);
		Assert.Equal(5, GameScript.mana);
		Assert.NotNull(Engine.Find("txtSkill(Clone)"));
		Assert.True(player.swiftness.activeSelf);
		// Right stays held from here to the end of the test, so each later speed check is a full
		// run to the right.
		Engine.Hold("Right");
		Engine.Run(2);
		Assert.Equal(16f, player.GetComponent<Rigidbody>().velocity.x);

		Engine.Press("Cancel");
		Engine.RunFor(0.5f);
		Assert.False(game.combatMode);
		Assert.False(game.skillBar.activeSelf);
		// Leaving combat mode does not end the buff, so the speed still includes it until the 15
		// seconds have run out.
		Engine.RunFor(15f);
		// 16 with Swiftness and 9 without it: the difference is the chip's +7.
		Assert.Equal(9f, player.GetComponent<Rigidbody>().velocity.x);
		Assert.False(player.swiftness.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChipMovedOutOfTheBarInTheChipMenuNoLongerGivesItsStatAndADroppedOneIsWalkedIntoTheChipList()
	{
		Owns();
		Saved("0cc1", 6);   // +3 Intelligence
		GameScript game = StartGame();
		// The array is read once and kept, so the asserts below see the game's later writes to the
		// same array.
		int[] chips = Field<int[]>(game, "combatChips");
		int maxmana = GameScript.maxmana;
		Assert.Equal(6, chips[1]);
		UseStation("Chip Terminal");
		Assert.True(game.menuCombat.activeSelf);

		// Picks up the chip in slot 1 and sets it down in slot 6, where its +3 Intelligence no
		// longer counts toward maximum mana.
		foreach (string slot in new[] { "1", "6" }) {
			Engine.pointed = new GameObject(slot) { tag = "combat", layer = 16 };
			Engine.Press("Mouse0");
			Engine.Run(2);
		}
		Assert.Equal(0, chips[1]);
		Assert.Equal(6, chips[6]);
		// maxmana was read before the move, so the shown maximum should be that value minus the
		// chip's 3.
		Assert.Equal(GameScript.mana + "/" + (maxmana - 3), game.txtMana[0].text);

		ClickSlot(6, "combat");
		Click("dropZone", layer: 17);
		Assert.Equal(0, chips[6]);
		Assert.Equal("cc6", Engine.Find("i(Clone)").GetComponent<Renderer>().material.name);
		// Walking into the dropped chip puts it back in slot 1, and the shown maximum gets its 3
		// back.
		Program.Do("touch trigObj i(Clone)");
		Assert.Equal(6, chips[1]);
		Assert.Null(Engine.Find("i(Clone)"));
		Assert.Equal(GameScript.mana + "/" + maxmana, game.txtMana[0].text);
		Assert.Empty(Engine.errors);
	}
}
