/*
 * The README's example session runs through Program.Run with the console redirected, so the test
 * can search what the session printed and then check the saved PlayerPrefs keys.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : Scene
{
	[Fact]
	public void TheReadmeSessionStoresTheStartingDroidAtTheStorageTerminalAndSavesIt()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so the printed lines can be searched after the session ends.
		Console.SetOut(output);
		// The finally block restores the console even if the session throws, so later tests print
		// to the real output.
		try {
			Program.Run(new StringReader(string.Join("\n",
				"touch Storage \"player(Clone)\"", "press Up", "click 0 inventory 16", "click 0 storage 16", "show storageIcon[0]",
				"leave Storage \"player(Clone)\"", "press Cancel", "click bQuit", "wait 1", "quit")));
		}
		finally { Console.SetOut(console); }

		Assert.Contains("storageIcon[0]: active at (0.0, 0.0, 0.0), material i1000", output.ToString());
		Assert.Contains("Saving Game for character 0", output.ToString());
		// The droid is stored as id 1000 with quantity 1, and the inventory key it came from is
		// saved with id 0.
		Assert.Equal(1000, PlayerPrefs.GetInt("storage0id"));
		Assert.Equal(1, PlayerPrefs.GetInt("storage0q"));
		Assert.Equal(0, PlayerPrefs.GetInt("00id"));
	}
}
