using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : Scene
{
	[Fact]
	public void SlimeShooterShootsABallThatFliesAtThePlayerAndPops()
	{
		Engine.RegisterPrefab("haz/slimeball", p => p.AddComponent<Slimeball>());
		Network.InitializeServer(1, 25000, false);
		GameObject player = new GameObject("player") { layer = 8 };
		player.transform.position = new Vector3(10, 0, 0);
		SlimeShooter shooter = new GameObject("shooter").AddComponent<SlimeShooter>();
		shooter.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.Equal("default", shooter.b.GetComponent<Animation>().playing);

		Engine.RunFor(0.6f);
		GameObject ball = Engine.Find("slimeball(Clone)");
		Assert.NotNull(ball);
		Engine.RunFor(1f);
		Assert.InRange(ball.transform.position.x, 4f, 10.5f);
		Assert.Equal(0f, ball.transform.position.y, 3);

		Engine.RunFor(4.5f);
		Assert.Equal("slimeded", ball.GetComponent<Slimeball>().b.GetComponent<Animation>().playing);
		Engine.RunFor(4f);
		Assert.False(ball);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void APlayersGadgetFiresThreeShotsHalfASecondApartThenGoes()
	{
		StartGame();
		MenuScript.player.SendMessage("GadgetSpawn");
		GameObject gadget = Engine.Find("gadget(Clone)");
		Assert.NotNull(Engine.Existing<GadgetScript>(gadget));
		Engine.RunFor(1.1f);
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "gadgetShot(Clone)"));
		Engine.RunFor(0.5f);
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "gadgetShot(Clone)"));
		Assert.False(gadget);
		Assert.Empty(Engine.errors);
	}
}
