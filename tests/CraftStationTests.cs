/*
 * Each test walks the player into a crafting station and clicks through its menu, then reads the
 * craft slots, the held item and the unlock table from GameScript's fields. Owns takes triples of
 * slot, item id and quantity. Items move by a pair of clicks, one slot to pick up and one slot to
 * put down, and the result only appears once the craft button has been pressed enough times to
 * fill its bar.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 6: walking into a station, the alchemy and cooking stations (the emblem forge is in GameScriptCraftTests).</summary>
public class CraftStationTests : Scene
{
	[Fact]
	public void UpAtTheGearForgeOpensItLeavingClosesItAndUpElsewhereDoesNothing()
	{
		GameScript game = StartGame();
		// Up with no station nearby must leave the inventory closed.
		Program.Do("press Up");
		Assert.False(GameScript.inventoryOpen);

		UseStation("Gear Forge");
		Assert.True(GameScript.inventoryOpen);
		Assert.True(game.menuCraft.activeSelf);
		Assert.Equal("Gear Forge", game.txtCraftName[0].text);

		Program.Do("leave \"Gear Forge\" \"player(Clone)\"");
		Assert.False(GameScript.inventoryOpen);
		Assert.False(game.menuCraft.activeSelf);
		// After leaving, Up must not reopen the forge, because the player is no longer at it.
		Program.Do("wait 1");
		Program.Do("press Up");
		Assert.False(GameScript.inventoryOpen);
	}

	[Fact]
	public void AlchemyTurnsAPlantABugAndAMonsterPartIntoAPotionAndUnlocksItsRecipeThatTheBookQuickCrafts()
	{
		// Slots 1 to 3 hold two each of items 11, 21 and 31: a plant, a bug and a monster part.
		Owns(1, 11, 2, 2, 21, 2, 3, 31, 2);
		GameScript game = StartGame();
		Item[] craft = Field<Item[]>(game, "craft");
		UseStation("Alchemy Station");
		Assert.Equal("Alchemy Station", game.txtCraftName[0].text);

		for (int i = 0; i < 3; i++) {
			ClickSlot(i + 1);         // inventory slots 1-3
			ClickSlot(i, "craft");    // onto the craft slots
		}
		Assert.Equal(new[] { 11, 21, 31 }, new[] { craft[0].id, craft[1].id, craft[2].id });
		// One press does not finish a craft, so the button is pressed until slot 3 holds a result,
		// with 12 presses at most.
		for (int i = 0; i < 12 && craft[3].id == 0; i++) Click("bCraftAlch");

		Assert.Equal(60, craft[3].id);
		Assert.InRange(craft[3].q, 1, 3);
		// Each stack of 2 went into the craft slots whole and one of each was used, leaving 1; the
		// book's quick-craft then uses that last one, which is why 0 is checked below.
		Assert.Equal(1, craft[0].q);
		Assert.Equal(1, Field<int[,]>(game, "recipeUnlocked1")[0, 0]);

		Click("bRecipe");   // the book shows the recipe and quick-crafts it from the parts left in the craft slots
		Assert.True(game.menuRecipe.activeSelf);
		Assert.Equal("Health & Mana Recipes", game.txtRecipeName[0].text);
		Click("0", "recipe", 16);
		Assert.Equal(60, Field<Item>(game, "holdingItem").id);
		Assert.Equal(0, craft[0].q);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EachQuickCraftOfAnUnlockedPotionAddsToTheHeldPotions()
	{
		Owns(1, 60, 1, 2, 11, 9, 3, 21, 9, 4, 31, 9);
		Saved("1p0r0", 1);   // the first alchemy recipe unlocked
		GameScript game = StartGame();
		// A fixed seed makes the quantity of each quick-craft the same on every run.
		Random.InitState(1);
		UseStation("Alchemy Station");
		// Takes the potion from slot 1 into the hand, so each quick-craft result is added to it.
		ClickSlot(1);
		for (int i = 0; i < 8; i++) {
			int held = Field<Item>(game, "holdingItem").q;
			Click("0", "recipe", 16);
			// With the craft slots empty, the parts come from the inventory: slot 2 starts at 9
			// and drops to 8 after the first craft and to 1 after the eighth.
			Assert.Equal(8 - i, Field<Item[]>(game, "inventory")[2].q);
			Assert.True(Field<Item>(game, "holdingItem").q > held);
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AlchemyRefusesAPartOfAnotherTier()
	{
		// Item 22 belongs to a different tier than item 11, so the second placement must be
		// refused and the part must stay in the hand.
		Owns(1, 11, 1, 2, 22, 1);
		GameScript game = StartGame();
		Item[] craft = Field<Item[]>(game, "craft");
		UseStation("Alchemy Station");
		ClickSlot(1);
		ClickSlot(0, "craft");
		ClickSlot(2);
		ClickSlot(1, "craft");

		Assert.Equal(0, craft[1].id);
		Assert.Equal(22, Field<Item>(game, "holdingItem").id);
		Assert.NotNull(Engine.Find("txtError(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheCookingStationOpensTheInventoryForCooking()
	{
		GameScript game = StartGame();
		UseStation("Cooking Station");
		// The cooking station sets craft type 2 and opens the main inventory instead of a craft
		// menu of its own.
		Assert.Equal(2, Field<int>(game, "craftType"));
		Assert.True(game.inventoryMain.activeSelf);
		Assert.True(GameScript.inventoryOpen);
		Assert.Empty(Engine.errors);
	}
}
