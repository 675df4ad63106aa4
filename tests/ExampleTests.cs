using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : Scene
{
	[Fact]
	public void TheReadmeSessionMovesTheStartingDroidAndSavesIt()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Program.Run(new StringReader(string.Join("\n",
				"press Inventory", "click 0 inventory 16", "click 7 inventory 16", "show invIcon[7]",
				"press Cancel", "press Cancel", "click bQuit", "wait 1", "quit")));
		}
		finally { Console.SetOut(console); }

		Assert.Contains("invIcon[7]: active at (0.0, 0.0, 0.0), material i1000", output.ToString());
		Assert.Contains("Saving Game for character 0", output.ToString());
		// SaveGame's keys: character, then slot, then "id", as EraseCharacter writes them.
		Assert.Equal(1000, PlayerPrefs.GetInt("07id"));
		Assert.Equal(1, PlayerPrefs.GetInt("07q"));
		Assert.Equal(0, PlayerPrefs.GetInt("00id"));
	}
}
