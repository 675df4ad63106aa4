using UnityEngine;
using Xunit;

public class ChunkWorldTests : Scene
{
	[Fact]
	public void TilePlacedInBuildModeIsStillThereAfterSaveAndRestart()
	{
		// a saved character with 5 floor tiles (id 2000) in hotbar slot 0
		Owns(0, 2000, 5);
		Saved("0starting", 1);
		GameScript game = StartGame();

		Engine.Press("UseItem1");
		Engine.Run(2);
		Assert.True(GameScript.buildMode);
		Engine.RunFor(1);	// the camera zooms out for building
		// The assertions below put this pointer on grid index [16, 15], the cell at (2, -2).
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(3, -1, 0));	// the pointer in the cell at (2, -2)
		Engine.Run(1);
		Engine.Press("Mouse0");
		Engine.Run(2);
		Assert.Equal(2000, game.chunkWorldObj.GetComponent<ChunkWorld>().grid[16, 15]);

		Engine.Press("Cancel");
		Engine.Run(2);
		Engine.Press("Cancel");
		Engine.Run(2);
		// The quit button is hit by pointing at a new object named bQuit.
		Engine.pointed = new GameObject("bQuit");
		Engine.Press("Mouse0");
		Engine.RunFor(1);
		// Ten more frames let the level reload before the checks.
		Engine.Run(10);

		// The reload makes a new camera, so its GameScript is fetched again.
		game = Engine.Find("Main Camera").GetComponent<GameScript>();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2000, game.chunkWorldObj.GetComponent<ChunkWorld>().grid[16, 15]);
		Assert.Equal(new Vector3(2, -2, 0), game.chunkWorldObj.transform.GetChild(0).position);
	}
}
