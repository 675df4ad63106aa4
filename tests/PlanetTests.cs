using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetTests : Scene
{
	// The ship's teleporter and the end portal are scene triggers: they tell the player which NPC it stands at.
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
		Interact(3);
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
