using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetTests : Scene
{
	// The end portal back to the ship tells the player its id as the stations do (its trigger is not in the project yet).
	static void Interact(int npc)
	{
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		player.SetCurrentNPC(npc);
		player.W(0);
		Engine.Press("Up");
		Engine.Run(2);
	}

	[Fact]
	public void TheTeleporterGeneratesAPlanetAndItsEndPortalLeadsBackToTheShip()
	{
		GameScript game = StartGame();
		SpawnerScript spawner = game.GetComponent<SpawnerScript>();
		UseStation("Teleporter");
		Engine.RunFor(2);

		Assert.True(GameScript.inInstance);
		Assert.False(spawner.ship.activeSelf);
		Assert.Contains(Engine.Objects, o => o.name == "entrance(Clone)");
		Assert.Contains(Engine.Objects, o => o.name == "chunk(Clone)");
		Assert.True(GameScript.endPortal[0]);
		Assert.True(MenuScript.player.transform.position.x >= 225);

		Engine.RunFor(1);
		Interact(7);
		Engine.RunFor(3);
		Assert.False(GameScript.inInstance);
		Assert.True(spawner.ship.activeSelf);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "chunk(Clone)");
		Assert.True(MenuScript.player.transform.position.x < 5);
		Assert.Empty(Engine.errors);
	}
}
