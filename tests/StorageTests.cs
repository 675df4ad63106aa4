/*
 * Moves items between inventory and storage by click and shift-click and checks how storage pages
 * map to slot numbers. The second test shows that a droid in use is deactivated when it is stored.
 */
using UnityEngine;
using Xunit;

public class StorageTests : Scene
{
	[Fact]
	public void ItemsGoInAndOutOfStoragePagesByClickAndShiftClick()
	{
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		Item[] storage = Field<Item[]>(game, "storage");
		UseStation("Storage");
		Assert.True(game.menuStorage.activeSelf);

		// Page 1 starts at storage slot 30, so shift-clicking inventory slot 0 stores the droid
		// there.
		Click("page1");
		Engine.Hold("LeftShift");
		ClickSlot(0);
		Engine.Release("LeftShift");
		Engine.Run(1);
		Assert.Equal(0, inventory[0].id);
		Assert.Equal(1000, storage[30].id);	// the first slot of page 1

		// A plain click picks the item up from storage slot 30, and it is put down in slot 4 of
		// page 0.
		ClickSlot(0, "storage");
		Click("page0");
		ClickSlot(4, "storage");
		Assert.Equal(0, storage[30].id);
		Assert.Equal(1000, storage[4].id);
		Assert.Equal("i1000", game.storageIcon[4].GetComponent<Renderer>().material.name);

		Engine.Hold("LeftShift");
		// Shift-clicking a storage slot sends the item back to inventory slot 0.
		ClickSlot(4, "storage");
		Assert.Equal(0, storage[4].id);
		Assert.Equal(1000, inventory[0].id);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADroidSentOutAndThenShiftClickedIntoStorageIsCalledBack()
	{
		GameScript game = StartGame();
		DroidScript droid = game.droidManager.GetComponent<DroidManager>().droid[0].GetComponent<DroidScript>();
		Program.Do("mouse 600 300");
		// UseItem1 activates the droid in slot 0.
		Program.Do("press UseItem1");
		Assert.True(game.activated[0]);
		UseStation("Storage");
		Engine.Hold("LeftShift");
		ClickSlot(0);
		Assert.Equal(1000, Field<Item[]>(game, "storage")[0].id);
		Assert.False(game.activated[0]);
		Assert.False(Field<bool>(droid, "activated"));
		Assert.Empty(Engine.errors);
	}
}
