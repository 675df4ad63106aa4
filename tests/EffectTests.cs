/*
 * Each test builds or finds one visual effect and checks how it changes over game time. This
 * covers pickup text, dust and booster particles, a scrolling sign, a hover square, the target
 * arrow, the error text and the opening cinematic. Several tests make bare GameObjects with a
 * single script added, which runs without a started game.
 */
using UnityEngine;
using Xunit;

public class EffectTests : Scene
{
	[Fact]
	public void APickedUpItemsNameAndCountFloatUpOverThePlayer()
	{
		Owns(1, 51, 20);
		GameScript game = StartGame();
		Engine.Press("Inventory");
		Engine.Run(2);
		ClickSlot(1);
		Click("dropZone", layer: 17);
		// Walking into the dropped stack of 20 picks it up and spawns the floating text.
		Program.Do("touch trigObj i(Clone)");
		TextGet txt = Engine.Find("txtGet(Clone)").GetComponent<TextGet>();
		Assert.Equal("World Fragment x20", txt.txt[0].text);
		// Both text meshes carry the same string.
		Assert.Equal(txt.txt[0].text, txt.txt[1].text);
		float y = txt.transform.position.y;
		Engine.Run(10);
		Assert.True(txt.transform.position.y > y);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DustRisesOnlyWhenRunningOnTheGroundAndTheBoosterOnAFastClimb()
	{
		StartGame();
		DustScript d = Engine.Existing<DustScript>(MenuScript.player);
		// Ground on layer 11, a 100-wide slab below the player, so running counts as being on the
		// ground.
		GameObject ground = new GameObject("ground") { layer = 11 };
		ground.AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(0, -5, 0);   // under the player's feet
		ground.transform.localScale = new Vector3(100, 1, 1);
		Program.Do("hold Right");
		Program.Do("wait 0.5");
		Program.Do("release Right");
		Assert.True(d.dust.isPlaying);
		Assert.False(d.booster.isPlaying);

		// Dust is stopped by hand, so the jump check below sees only what the jump starts.
		d.dust.Stop();
		Program.Do("press Jump");
		Program.Do("wait 0.5");
		Assert.False(d.dust.isPlaying);
		Assert.True(d.booster.isPlaying);
	}

	[Fact]
	public void ASignScrollsItsTextureAndWrapsAtTen()
	{
		Renderer r = new GameObject("sign").AddComponent<SignScript>().GetComponent<Renderer>();
		Engine.RunFor(1f);
		// The offset grows by about 0.5 each second.
		Assert.InRange(r.material.mainTextureOffset.x, 0.45f, 0.55f);
		Engine.RunFor(19.1f);
		// After 20.1 seconds in total the offset would reach 10.05; wrapping at ten leaves 0.05.
		Assert.InRange(r.material.mainTextureOffset.x, 0f, 0.2f);
	}

	[Fact]
	public void ASquareLightsUnderThePointerAndFlashesWhenHit()
	{
		SquareScript sq = new GameObject("square").AddComponent<SquareScript>();
		Renderer r = sq.GetComponent<Renderer>();
		Program.Do("point square");
		Assert.Equal("materialHovering", r.material.name);
		Assert.Equal("hover", sq.GetComponent<AudioSource>().played[0]);
		Program.Do("point backdrop");   // the pointer on something else
		Assert.Equal("materialNormal", r.material.name);

		sq.SendMessage("Hit");
		Assert.Equal("materialSelected", r.material.name);
		Assert.Equal("square2", sq.GetComponent<Animation>().playing);
		Engine.RunFor(0.25f);
		Assert.Equal("materialNormal", r.material.name);
	}

	[Fact]
	public void TheTargetArrowPointsAtTheMissionTarget()
	{
		GameObject arrow = new GameObject("arrow");
		arrow.AddComponent<TargetArrowScript>();
		arrow.transform.position = new Vector3(2, 1, 0);
		PlayerScript.missionTarget = new GameObject("boss").transform;
		PlayerScript.missionTarget.position = new Vector3(2, 6, 0);
		Engine.Run(1);
		// From (2,1) to (2,6) is straight up, which is 90 degrees about z.
		Assert.Equal(90f, arrow.transform.eulerAngles.z, 2);
		// missionTarget is static, so it is cleared to keep it out of other tests.
		PlayerScript.missionTarget = null;
	}

	[Fact]
	public void AFloatingTextGoesAfterItsWait()
	{
		StartGame();
		UseStation("Kylocke's Stand");   // no World Fragments: the error text
		GameObject txt = Engine.Find("txtError(Clone)");
		// The error text is still present at 0.9 seconds and gone by 1.1.
		Engine.RunFor(0.9f);
		Assert.True(txt);
		Engine.RunFor(0.2f);
		Assert.False(txt);
	}

	[Fact]
	public void TheCinematicTypesOnePhraseACallAfterASecond()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Cinematic cin = new GameObject("cinematic").AddComponent<Cinematic>();
		Engine.Press("Space");
		Engine.RunFor(0.9f);
		// Nothing is typed before the first second has passed.
		Assert.Equal("", cin.mainText.text);
		Engine.RunFor(1f);
		Assert.Equal("COLLECT RESOURCES\nFOR CRAFTING", cin.mainText.text);
		// The next press brings the following phrase within two seconds.
		Engine.Press("Space");
		Engine.RunFor(2f);
		Assert.Equal("SAVE THE GALAXY", cin.mainText.text);
		Assert.Empty(Engine.errors);
	}
}
