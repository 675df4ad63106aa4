/*
 * The tests press the hotbar keys and check what the item in the matching inventory slot does: a
 * potion heals and is used up, a box drops an item, and the droid is sent out and called back.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 7: the hotbar keys use what lies in inventory slots 0-5.</summary>
public class HotbarTests : Scene
{
	[Fact]
	public void APotionHealsAndIsUsedUpOneAtATimeAndABoxDropsAnItem()
	{
		// A potion stack of 3 in slot 1 and 2 boxes in slot 2, with the character saved at 1 hp.
		Owns(1, 60, 3, 2, 54, 2);
		Saved("0hp", 1);
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Assert.Equal(60, inventory[1].id);

		// UseItem2 uses slot 1, because UseItem1 is slot 0.
		Engine.Press("UseItem2");
		Engine.RunFor(0.8f);
		// The potion heals 2, from 1 hp to 3.
		Assert.Equal(3, GameScript.hp);
		Assert.Equal(2, inventory[1].q);
		Assert.Equal("3/" + GameScript.maxhp, game.txtHP[0].text);

		Engine.Press("UseItem3");
		Engine.RunFor(0.8f);
		Assert.Equal(1, inventory[2].q);
		Assert.NotNull(Engine.Find("i(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheDroidSlotSendsTheDroidOutAndCallsItBack()
	{
		GameScript game = StartGame();
		Assert.Equal(1000, Field<Item[]>(game, "inventory")[0].id);   // the starting droid

		Engine.Press("UseItem1");
		Engine.Run(2);
		Assert.True(game.activated[0]);
		Assert.NotNull(Engine.Find("target(Clone)"));

		// A second press of the same key calls the droid back.
		Engine.Press("UseItem1");
		Engine.Run(2);
		Assert.False(game.activated[0]);
		Assert.Empty(Engine.errors);
	}
}
