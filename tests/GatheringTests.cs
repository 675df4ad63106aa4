/*
 * The tests start a game and check the ship droid's gathering over time and its upgrades at the
 * Gather Terminal, including the credit cost of each level and a refusal when credits are short.
 */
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
		// The gather storage starts with one item in total.
		Assert.Equal(1, gathered.Sum(i => i.q));

		Engine.RunFor(14);	// a level-1 droid gathers every 12 s, give or take 1.5
		// 14 seconds passes the latest first gather at 13.5 and falls short of the 21 that two
		// gathers need at the least.
		Assert.Equal(2, gathered.Sum(i => i.q));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void UpgradingAShipDroidCostsCreditsAndIsRefusedWhenShort()
	{
		Owns(1, 52, 600);
		GameScript game = StartGame();
		Item[] inventory = Field<Item[]>(game, "inventory");
		UseStation("Gather Terminal");

		// Clicking the droid's slot upgrades it, paid from the 600 of item 52 in slot 1.
		ClickSlot(0, "sd");
		Assert.Equal(2, GameScript.shipDroid[0]);
		Assert.Equal(100, inventory[1].q);	// level 2 costs 500
		Assert.Equal("sd2", game.shipDroidIcon[0].GetComponent<Renderer>().material.name);

		ClickSlot(0, "sd");	// level 3 costs 1000
		// 1000 for level 3 is more than the 100 left, so the upgrade is refused and the droid
		// stays at level 2.
		Assert.Equal("Not enough Credits!", Engine.Find("txtError(Clone)").GetComponent<TextGet>().txt[0].text);
		Assert.Equal(2, GameScript.shipDroid[0]);
		Assert.Empty(Engine.errors);
	}
}
