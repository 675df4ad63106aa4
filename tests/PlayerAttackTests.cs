using UnityEngine;
using Xunit;

public class PlayerAttackTests : Scene
{
	[Fact]
	public void InCombatModeAClickSwingsTheSwordAndItsHitBoxIsOutForAFifthOfASecond()
	{
		GameScript game = StartGame();
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		Engine.Press("Mouse1");
		Engine.RunFor(0.5f);
		Assert.True(game.combatMode);

		Engine.Press("Mouse0");
		Engine.RunFor(0.1f);
		Assert.Equal("3", player.b.GetComponent<Animation>().playing);
		Assert.False(player.attackCube.activeSelf);
		Engine.RunFor(0.3f);
		Assert.True(player.attackCube.activeSelf);
		Engine.RunFor(0.2f);
		Assert.False(player.attackCube.activeSelf);
		Assert.Contains("i300", player.GetComponent<AudioSource>().played);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SwiftnessMakesThePlayerRunFasterForFifteenSeconds()
	{
		StartGame();
		GameObject player = MenuScript.player;
		player.GetComponent<NetworkView>().RPC("Swiftness", RPCMode.All);
		Assert.True(player.GetComponent<PlayerScript>().swiftness.activeSelf);

		Engine.Hold("Right");
		Engine.Run(2);
		Assert.Equal(16f, player.GetComponent<Rigidbody>().velocity.x);
		Engine.RunFor(15f);
		Assert.Equal(9f, player.GetComponent<Rigidbody>().velocity.x);
		Assert.False(player.GetComponent<PlayerScript>().swiftness.activeSelf);
	}

	[Fact]
	public void AnEnemyThatRunsIntoThePlayerHurtsAndKnocksItAway()
	{
		GameScript game = StartGame();
		GameObject player = MenuScript.player;
		int hp = GameScript.hp;
		GameObject slimey = (GameObject)Network.Instantiate(Resources.Load("e/slimey"), player.transform.position + new Vector3(2, 0, 0), Quaternion.identity, 0);

		Engine.Hold("Right");
		slimey.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		Engine.Run(1);
		Assert.Equal(-25f, player.GetComponent<Rigidbody>().velocity.x);
		Assert.Equal(hp - 3, GameScript.hp);
		Assert.NotNull(Engine.Find("txt2(Clone)"));
		Engine.RunFor(0.2f);
		Assert.Equal(9f, player.GetComponent<Rigidbody>().velocity.x);
	}
}
