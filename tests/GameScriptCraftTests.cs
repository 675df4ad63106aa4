using System.Linq;
using UnityEngine;
using Xunit;

public class GameScriptCraftTests : Scene
{
	// A saved character whose first inventory slots hold these items, each id and quantity, with no starting gear.
	void Save(params int[] idAndQ)
	{
		// The values are turned into slot, id, quantity triplets from slot 0 upwards; an odd last
		// value is ignored.
		Owns(Enumerable.Range(0, idAndQ.Length / 2).SelectMany(i => new[] { i, idAndQ[2 * i], idAndQ[2 * i + 1] }).ToArray());
		Saved("0starting", 1);
	}

	static string Icon(GameObject g) { return g.GetComponent<Renderer>().material.name; }

	[Fact]
	public void ThreeEmblemsMakeAGearWithTheCraftBar()
	{
		Save(101, 1, 111, 1, 121, 1);
		GameScript gs = StartGame();
		UseStation("Gear Forge");
		for (int i = 0; i < 3; i++)
		{
			ClickSlot(i);            // take the emblem from the inventory
			ClickSlot(i, "craft");   // put it in the forge
		}
		// The emblem has left inventory slot 0, which now shows the empty icon.
		Assert.Equal("i0", Icon(gs.invIcon[0]));
		Assert.Equal("i121", Icon(gs.craftIcon[2]));

		Click("bCraft");
		Assert.Equal("i101", Icon(gs.craftIcon[0]));   // one press does not fill the bar
		int presses = 1;
		// At most 30 presses, so a bar that never fills ends the loop.
		for (; presses < 30 && Icon(gs.craftIcon[0]) == "i101"; presses++)
		{
			Click("bCraft");
		}

		// Filling the bar takes 10 to 15 presses.
		Assert.InRange(presses, 10, 15);
		Assert.Equal("i300", Icon(gs.craftIcon[3]));  // planet, herb, eyeball in order: a sword
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal("i0", Icon(gs.craftIcon[i]));
		}
		Assert.False(gs.recipeLock[0].activeSelf);
		// The recipe is not saved until the player quits.
		Assert.Equal(0, PlayerPrefs.GetInt("0p0r0"));   // the recipe reaches the save with the rest, by Save and Quit
		Program.Do("press Cancel");   // the forge closes
		Program.Do("press Cancel");   // the pause menu
		Click("bQuit");
		Program.Do("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("0p0r0"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TenMaterialsForgeAnEmblem()
	{
		// Twelve of item 2: forging uses ten and leaves two.
		Save(2, 12);
		GameScript gs = StartGame();
		UseStation("Emblem Forge");
		Click("bEmblem");
		ClickSlot(0);               // forge from the stack of Orichalcum
		Assert.Equal("i102", Icon(gs.holdingItemIcon));
		Assert.Equal("2", gs.txtQ[0].text);
		ClickSlot(5);               // place the emblem
		Assert.Equal("i102", Icon(gs.invIcon[5]));
		Assert.True(gs.cursorEmblemForge.activeSelf);   // and forge again
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ALockedStoragePageIsRefused()
	{
		Save();
		// Storage has 30 slots a page: index 30 is the first slot of page 1, and index 150 the
		// first slot of page 5.
		PlayerPrefs.SetInt("storage30id", 2);
		PlayerPrefs.SetInt("storage30q", 5);
		PlayerPrefs.SetInt("storage150id", 3);
		PlayerPrefs.SetInt("storage150q", 5);
		GameScript gs = StartGame();
		UseStation("Storage");
		Click("page5");
		// Page 5 is locked, so its item stays hidden.
		Assert.Equal("i0", Icon(gs.storageIcon[0]));
		Click("page1");
		Assert.Equal("i2", Icon(gs.storageIcon[0]));
		Assert.Empty(Engine.errors);
	}
}
