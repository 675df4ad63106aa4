/*
 * Inside a district built by ObjectiveTests.District, the tests check hazards and gadgets that
 * fire at targets: a hazard's slimeball against the player and a Gadget Saber's gadget against
 * enemies. Each is followed through its spawn, its hit and its removal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : Scene
{
	[Fact]
	public void ADistrictsHazardShootsABallThatHurtsAndThrowsBackThePlayerItRunsIntoAndPops()
	{
		GameScript game = ObjectiveTests.District();
		Transform player = MenuScript.player.transform;
		Program.Do("touch haz0(Clone) player(Clone)");
		// The hazard's ball has appeared by 0.6 seconds after the touch.
		Program.Do("wait 0.6");
		GameObject ball = Engine.Find("slimeball(Clone)");
		float was = Vector3.Distance(ball.transform.position, player.position);
		Program.Do("wait 0.5");
		Assert.True(Vector3.Distance(ball.transform.position, player.position) < was);   // it flies at the player

		Assert.Equal("4/4", game.txtHP[0].text);
		Program.Do("touch slimeball(Clone) player(Clone)");
		// The ball takes 2 of 4 hp and throws the player back at -25.
		Assert.Equal("2/4", game.txtHP[0].text);
		Assert.Equal(-25f, MenuScript.player.GetComponent<Rigidbody>().velocity.x);
		Assert.Equal("slimeded", ball.GetComponent<Slimeball>().b.GetComponent<Animation>().playing);
		Vector3 popped = ball.transform.position;
		Program.Do("wait 1");
		// A popped ball stays where it popped and no longer hurts.
		Assert.Equal(popped, ball.transform.position);
		Program.Do("touch slimeball(Clone) player(Clone)");   // popped, it hurts no one
		Assert.Equal("2/4", game.txtHP[0].text);
		// The popped ball is destroyed within 8 seconds.
		Program.Do("wait 8");
		Assert.False(ball);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheGadgetSabersSwingDropsAGadgetThatFiresThreeShotsHalfASecondApartThatHurtEnemies()
	{
		Owns(36, 304, 1);
		Saved("0starting", 1);   // the Gadget Saber in hand
		ObjectiveTests.District();
		EnemyScript spider = Engine.Find("spider(Clone)").GetComponent<EnemyScript>();
		int hp = spider.hp;
		PlayerAttackTests.Fight("spider(Clone)");
		Random.InitState(1);   // a swing that drops the gadget (one in four)
		Program.Do("click spider(Clone)");
		GameObject gadget = Engine.Find("gadget(Clone)");
		Assert.NotNull(Engine.Existing<GadgetScript>(gadget));
		Program.Do("wait 1.1");
		// Two shots exist at 1.1 seconds and the third by 1.6, after which the gadget is gone.
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "gadgetShot(Clone)"));
		Program.Do("wait 0.5");
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "gadgetShot(Clone)"));
		Assert.False(gadget);
		Program.Do("touch gadgetShot(Clone) spider(Clone)");
		// A single shot takes 5 hp off the spider.
		Assert.Equal(hp - 5, spider.hp);
		Assert.Empty(Engine.errors);
	}
}
