using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and a save file of its own.</summary>
public abstract class Scene : IDisposable
{
	/// <summary>
	/// Each test gets a new instance and so a file of its own name, and tests never share a save.
	/// </summary>
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Scene()
	{
		// The game's saves go to this file. It is set before the reset so the new scene reads it.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Engine.Reset();
		// Statics that the game's Awake does not set again: a new start of the program would find them false (a test
		// may end in a district).
		GameScript.inventoryOpen = false;
		GameScript.nextBiome = 0;   // the planet that the teleporter goes to: a test may have chosen another
		Array.Clear(GameScript.GEARSTAT);   // the same: the stats of the gear worn, that loading the game adds to
		MenuTalking.isWriting = false;
	}

	/// <summary>The start as the example makes it: level 0, whose menu starts a single-player game on level 1.</summary>
	protected static GameScript StartGame()
	{
		Program.Setup();
		Application.LoadLevel(0);
		// Five frames let level 0's menu load level 1 and start the game there.
		Engine.Run(5);
		return Engine.Find("Main Camera").GetComponent<GameScript>();
	}

	/// <summary>A save file whose character 0 already owns these items, each given as slot, id, quantity: what the
	/// player would bring to the game. The starting gear (the droid in slot 0, the weapon in slot 36) comes on top.</summary>
	protected void Owns(params int[] slotIdQuantity)
	{
		// Character 0 exists with 4 hp and 4 mana, so the game loads it instead of making a new
		// one.
		List<string> lines = new List<string> { "0isChar\t1", "0name\tStarfarer", "0hp\t4", "0mana\t4" };
		// k + 2 < Length drops a trailing group of fewer than three values.
		for (int k = 0; k + 2 < slotIdQuantity.Length; k += 3) {
			lines.Add("0" + slotIdQuantity[k] + "id\t" + slotIdQuantity[k + 1]);
			lines.Add("0" + slotIdQuantity[k] + "q\t" + slotIdQuantity[k + 2]);
		}
		File.WriteAllLines(prefsFile, lines);
	}

	/// <summary>One more value in the save file that Owns wrote, such as a combat chip ("0cc1": chip slot 1; slot 0 holds
	/// chip 1 from the start) or an item's tier ("01tier").</summary>
	protected void Saved(string key, int value) { File.AppendAllLines(prefsFile, new[] { key + "\t" + value }); }

	/// <summary>A mouse click with the pointer on the named object, made blank if the scene lacks it, as the example's `click`.</summary>
	protected internal static void Click(string name, string tag = "Untagged", int layer = 0, string button = "Mouse0")
	{
		GameObject go = Engine.Find(name) ?? new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		Engine.pointed = go;
		Engine.Press(button);
		// Two frames let the press be read and the click handled before the test goes on.
		Engine.Run(2);
	}

	/// <summary>A click on an inventory, storage or craft slot: GameScript knows a slot by its layer, 16, and its number as name.</summary>
	protected internal static void ClickSlot(int slot, string tag = "Untagged", string button = "Mouse0") { Click("" + slot, tag, 16, button); }

	/// <summary>The player walks into the named object's trigger and presses Up: the example's `touch NAME "player(Clone)"`, `press Up`.</summary>
	protected static void UseStation(string name)
	{
		Program.Do("touch \"" + name + "\" \"player(Clone)\"");
		Program.Do("press Up");
	}

	/// <summary>A field that the scripts keep to themselves.</summary>
	protected static T Field<T>(object owner, string name)
	{
		// Static fields are found too; GetValue ignores the owner for them. A wrong name makes
		// GetField return null and this throw.
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
	}

	public void Dispose()
	{
		// The scene is cleared first, so nothing writes the prefs file after it is deleted.
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
