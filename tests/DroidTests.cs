using UnityEngine;
using Xunit;

public class DroidTests : Scene
{
	// The player's droids as its prefab holds them: a DroidManager over droid0–5, each droid carrying DroidScript
	// with the player it follows.
	static DroidManager Droids(GameScript game)
	{
		DroidManager dm = game.droidManager.AddComponent<DroidManager>();
		dm.droid = game.droid;
		foreach (GameObject d in game.droid) d.AddComponent<DroidScript>().player = MenuScript.player.transform;
		return dm;
	}

	[Fact]
	public void MovingTheDroidToSlot2ShowsDroid2InItsLookAndGivesItItsStats()
	{
		GameScript game = StartGame();
		DroidManager dm = Droids(game);
		Engine.Press("Inventory"); Engine.Run(2);
		InventoryTests.Click("0");
		Assert.False(dm.droid[0].activeSelf);
		Assert.Equal(dm.transform, dm.droid[0].transform.parent);

		InventoryTests.Click("1");
		Assert.True(dm.droid[1].activeSelf);
		Assert.Null(dm.droid[1].transform.parent);
		Assert.Equal("d0h", dm.droidHead[1].GetComponent<Renderer>().material.name);
		Assert.Equal("d0b", dm.droidBody[1].GetComponent<Renderer>().material.name);
		Assert.Equal(1, dm.droid[1].GetComponent<DroidScript>().miningLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AUsedDroidFliesToThePointerHitsABugSpotAndGoesBackWhenIdle()
	{
		GameScript game = StartGame();
		GameObject droid = Droids(game).droid[0];
		Vector3 target = Camera.main.transform.position + new Vector3(4, 2, 0);
		Input.mousePosition = Camera.main.WorldToScreenPoint(target);
		Engine.Press("UseItem1"); Engine.Run(50);
		Assert.True(game.activated[0]);
		Assert.InRange(Vector3.Distance(droid.transform.position, new Vector3(target.x, target.y, 0)), 0f, 0.2f);

		// The starting droid got no stats (placing a droid gives them): a bug spot needs none, ore needs mining.
		Engine.Call(droid, "OnTriggerEnter", new GameObject("ore") { layer = 10 }.GetComponent<Collider>());
		Assert.Empty(droid.GetComponent<AudioSource>().played);
		Engine.Call(droid, "OnTriggerEnter", new GameObject("bugspot") { layer = 10 }.GetComponent<Collider>());
		Assert.Equal("netSwing", droid.GetComponent<AudioSource>().played[0]);
		Assert.True(droid.GetComponent<DroidScript>().e.GetComponent<Animation>().isPlaying);
		Engine.RunFor(1f);
		Assert.True(game.activated[0]);
		Engine.RunFor(1f);
		Assert.False(game.activated[0]);
		Assert.Empty(Engine.errors);
	}
}
