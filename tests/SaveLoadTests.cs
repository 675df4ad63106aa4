/*
 * Checks that a character saved by quitting from the pause menu, or by closing the application,
 * loads again at the next StartGame after Engine.Reset, with its slots, experience and hp.
 */
using UnityEngine;
using Xunit;

public class SaveLoadTests : Scene
{
	[Fact]
	public void TheCharacterSavedByQuittingIsLoadedAtTheNextStart()
	{
		Owns(2, 5, 3, 3, 50, 1);   // and a Glob of Aether in hotbar slot 4
		Random.InitState(1);
		GameScript game = StartGame();
		Engine.Press("Inventory"); Engine.Run(2);
		// Picking up slot 2 and dropping it on slot 1 moves the 3 of item 5 and empties slot 2.
		ClickSlot(2);
		ClickSlot(1);
		Engine.Press("Inventory"); Engine.Run(2);
		// Using the Glob makes playerExp nonzero, so the saved value can be told apart after
		// loading.
		Engine.Press("UseItem4"); Engine.RunFor(1);
		int exp = Field<int>(game, "playerExp");
		Assert.NotEqual(0, exp);
		Engine.Press("Cancel"); Engine.Run(2);
		Engine.pointed = new GameObject("bQuit");
		Engine.Press("Mouse0"); Engine.Run(2);
		Engine.RunFor(1);

		Engine.Reset();
		game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Assert.False(Menuu.newchar);
		Assert.Equal(5, inventory[1].id);
		Assert.Equal(3, inventory[1].q);
		Assert.Equal(0, inventory[2].id);
		Assert.Equal(1000, inventory[0].id);
		Assert.Equal(exp, Field<int>(game, "playerExp"));
		Assert.Equal("3", game.txtQ[1].text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ClosingTheApplicationInGameSavesTheCharacter()
	{
		// The script opens the inventory, swaps slots 0 and 1 and closes the application, so the
		// droid (1000) moves to slot 1.
		Program.Run(new System.IO.StringReader("press Inventory\nclick 0 inventory 16\nclick 1 inventory 16\nquit"));

		Engine.Reset();
		Item[] inventory = Field<Item[]>(StartGame(), "inventory");
		Assert.Equal(0, inventory[0].id);
		Assert.Equal(1000, inventory[1].id);
		Assert.Equal(4, GameScript.hp);
		Assert.Empty(Engine.errors);
	}
}
