using UnityEngine;
using Xunit;

public class TestSceneTests : Scene
{
	[Fact]
	public void MainStartsTheServerAndSpawnsAShipOnSpaceAndAWormOnZ()
	{
		new GameObject("Main").AddComponent<MainScript>();
		Engine.Run(1);
		Assert.True(Network.isServer);
		Engine.Press("Space"); Engine.Run(2);
		GameObject ship = Engine.Find("SHIP");
		Assert.True(ship.GetComponent<NetworkView>().isMine);
		Assert.InRange(ship.transform.position.y, -10f, 0f);
		Assert.Null(Engine.Find("worm(Clone)"));
		Engine.Press("Z"); Engine.Run(2);
		Assert.NotNull(Engine.Find("worm(Clone)"));
	}

	[Fact]
	public void AShipTurnsToThePointerFliesAt15BoostsTo25AndAChainedOneFollows()
	{
		Network.InitializeServer(1, 25000, false);
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		ShipScript ship = new GameObject("SHIP").AddComponent<ShipScript>();
		ship.parent = null;
		ShipScript tail = new GameObject("tail").AddComponent<ShipScript>();
		tail.parent = ship.gameObject;
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(0, 1000, 0));
		Engine.RunFor(3f);
		Assert.Equal(90f, ship.transform.eulerAngles.z, 0);
		Assert.InRange(Vector3.Distance(tail.transform.position, ship.transform.position), 2f, 2.5f);	// the lag of its lerp at 15 a second

		float y = ship.transform.position.y;
		Engine.RunFor(1f);
		Assert.Equal(15f, ship.transform.position.y - y, 0);
		y = ship.transform.position.y;
		Engine.Press("Mouse0"); Engine.RunFor(0.22f);
		Assert.Equal(25f * 0.2f + 15f * 0.02f, ship.transform.position.y - y, 1);
	}

	[Fact]
	public void TheTestBodyRunsOnDAJumpsOnSpaceAndFallsNoFasterThan19()
	{
		TestScript body = new GameObject("body").AddComponent<TestScript>();
		Rigidbody r = body.GetComponent<Rigidbody>();
		Engine.Press("D"); Engine.Run(2);
		Assert.Equal(new Vector3(30, 0, 0), r.velocity);
		Assert.True(body.transform.position.x > 0);
		Engine.Press("Space"); Engine.Run(2);
		Assert.Equal(new Vector3(30, 40, 0), r.velocity);
		r.velocity = new Vector3(0, -30, 0);
		Engine.Run(1);
		Assert.Equal(-19f, r.velocity.y);
	}

	[Fact]
	public void TheSecondTestBodyCatchesUpWithItsTarget()
	{
		TestScript2 follower = new GameObject("follower").AddComponent<TestScript2>();
		follower.target.position = new Vector3(10, 5, 0);
		follower.target.parent = null;
		Engine.Run(10);
		Assert.InRange(Vector3.Distance(follower.transform.position, new Vector3(10, 5, 0)), 0f, 0.01f);
	}
}
