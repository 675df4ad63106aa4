/*
 * The tests open the inventory and move items with left and right clicks and drops, then check the
 * slots, the held item, equipment and the error texts. Picking up a dropped item is done by
 * touching its pickup trigger, and that pickup either merges into a matching stack or fills the
 * first free slot, or leaves the item on the ground when there is no room.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : Scene
{
	[Fact]
	public void ADroppedStackWalkedIntoJoinsItsStackAndWhatPasses9999LandsInTheFirstFreeSlot()
	{
		// Slot 1 holds 9990 of item 5 and slot 3 holds 20 more.
		Owns(1, 5, 9990, 3, 5, 20);
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);
		ClickSlot(3);
		Click("dropZone", layer: 17);
		Assert.Equal(0, inventory[3].id);

		Program.Do("touch trigObj i(Clone)");
		// Of the 20 picked up, 9 fill slot 1 to 9999 and the other 11 go to slot 2.
		Assert.Equal(9999, inventory[1].q);
		Assert.Equal(5, inventory[2].id);
		Assert.Equal(11, inventory[2].q);
		Assert.Equal(0, inventory[3].id);
		Assert.Equal("9999", game.txtQ[1].text);
		Assert.Null(Engine.Find("i(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheSwordHoversUnequipsAndIsRefusedInTheHelmetSlotWithAnErrorText()
	{
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");

		Engine.Press("Inventory");
		Engine.Run(2);
		Assert.True(GameScript.inventoryOpen);
		Assert.True(game.inventoryMain.activeSelf);

		// Pointing at slot 36 for a frame shows the sword's name in the hover panel.
		Engine.pointed = new GameObject("36") { tag = "inventory", layer = 16 };
		Engine.Run(1);
		Assert.True(game.hoverItem.activeSelf);
		Assert.Equal("Aetherblade", game.itemName.text);

		ClickSlot(36);
		Assert.Equal(300, Field<Item>(game, "holdingItem").id);
		Assert.Equal(0, inventory[36].id);
		// Taking the sword out of slot 36 unequips it.
		Assert.Equal(0, GameScript.equippedIDs[0]);

		// Slot 37 refuses the sword with an error, and it stays in the hand.
		ClickSlot(37);
		Assert.Equal("Cannot place that there!", Engine.Find("txtError(Clone)").GetComponent<TextGet>().txt[0].text);
		Assert.Equal(0, inventory[37].id);
		Assert.Equal(300, Field<Item>(game, "holdingItem").id);

		ClickSlot(36);
		Assert.Equal(300, inventory[36].id);
		Assert.Equal(300, GameScript.equippedIDs[0]);
		Assert.False(game.holdingItemObj.activeSelf);

		Engine.Press("Cancel");
		Engine.Run(2);
		Assert.False(GameScript.inventoryOpen);
		Assert.False(game.inventoryMain.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RightClickSplitsAStackAndPlacesOneAndAClickCombinesTheRestBack()
	{
		Owns(1, 5, 10);
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);

		// A right click takes half of the 10, leaving 5 in the slot.
		ClickSlot(1, button: "Mouse1");
		Assert.Equal(5, inventory[1].q);
		Assert.Equal(5, Field<Item>(game, "holdingItem").q);

		// A right click on an empty slot sets down one, leaving 4 in the hand.
		ClickSlot(2, button: "Mouse1");
		Assert.Equal(5, inventory[2].id);
		Assert.Equal(1, inventory[2].q);
		Assert.Equal("4", game.holdingItemTxt.text);

		// A left click on the stack merges the 4 back: 5 + 4 = 9.
		ClickSlot(1);
		Assert.Equal(9, inventory[1].q);
		Assert.Equal(0, Field<Item>(game, "holdingItem").id);
		Assert.False(game.holdingItemObj.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnItemDroppedOffTheMenuLiesThereUntilWalkedIntoAndLandsInTheFirstFreeSlot()
	{
		Owns(2, 301, 1);
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);

		ClickSlot(2);
		Assert.Equal(301, Field<Item>(game, "holdingItem").id);
		Click("dropZone", layer: 17);

		GameObject drop = Engine.Find("i(Clone)");
		Assert.Equal("i301", drop.GetComponent<Renderer>().material.name);
		Assert.Equal(0, Field<Item>(game, "holdingItem").id);
		Assert.Equal(0, inventory[2].id);
		Assert.False(game.holdingItemObj.activeSelf);

		Program.Do("touch trigObj i(Clone)");
		// The pickup lands in slot 1, not in its old slot 2.
		Assert.Equal(301, inventory[1].id);
		Assert.Equal(0, inventory[2].id);
		Assert.False(drop);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WithTheInventoryFullADroppedItemStaysOnTheGroundUntilASlotIsFree()
	{
		// Slots 2 to 35 each hold one item 301, and slot 1 holds 2 of item 5.
		Owns(Enumerable.Range(2, 34).SelectMany(slot => new[] { slot, 301, 1 }).Concat(new[] { 1, 5, 2 }).ToArray());
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);
		ClickSlot(35);
		Click("dropZone", layer: 17);
		// The drop from slot 35 frees that slot, and the single item 5 set down there fills it
		// again, leaving no free slot.
		ClickSlot(1, button: "Mouse1");   // half the stack fills the last free slot
		ClickSlot(35);

		Program.Do("touch trigObj i(Clone)");
		Assert.True(Engine.Find("i(Clone)"));
		Assert.Equal(5, inventory[35].id);

		// Leaving the trigger makes the next touch a fresh entry.
		Program.Do("leave trigObj i(Clone)");
		ClickSlot(35);
		// Putting item 5 back onto its stack frees slot 35, so the next pickup lands there.
		ClickSlot(1);
		Program.Do("touch trigObj i(Clone)");
		Assert.Equal(301, inventory[35].id);
		Assert.Null(Engine.Find("i(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AFourthDroidIsRefusedOnAHotbarSlotThatHoldsAnotherItemAndSwapsForADroid()
	{
		Owns(1, 1001, 1, 2, 1000, 1, 3, 60, 1, 7, 1002, 1);   // with the starting droid, three on the hotbar
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);

		ClickSlot(7);
		// Slot 3 holds a potion, so the fourth droid is refused there and stays in the hand.
		ClickSlot(3);
		Assert.Equal(60, inventory[3].id);
		Assert.Equal(1002, Field<Item>(game, "holdingItem").id);

		// Setting it down on the droid in slot 1 swaps the two, and the count stays at 3.
		ClickSlot(1);
		Assert.Equal(1002, inventory[1].id);
		Assert.Equal(1001, Field<Item>(game, "holdingItem").id);
		Assert.Equal(3, Field<int>(game, "droidCount"));
		Assert.Empty(Engine.errors);
	}
}
