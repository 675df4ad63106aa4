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
		// SaveGame's keys: Menuu.curChar + slot + "id", the two ints added.
		Assert.Equal(1000, PlayerPrefs.GetInt("7id"));
		Assert.Equal(1, PlayerPrefs.GetInt("7q"));
		Assert.Equal(0, PlayerPrefs.GetInt("0id"));
	}
}
