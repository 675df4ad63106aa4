/*
 * Tests two bosses built from WormDisassemble parts: the millipede that breaking up to five eggs
 * in a district calls down, and the scarab that appears while a droid mines the district's ores.
 * Each test sets up a district through ObjectiveTests, fights through PlayerAttackTests, then
 * advances the clock with Engine.RunFor and checks positions, experience, item drops and leftover
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WormBossTests : Scene
{
	/// <summary>
	/// Where(x =&gt; x) uses Unity's bool conversion to skip objects without an EXPScript, so Exp
	/// totals exp over every live EXPScript.
	/// </summary>
	static int Exp() { return Engine.Objects.Select(o => Engine.Existing<EXPScript>(o)).Where(x => x).Sum(x => x.exp); }
	static int Items() { return Engine.Objects.Count(o => o.name == "i(Clone)"); }

	/// <summary>Urugorak, that the fifth worm egg broken in a district calls down on the player (ObjectiveTests).</summary>
	static GameObject Urugorak()
	{
		ObjectiveTests.District();
		foreach (GameObject egg in Engine.Objects.Where(o => Engine.Existing<EggScript>(o)).Take(5).ToArray())
			ObjectiveTests.RunInto(egg);
		return Engine.Find("millipede(Clone)");
	}

	/// <summary>The Scarab, that comes up when the district's ores are mined out by the droid sent to them.</summary>
	static GameObject Scarab()
	{
		ObjectiveTests.District();
		Program.Do("press UseItem1");
		while (Engine.Find("ore") && !Engine.Find("scarab(Clone)")) Program.Do("touch droid0 ore");
		return Engine.Find("scarab(Clone)");
	}

	[Fact]
	public void TheMillipedeComesApartIntoAWormWhoseBodyFollowsTheHeadAndDiesWhole()
	{
		Owns();
		Saved("0pStat1", 299);   // 300 strength with the starting sword
		GameObject root = Urugorak();
		WormDisassemble worm = root.GetComponent<WormDisassemble>();
		GameObject head = worm.parts[0], tail = worm.parts[6];
		// The parts are not children of the root, so each part moves on its own.
		Assert.Equal(0, root.transform.childCount);
		Assert.Null(tail.transform.parent);

		Engine.RunFor(2f);
		Vector3 tailWas = tail.transform.position;
		Engine.RunFor(1f);
		// Checks that the tail has moved and still trails within 30 units of the head.
		Assert.NotEqual(tailWas, tail.transform.position);
		Assert.True(Vector3.Distance(head.transform.position, tail.transform.position) < 30f);

		// Counts are taken before the kill so the checks below measure only what it adds.
		int exp = Exp(), items = Items();   // the eggs' orbs and credits lie about
		PlayerAttackTests.Fight("part6");
		PlayerAttackTests.Swing("part6");
		Assert.Equal(exp + 110, Exp());
		Assert.Equal(items + 1, Items());
		// Every part is moved to z -500 right after the kill.
		Assert.All(worm.parts, p => Assert.Equal(-500f, p.transform.position.z));
		Engine.RunFor(4.6f);
		Assert.False(root);
		Assert.All(worm.parts, p => Assert.False(p));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheScarabLaysOrbsAsItBoostsAndTakesThemAlongWhenItDies()
	{
		Owns();
		Saved("0pStat1", 249);   // 250 strength with the starting sword
		GameObject root = Scarab();
		WormDisassemble worm = root.GetComponent<WormDisassemble>();
		Engine.RunFor(5.1f);
		GameObject[] orbs = Engine.Objects.Where(o => o.name == "scarabOrb(Clone)").ToArray();
		Assert.Equal(2, orbs.Length);

		PlayerAttackTests.Fight("part2");
		PlayerAttackTests.Swing("part2");
		// The strike on part2 yields no exp, and the later strike on part1 yields 250.
		Assert.Equal(0, Exp());
		Program.Do("wait 0.5");
		PlayerAttackTests.Swing("part1");
		Assert.Equal(250, Exp());
		Engine.RunFor(2.6f);
		Assert.All(orbs, o => Assert.False(o));
		Assert.False(root);
		Assert.All(worm.parts, p => Assert.False(p));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheScarabKeepsToWhereItStartedUntilThePlayerComesIntoItsSight()
	{
		GameObject head = Scarab().GetComponent<WormDisassemble>().parts[0];
		Vector3 start = head.transform.position, player = MenuScript.player.transform.position;
		for (int i = 0; i < 20; i++) {
			Engine.RunFor(0.5f);
			Assert.True(Vector3.Distance(start, head.transform.position) < 35f);   // it circles its start, 50 above the player
		}
		Program.Do("touch head \"player(Clone)\"");
		float nearest = float.MaxValue;
		// Keeps the smallest head-to-player distance over fifty 0.1-second steps.
		for (int i = 0; i < 50; i++) { Engine.RunFor(0.1f); nearest = System.Math.Min(nearest, Vector3.Distance(player, head.transform.position)); }
		Assert.True(nearest < 5f);   // it comes at the player
	}
}
