using UnityEngine;
using Xunit;

public class SaveLoadTests : Scene
{
	[Fact]
	public void TheCharacterSavedByQuittingIsLoadedAtTheNextStart()
	{
		GameScript game = StartGame();
		game.SendMessage("AddItem", new Package(new Item(5, 3, 0, 0, 0, new int[3]), new GameObject("i(Clone)")));
		game.AddExp(7);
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
		Assert.Equal(1000, inventory[0].id);
		Assert.Equal(7, Field<int>(game, "playerExp"));
		Assert.Equal("3", game.txtQ[1].text);
		Assert.Empty(Engine.errors);
	}
}
