using System.Linq;
using UnityEngine;
using Xunit;

public class GatheringTests : Scene
{
	[Fact]
	public void TheShipDroidFillsTheGatherStorageOverTime()
	{
		GameScript game = StartGame();
		Item[] gathered = Field<Item[]>(game, "gatherStorage");
		new GameObject("gatherNPC").AddComponent<GatherNPCScript>();	// the ship's gatherer, as the example's `spawn GatherNPCScript`
		Engine.Run(1);
		Assert.Equal(1, gathered.Sum(i => i.q));

		Engine.RunFor(14);	// a level-1 droid gathers every 12 s, give or take 1.5
		Assert.Equal(2, gathered.Sum(i => i.q));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void UpgradingAShipDroidCostsCreditsAndIsRefusedWhenShort()
	{
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		game.SendMessage("Gather");	// what PlayerScript calls at the gather terminal

		ClickSlot(0, "sd");
		Assert.Equal("Not enough Credits!", Engine.Find("txtError(Clone)").GetComponent<TextGet>().txt[0].text);
		Assert.Equal(1, GameScript.shipDroid[0]);

		game.SendMessage("AddItem", new Package(new Item(52, 600, 0, 0, 0, new int[3]), new GameObject("i(Clone)")));
		ClickSlot(0, "sd");
		Assert.Equal(2, GameScript.shipDroid[0]);
		Assert.Equal(100, inventory[1].q);	// level 2 costs 500
		Assert.Equal("sd2", game.shipDroidIcon[0].GetComponent<Renderer>().material.name);
		Assert.Empty(Engine.errors);
	}
}
