/*
 * The tests spawn one enemy near the player, either as a chunk would spawn its prefab or as the
 * bare script on a named object, and make it see or fight the player. They then check its
 * movement, attacks, animations, sounds and death through its components and the objects it
 * leaves. The helpers run through the same text commands as the example sessions, and the hitting
 * is done through PlayerAttackTests' Fight and Swing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
	// An enemy at an offset from the player, the example's `spawn`: its prefab as the planet's chunks spawn it, or, for one
	// whose prefab the scripts never load, its script on the object that a scene would hold.
	static GameObject Spawn(string what, float dx, float dy)
	{
		Vector3 at = MenuScript.player.transform.position + new Vector3(dx, dy, 0);
		// Invariant formatting writes the coordinates with a period whatever the machine's
		// culture, so the spawn command reads them as numbers.
		Program.Do(System.FormattableString.Invariant($"spawn {what} {at.x} {at.y}"));
		// "e/slimey" is found as "slimey(Clone)", while a bare script name such as "OozeScript" is
		// found under that name.
		return Engine.Find(what.Contains('/') ? what.Split('/')[1] + "(Clone)" : what);
	}
	static T Place<T>(float dx, float dy) where T : EnemyScript { return Spawn(typeof(T).Name, dx, dy).GetComponent<T>(); }
	static void SeePlayer(GameObject enemy) { Program.Do("touch \"" + enemy.name + "\" \"player(Clone)\""); }   // the player walks into its sight
	/// <summary>
	/// Counts live objects with the name, so dropped items and projectiles can be counted.
	/// </summary>
	static int Count(string name) { return Engine.Objects.Count(o => o.name == name); }

	[Fact]
	public void ASwordHitHurtsAndTheKillingHitDropsExpAndItemsThenTheBodyGoes()
	{
		Owns();
		Saved("0pStat1", 20);   // 20 strength, 21 with the starting sword
		StartGame();
		GameObject slimey = Spawn("e/slimey", 5, 0);
		EnemyScript enemy = slimey.GetComponent<EnemyScript>();
		int kills = Menuu.characterStat[0];

		PlayerAttackTests.Fight("slimey(Clone)");
		PlayerAttackTests.Swing("slimey(Clone)");
		// The first swing leaves the Slimey at 14 hp and spawns one damage text.
		Assert.Equal(14, enemy.hp);
		Assert.Equal(1, Count("txt(Clone)"));

		// Half a second passes before the second swing, so it lands as a new hit.
		Program.Do("wait 0.5");
		PlayerAttackTests.Swing("slimey(Clone)");
		Assert.True(enemy.dead);
		Assert.True(Vector3.Distance(new Vector3(-400, 400, 0), slimey.transform.position) < 1);   // put out of the way
		Assert.Equal(kills + 1, Menuu.characterStat[0]);
		// The EXP of every orb left by the kill adds up to 12.
		Assert.Equal(12, Engine.Objects.Select(o => Engine.Existing<EXPScript>(o)).Where(x => x).Sum(x => x.exp));
		Assert.True(Count("i(Clone)") >= 1);
		// The body that was moved out of the way is destroyed a little over 3 seconds after the
		// kill.
		Engine.RunFor(3.1f);
		Assert.False(slimey);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SlimeyHopsSlowlyTowardsThePlayerItSees()
	{
		StartGame();
		GameObject slimey = Spawn("e/slimey", -6, 0);
		SeePlayer(slimey);
		Engine.RunFor(1.1f);	// it looks for its target every half second, then charges half a second later
		Slimey s = slimey.GetComponent<Slimey>();
		// Placed to the left of the player, the Slimey moves right at 3 and is turned 180 degrees
		// to face it.
		Assert.Equal(3f, s.r.velocity.x);
		Assert.Equal(180f, s.e.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void SpiderChargesTwiceAsFastAsASlimeyWithItsAttackAnimation()
	{
		StartGame();
		GameObject spider = Spawn("e/spider", 6, 0);
		SeePlayer(spider);
		Engine.RunFor(1.1f);
		SpiderScript s = spider.GetComponent<SpiderScript>();
		// Placed to the right, the spider charges left at 6, twice the Slimey's 3.
		Assert.Equal(-6f, s.r.velocity.x);
		Assert.Equal("1", s.b.GetComponent<Animation>().playing);
	}

	[Fact]
	public void Shroomy2PuffsItsFaceThenSpitsAProjectileThatHurtsThePlayerItReaches()
	{
		Owns();
		Saved("0pStat0", 20);
		Saved("0hp", 20);   // 20 vitality, 24 hp at most
		StartGame();
		GameObject shroomy = Spawn("e/shroomy2", 20, 0);
		Shroomy2 s = shroomy.GetComponent<Shroomy2>();
		SeePlayer(shroomy);
		// Runs up to 250 frames, one at a time, until the first projectile appears.
		for (int i = 0; i < 250 && Count("shroomProj(Clone)") == 0; i++) Engine.Run(1);
		Assert.Equal(1, Count("shroomProj(Clone)"));
		Assert.Contains("shroomBreath", shroomy.GetComponent<AudioSource>().played);
		Assert.Equal("s1", s.face.GetComponent<Renderer>().material.name);

		GameObject spit = Engine.Find("shroomProj(Clone)");
		Vector3 was = spit.transform.position;
		Engine.Run(1);
		Assert.True(spit.transform.position.x < was.x);
		Program.Do("touch shroomProj(Clone) player(Clone)");
		// 20 hp less 5 leaves 15, and the hit throws the player back at -25.
		Assert.Equal(15, GameScript.hp);
		Assert.Equal(-25f, MenuScript.player.GetComponent<Rigidbody>().velocity.x);
		Assert.False(spit);
	}

	[Fact]
	public void SlugmothersEggBurstsOnTheFirstHitOnly()
	{
		StartGame();
		GameObject mother = Spawn("e/slugmother", 6, 0);
		EnemyScript s = mother.GetComponent<EnemyScript>();
		PlayerAttackTests.Fight("slugmother(Clone)");
		PlayerAttackTests.Swing("slugmother(Clone)");
		Program.Do("wait 0.5");
		PlayerAttackTests.Swing("slugmother(Clone)");
		Assert.Equal("slugBurst", s.slugEgg.GetComponent<Renderer>().material.name);
		Assert.False(s.slugLarvae.activeSelf);
		Assert.Equal(1, Count("eggBurst(Clone)"));
		// The burst leaves exactly one thing: a sluglord or an item.
		Assert.Equal(1, Count("sluglord(Clone)") + Count("i(Clone)"));
	}

	[Fact]
	public void GlibglobsHeadFlinchesWhenHit()
	{
		StartGame();
		GameObject glibglob = Spawn("e/glibglob", 6, 0);
		GlibglobScript g = glibglob.GetComponent<GlibglobScript>();
		PlayerAttackTests.Fight("glibglob(Clone)");
		PlayerAttackTests.Swing("glibglob(Clone)");
		Assert.Equal("head2", g.head.GetComponent<Renderer>().material.name);
		Engine.RunFor(0.6f);
		Assert.Equal("head1", g.head.GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void GrompulusStopsAndLobsAnEggAtAPlayerInReach()
	{
		StartGame();
		GrompulusScript g = Place<GrompulusScript>(6, 0);
		SeePlayer(g.gameObject);
		// The attack animation is playing at 2.2 seconds, and the egg is out by 2.6.
		Engine.RunFor(2.2f);
		Assert.Equal("1", g.b.GetComponent<Animation>().playing);
		Engine.RunFor(0.4f);
		Assert.Equal(1, Count("egg(Clone)"));
		Assert.Contains("slugShot", g.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void OozeThatFallsOutOfTheWorldDiesWithoutDrops()
	{
		StartGame();
		// Placed 100 units below the player, the ooze falls out of the world.
		OozeScript ooze = Place<OozeScript>(0, -100);
		Engine.Run(2);
		Assert.True(ooze.dead);
		Assert.DoesNotContain(Engine.Objects, o => Engine.Existing<EXPScript>(o) || o.name == "i(Clone)");
		Engine.RunFor(3.1f);
		Assert.False(ooze.gameObject);
	}

	[Fact]
	public void SploopyFliesStraightAtThePlayer()
	{
		StartGame();
		GameObject sploopy = Spawn("e/sploopy", -6, -8);
		SeePlayer(sploopy);
		Engine.Run(2);
		Vector3 v = sploopy.GetComponent<Rigidbody>().velocity;
		// The offset (6, 8) is 10 long; its direction (0.6, 0.8) at speed 7 gives (4.2, 5.6).
		Assert.Equal(4.2f, v.x, 3);
		Assert.Equal(5.6f, v.y, 3);
	}
}
