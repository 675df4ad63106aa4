/*
 * Opens the pause menu with Cancel and checks that time stops, that the music, sound and
 * fullscreen buttons save their values to PlayerPrefs, and that Resume restarts time. The second
 * test quits from a district and checks that the next game runs without an error and enters build
 * mode on B.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 12: Escape pauses; the pause menu sets music and sound levels and fullscreen, and resumes.</summary>
public class PauseMenuTests : Scene
{
	[Fact]
	public void ThePauseMenuStopsTimeSetsTheLevelsAndFullscreenAndResumes()
	{
		GameScript game = StartGame();
		Engine.Press("Cancel");
		Engine.Run(2);
		Assert.True(GameScript.pausing);
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.menuPause.activeSelf);

		Click("bHigherM");
		Click("bLowerS");   // from 0 it wraps to 10
		Assert.Equal("1", game.txtMusic[0].text);
		Assert.Equal("10", game.txtSound[0].text);
		// Both levels are written to PlayerPrefs as soon as they are clicked.
		Assert.Equal(10, PlayerPrefs.GetInt("soundLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("musicLevel"));

		Click("bFullscreen");
		Assert.Equal("Fullscreen: ON", game.txtfullscreen[0].text);
		Assert.Equal(1, PlayerPrefs.GetInt("fullscreen"));

		Click("bResume");
		Assert.False(GameScript.pausing);
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.menuPause.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void QuittingFromADistrictStartsTheNextGameOnTheShip()
	{
		StartGame();
		UseStation("Teleporter");
		Program.Do("wait 3");
		Program.Do("press Cancel");
		Click("bQuit");
		Program.Do("wait 1");
		// B entering build mode, with no error shown, shows the new game is running on the ship.
		Program.Do("press B");
		Assert.True(GameScript.buildMode);
		Assert.Null(Engine.Find("txtError(Clone)"));
	}
}
