using UnityEngine;
using Xunit;

public class InventoryTests : Scene
{
	[Fact]
	public void AddItemStacksOnTheSameIdAndWhatPasses9999LandsInAnotherSlot()
	{
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		GameObject drop = new GameObject("i(Clone)");
		game.SendMessage("AddItem", new Package(new Item(5, 9990, 0, 0, 0, new int[3]), drop));
		Assert.Equal(5, inventory[1].id);
		Assert.Equal(9990, inventory[1].q);

		game.SendMessage("AddItem", new Package(new Item(5, 20, 0, 0, 0, new int[3]), drop));
		Assert.Equal(9999, inventory[1].q);
		Assert.Equal(5, inventory[2].id);
		Assert.Equal(11, inventory[2].q);
		Assert.Equal("9999", game.txtQ[1].text);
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

		Engine.pointed = new GameObject("36") { tag = "inventory", layer = 16 };
		Engine.Run(1);
		Assert.True(game.hoverItem.activeSelf);
		Assert.Equal("Aetherblade", game.itemName.text);

		ClickSlot(36);
		Assert.Equal(300, Field<Item>(game, "holdingItem").id);
		Assert.Equal(0, inventory[36].id);
		Assert.Equal(0, GameScript.equippedIDs[0]);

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
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		game.SendMessage("AddItem", new Package(new Item(5, 10, 0, 0, 0, new int[3]), new GameObject("i(Clone)")));
		Engine.Press("Inventory");
		Engine.Run(2);

		ClickSlot(1, button: "Mouse1");
		Assert.Equal(5, inventory[1].q);
		Assert.Equal(5, Field<Item>(game, "holdingItem").q);

		ClickSlot(2, button: "Mouse1");
		Assert.Equal(5, inventory[2].id);
		Assert.Equal(1, inventory[2].q);
		Assert.Equal("4", game.holdingItemTxt.text);

		ClickSlot(1);
		Assert.Equal(9, inventory[1].q);
		Assert.Equal(0, Field<Item>(game, "holdingItem").id);
		Assert.False(game.holdingItemObj.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ClickingOffTheMenuDropsTheHeldItemIntoTheWorld()
	{
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Engine.Press("Inventory");
		Engine.Run(2);

		ClickSlot(0);
		Assert.Equal(1000, Field<Item>(game, "holdingItem").id);
		Click("dropZone", layer: 17);

		Assert.True(Engine.Find("i(Clone)"));
		Assert.Equal(0, Field<Item>(game, "holdingItem").id);
		Assert.Equal(0, inventory[0].id);
		Assert.False(game.holdingItemObj.activeSelf);
		Assert.Empty(Engine.errors);
	}
}
