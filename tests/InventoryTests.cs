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
}
