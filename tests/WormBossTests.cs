using System.Linq;
using UnityEngine;
using Xunit;

public class WormBossTests : Scene
{
	static int Exp() { return Engine.Objects.Select(o => Engine.Existing<EXPScript>(o)).Where(x => x).Sum(x => x.exp); }

	[Fact]
	public void TheMillipedeComesApartIntoAWormWhoseBodyFollowsTheHeadAndDiesWhole()
	{
		Owns();
		Saved("0pStat1", 299);   // 300 strength with the starting sword
		StartGame();
		// Urugorak as WormBoss calls it down on the player (the fifth egg broken: ObjectiveTests)
		GameObject root = (GameObject)Network.Instantiate(Resources.Load("e/millipede"), MenuScript.player.transform.position + new Vector3(0, 50, 0), Quaternion.identity, 0);
		WormDisassemble worm = root.GetComponent<WormDisassemble>();
		GameObject head = worm.parts[0], tail = worm.parts[6];
		Assert.Equal(0, root.transform.childCount);
		Assert.Null(tail.transform.parent);

		Engine.RunFor(2f);
		Vector3 tailWas = tail.transform.position;
		Engine.RunFor(1f);
		Assert.NotEqual(tailWas, tail.transform.position);
		Assert.True(Vector3.Distance(head.transform.position, tail.transform.position) < 30f);

		PlayerAttackTests.Fight("part6");
		PlayerAttackTests.Swing("part6");
		Assert.Equal(110, Exp());
		Assert.NotNull(Engine.Find("i(Clone)"));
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
		StartGame();
		GameObject root = (GameObject)Network.Instantiate(Resources.Load("e/scarab"), MenuScript.player.transform.position + new Vector3(0, 50, 0), Quaternion.identity, 0);
		WormDisassemble worm = root.GetComponent<WormDisassemble>();
		Engine.RunFor(5.1f);
		GameObject[] orbs = Engine.Objects.Where(o => o.name == "scarabOrb(Clone)").ToArray();
		Assert.Equal(2, orbs.Length);

		PlayerAttackTests.Fight("part2");
		PlayerAttackTests.Swing("part2");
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
	public void TheScarabWithNoTargetKeepsToWhereItStarted()
	{
		StartGame();
		Vector3 start = MenuScript.player.transform.position + new Vector3(40, 50, 0);
		GameObject root = (GameObject)Network.Instantiate(Resources.Load("e/scarab"), start, Quaternion.identity, 0);
		GameObject head = root.GetComponent<WormDisassemble>().parts[0];
		for (int i = 0; i < 20; i++) {
			Engine.RunFor(0.5f);
			Assert.True(Vector3.Distance(start, new Vector3(head.transform.position.x, head.transform.position.y, 0)) < 35f);   // it circles its start
		}
	}
}
