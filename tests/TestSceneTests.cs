/*
 * Runs level 2, the test scene, from its own keys. Space spawns a ship and Z spawns a worm. The
 * worm's head steers to the pointer and the next part trails it. The body runs, jumps and falls at
 * a capped speed while a follower keeps up. LoadTestScene replaces StartGame here.
 */
using UnityEngine;
using Xunit;

public class TestSceneTests : Scene
{
	// The test scene, level 2 of the example: Main, a body that TestScript moves and a follower with TestScript2.
	static void LoadTestScene()
	{
		Program.Setup();
		Application.LoadLevel(2);
		Engine.Run(1);
	}

	[Fact]
	public void MainStartsTheServerAndSpawnsAShipOnSpaceAndAWormOnZ()
	{
		LoadTestScene();
		Assert.True(Network.isServer);
		Engine.Press("Space"); Engine.Run(2);
		GameObject ship = Engine.Find("SHIP");
		Assert.True(ship.GetComponent<NetworkView>().isMine);
		Assert.Null(ship.GetComponent<ShipScript>().parent);
		// The ship appears between 10 below the origin and the origin.
		Assert.InRange(ship.transform.position.y, -10f, 0f);
		Assert.Null(Engine.Find("worm(Clone)"));
		Engine.Press("Z"); Engine.Run(2);
		Assert.NotNull(Engine.Find("worm(Clone)"));
	}

	[Fact]
	public void AWormsHeadTurnsToThePointerFliesAt15BoostsTo25AndTheNextPartFollows()
	{
		LoadTestScene();
		Engine.Press("Z"); Engine.Run(2);
		Transform worm = Engine.Find("worm(Clone)").transform;
		ShipScript ship = worm.GetChild(0).GetComponent<ShipScript>(), tail = worm.GetChild(1).GetComponent<ShipScript>();   // its head and the part after it
		// The pointer sits far straight up, so after three seconds the head points at 90 degrees.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(0, 1000, 0));
		Engine.RunFor(3f);
		Assert.Equal(90f, ship.transform.eulerAngles.z, 0);
		Assert.InRange(Vector3.Distance(tail.transform.position, ship.transform.position), 2f, 2.5f);	// the lag of its lerp at 15 a second

		float y = ship.transform.position.y;
		Engine.RunFor(1f);
		// It cruises at 15 a second, to the unit.
		Assert.Equal(15f, ship.transform.position.y - y, 0);
		y = ship.transform.position.y;
		Engine.Press("Mouse0"); Engine.RunFor(0.22f);
		// In 0.22 s, 0.2 s of boost at 25 gives 5 and the last 0.02 s at 15 gives 0.3, which makes
		// 5.3 to one decimal.
		Assert.Equal(25f * 0.2f + 15f * 0.02f, ship.transform.position.y - y, 1);
	}

	[Fact]
	public void TheTestBodyRunsOnDAJumpsOnSpaceAndFallsNoFasterThan19()
	{
		LoadTestScene();
		TestScript body = Engine.Find("body").GetComponent<TestScript>();
		Rigidbody r = body.GetComponent<Rigidbody>();
		Engine.Press("D"); Engine.Run(2);
		// D sets x velocity to 30.
		Assert.Equal(new Vector3(30, 0, 0), r.velocity);
		Assert.True(body.transform.position.x > 0);
		Engine.Press("Space"); Engine.Run(2);
		// Space adds 40 upward and keeps the run.
		Assert.Equal(new Vector3(30, 40, 0), r.velocity);
		r.velocity = new Vector3(0, -30, 0);
		Engine.Run(1);
		// A fall of 30 is capped to 19 within one frame.
		Assert.Equal(-19f, r.velocity.y);
	}

	[Fact]
	public void TheSecondTestBodyCatchesUpWithTheFirst()
	{
		LoadTestScene();
		Transform body = Engine.Find("body").transform;
		Transform follower = Engine.Find("follower").transform;
		Program.Do("press D");   // the body runs off
		Program.Do("wait 1");
		// A second at 30 a second takes the body past 25.
		Assert.True(body.position.x > 25);
		Assert.Equal(1f, Vector3.Distance(follower.position, body.position), 1);   // it keeps up, less than two frames' run behind
	}
}
