/*
 * The tests move the droid between inventory slots and check which of DroidManager's droid objects
 * is shown, then send a droid to mine ore in a district and follow it until it is idle and called
 * back. Droids fetches the manager from the GameScript that each test has started.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DroidTests : Scene
{
	static DroidManager Droids(GameScript game) { return game.droidManager.GetComponent<DroidManager>(); }

	[Fact]
	public void MovingTheDroidToSlot2ShowsDroid2InItsLookAndGivesItItsStats()
	{
		GameScript game = StartGame();
		DroidManager dm = Droids(game);
		Engine.Press("Inventory"); Engine.Run(2);
		// Picking the droid up from slot 0 hides droid 0 and parents it back under the manager.
		ClickSlot(0);
		Assert.False(dm.droid[0].activeSelf);
		Assert.Equal(dm.transform, dm.droid[0].transform.parent);

		// Setting it down in slot 1 shows droid 1, detached from the manager, with the look and
		// mining level of that droid.
		ClickSlot(1);
		Assert.True(dm.droid[1].activeSelf);
		Assert.Null(dm.droid[1].transform.parent);
		Assert.Equal("d0h", dm.droidHead[1].GetComponent<Renderer>().material.name);
		Assert.Equal("d0b", dm.droidBody[1].GetComponent<Renderer>().material.name);
		Assert.Equal(1, dm.droid[1].GetComponent<DroidScript>().miningLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADroidSentToAnOreFliesThereBringsOutOreUntilItIsMinedThroughAndGoesBackWhenIdle()
	{
		GameScript game = StartGame();
		// The seed fixes the district that the teleporter builds, so the ore and its position are
		// the same on every run.
		Random.InitState(1);
		UseStation("Teleporter");
		Engine.RunFor(3);
		GameObject ore = Engine.Find("ore");   // the part of a district's ore that droids know
		GameObject deposit = ore.transform.parent.gameObject, droid = Droids(game).droid[0];
		// Character stat 5 counts the ore deposits that have been mined through.
		int mined = Menuu.characterStat[5];
		// Aims the pointer at the ore, so the hotbar press sends the droid there.
		Input.mousePosition = Camera.main.WorldToScreenPoint(ore.transform.position);
		Engine.Press("UseItem1"); Engine.Run(50);
		Assert.InRange(Vector3.Distance(droid.transform.position, new Vector3(ore.transform.position.x, ore.transform.position.y, 0)), 0f, 2f);   // from 62 away

		// Each touch of the ore brings out one more item, with an id from 1 to 6, and the third
		// touch mines the deposit through.
		for (int i = 1; i <= 3; i++) {
			Program.Do("touch droid0 ore");
			GameObject[] items = Engine.Objects.Where(o => o.name == "i(Clone)").ToArray();
			Assert.Equal(i, items.Length);
			Assert.InRange(Field<Item>(items[i - 1].GetComponent<ItemScript>(), "item").id, 1, 6);
		}
		Assert.False(deposit);
		Assert.Equal(mined + 1, Menuu.characterStat[5]);
		Assert.Equal("ore", droid.GetComponent<AudioSource>().played[0]);
		Assert.True(droid.GetComponent<DroidScript>().e.GetComponent<Animation>().isPlaying);
		// Idle after mining, the droid is still active a second later and has been called back a
		// second after that.
		Engine.RunFor(1f);
		Assert.True(game.activated[0]);
		Engine.RunFor(1f);
		Assert.False(game.activated[0]);
		Assert.Empty(Engine.errors);
	}
}
