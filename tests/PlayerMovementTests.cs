/*
 * Checks the player's moves on a floor placed under it: running, phasing down, jumping and dashing
 * with their energy cost, the error when energy runs out, and a full bar at start. Speeds are read
 * from the Rigidbody a frame or two after each input: run 9, jump 29 up, dash 20. Private state
 * such as phasing is read through Field.
 */
using UnityEngine;
using Xunit;

public class PlayerMovementTests : Scene
{
	// A platform (layer 9) under the player's feet: the down ray of PlayerScript.Update finds it, so the player is grounded.
	static GameObject Floor(GameObject player)
	{
		GameObject floor = new GameObject("floor") { layer = 9 };
		floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
		// The box's centre is 0.8 below the player and it is 1 thick, so its top is 0.3 under the
		// player's position.
		floor.transform.position = player.transform.position + new Vector3(0, -0.8f, 0);
		return floor;
	}

	[Fact]
	public void RunsJumpsDashesAndPhasesAndEachJumpOrDashCostsEnergy()
	{
		GameScript game = StartGame();
		GameObject player = MenuScript.player;
		PlayerScript script = player.GetComponent<PlayerScript>();
		Rigidbody r = player.GetComponent<Rigidbody>();
		Floor(player);
		Engine.Hold("Right");
		Engine.Run(5);
		Assert.Equal(9f, r.velocity.x);
		Assert.True(player.transform.position.x > 0.5f);
		// Animation "1" is the run.
		Assert.Equal("1", script.b.GetComponent<Animation>().playing);
		Engine.Release("Right");

		Engine.Press("Down");
		Engine.Run(2);
		Assert.True(Field<bool>(script, "phasing"));
		Assert.Equal("flip", script.e.GetComponent<Animation>().playing);
		// Phasing lasts less than 0.4 s.
		Engine.RunFor(0.4f);
		Assert.False(Field<bool>(script, "phasing"));

		int energy = GameScript.energy;
		Engine.Press("Jump");
		Engine.Run(1);
		Assert.Equal(29f, r.velocity.y);
		Assert.Equal(energy - 1, GameScript.energy);
		// The energy text reads current/max.
		Assert.Equal((energy - 1) + "/" + GameScript.maxenergy, game.txtEnergy[0].text);

		energy = GameScript.energy;
		Engine.Press("Dash Left");
		Engine.Run(1);
		Assert.Equal(-20f, r.velocity.x);
		Assert.Equal(energy - 1, GameScript.energy);
		Assert.Contains("jetpack", player.GetComponent<AudioSource>().played);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADashWithTheEnergyUsedUpShowsAnErrorUnderThePlayer()
	{
		StartGame();
		GameObject player = MenuScript.player;
		// Dash until energy is empty, at most 20 presses. No error appears while energy lasts.
		for (int i = 0; i < 20 && GameScript.energy > 0; i++) Program.Do("press \"Dash Left\"");
		Assert.Null(Engine.Find("txtError(Clone)"));

		// The count of sounds played before the failed dash: an unchanged count means no jetpack
		// sound, so no dash.
		int jets = player.GetComponent<AudioSource>().played.Count;
		Program.Do("press \"Dash Left\"");
		Assert.Equal(jets, player.GetComponent<AudioSource>().played.Count);   // no dash
		GameObject error = Engine.Find("txtError(Clone)");
		Assert.Equal("Not enough Energy!", error.GetComponent<TextGet>().txt[0].text);
		Assert.Equal(player.transform.position.y - 1, error.transform.position.y, 0.1);   // the player drifts on after its dashes
		Assert.Equal(0, GameScript.energy);
	}

	[Fact]
	public void TheEnergyBarReadsFullAtStart()
	{
		GameScript game = StartGame();
		Assert.Equal(GameScript.maxenergy, GameScript.energy);
		Assert.Equal(GameScript.maxenergy + "/" + GameScript.maxenergy, game.txtEnergy[0].text);
	}
}
