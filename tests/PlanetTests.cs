using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetTests : Scene
{
	[Fact]
	public void TheTeleporterGeneratesADistrictWhoseEndPortalLeadsToATownOfItsBiomeAndTheTownsPortalBackToTheShip()
	{
		GameScript game = StartGame();
		SpawnerScript spawner = game.GetComponent<SpawnerScript>();
		// Seed 1 gives a district that holds each thing listed below, and an end portal of another
		// biome.
		Random.InitState(1);
		UseStation("Teleporter");
		Engine.RunFor(2);

		Assert.True(GameScript.inInstance);
		Assert.False(spawner.ship.activeSelf);
		// A district lies from x 225 on, and the ship lies below x 5, so the position tells where
		// the player is.
		Assert.True(MenuScript.player.transform.position.x >= 225);
		Assert.Contains(Engine.Objects, o => o.name == "entrance(Clone)");
		foreach (string held in new[] { "objective1(Clone)", "spider(Clone)", "wormEgg1(Clone)", "chestGold(Clone)", "ore0(Clone)", "plant0(Clone)", "tree0(Clone)", "bugspot0(Clone)", "relic(Clone)" })
			Assert.Contains(Engine.Objects, o => o.name == held);   // what the chunks and mid chunks hold (Chunk.GenerateInside)
		int relics = GameScript.planetRelics[0];
		Program.Do("touch \"relic(Clone)\" \"player(Clone)\"");
		Assert.Equal(relics + 1, GameScript.planetRelics[0]);
		Assert.Equal(-1, PlayerPrefs.GetInt("portalUses0"));   // planet 0's portal stays infinite

		// the first end portal that shows another biome than this one's (0)
		GameObject[] portals = Engine.Objects.Where(o => o.name == "portal(Clone)").ToArray();
		// FindIndex gives -1 when no portal shows another biome, and portals[k] then throws, so
		// the seed must give one. NAME#k counts from 1, hence k + 1.
		int k = System.Array.FindIndex(portals, p => p.GetComponent<PortalScript>().biome != 0);
		GameObject portal = portals[k];
		int biome = portal.GetComponent<PortalScript>().biome;
		Engine.RunFor(1);
		Program.Do("touch portal(Clone)#" + (k + 1) + " \"player(Clone)\"");
		Program.Do("touch trigObj portal(Clone)#" + (k + 1));   // the player's own trigger remembers the portal
		Program.Do("press Up");
		// Pressing Up beams the player onto the portal before the town is made.
		Assert.Equal(portal.transform.position.x, MenuScript.player.transform.position.x);   // beamed onto it
		Engine.RunFor(3);
		// The district's portal is destroyed with the district.
		Assert.False(portal);
		Assert.True(GameScript.isTown);
		Assert.Equal(biome, SpawnerScript.curBiome);
		Assert.Contains(Engine.Objects, o => o.name == "npcStorage(Clone)");

		Engine.RunFor(1);
		Program.Do("touch portal(Clone)#2 \"player(Clone)\"");   // the town's way back to the ship
		Program.Do("press Up");
		Engine.RunFor(3);
		Assert.False(GameScript.inInstance);
		Assert.True(spawner.ship.activeSelf);
		// On the way back to the ship, no chunk of the district may be left.
		Assert.DoesNotContain(Engine.Objects, o => o.name == "chunk(Clone)");
		Assert.True(MenuScript.player.transform.position.x < 5);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChunkOfManySpotsSomeHoldingTwoIsGeneratedWholeAndTakesAllItHeldAwayWhenTheDistrictGoes()
	{
		Owns();
		Saved("portalUses2", 3);   // planet 2, the swamp, open
		StartGame();
		foreach (string mid in new[] { "z/midChunk0", "z/midChunk1" })   // mid chunks with as many spawn spots as a chunk keeps room for, 20
			Engine.RegisterPrefab(mid, p => p.AddComponent<SubChunkScript>().spawnSpot = Enumerable.Range(0, 20).Select(i => { GameObject s = new GameObject("spawnSpot[" + i + "]"); s.transform.parent = p.transform; return s; }).ToArray());
		UseStation("Planets Computer");
		// A planet button is known by its number as name, tag "planet" and layer 16.
		Click("2", "planet", 16);
		Click("bPlanetTele");
		// The player leaves the computer's trigger before walking to the teleporter.
		Program.Do("leave \"Planets Computer\" \"player(Clone)\"");
		Engine.RunFor(1);
		Random.InitState(620);   // rolls that put glibglob pairs (two things on a spot) in a chunk of many spots
		UseStation("Teleporter");
		Engine.RunFor(2);
		Assert.Equal(2, SpawnerScript.curBiome);
		Assert.Empty(Engine.errors);
		Assert.Contains(Engine.Objects, o => o.name == "glibglob2(Clone)");

		Engine.RunFor(1);
		Program.Do("touch portal(Clone) \"player(Clone)\"");   // on to a town: the district's chunks go, and all they held
		Program.Do("touch trigObj portal(Clone)");
		Program.Do("press Up");
		Engine.RunFor(3);
		Assert.True(GameScript.isTown);
		string[] held = { "sploopy(Clone)", "rockspider(Clone)", "slimey(Clone)", "glibglob2(Clone)", "haz2(Clone)", "tree2(Clone)", "ore1(Clone)", "oreBig0(Clone)", "bugspot0(Clone)" };   // what a swamp district holds and a town does not
		// None of the swamp district's things may outlive the move to town.
		Assert.DoesNotContain(Engine.Objects, o => held.Contains(o.name));
		Assert.Empty(Engine.errors);
	}
}
