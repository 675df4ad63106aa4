/*
 * Drives the ship's talking robots and shops through UseStation, which touches an object and
 * presses Up, then checks the talk menu, credits, fragments and dropped items. The talk tests
 * click the "talking" object either to finish the line being written or to move to the next one.
 * RunFor pauses let each line finish writing, so the next click advances. Each shop test buys
 * once, then presses Up again to show that no second sale happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NpcTests : Scene
{
	[Fact]
	public void WorkBotTalksLineByLineOnClicksAndTheTalkEndsAfterTheLast()
	{
		GameScript game = StartGame();
		Assert.False(game.menuTalking.activeSelf);
		UseStation("WorkBot");
		Assert.True(GameScript.talking);
		Assert.True(game.menuTalking.activeSelf);
		Assert.Equal("WorkBot MMXII", game.txtTalkingName[0].text);

		MenuTalking talking = game.menuTalking.GetComponent<MenuTalking>();
		// A tenth of a second writes only the first seven characters of the greeting.
		Engine.RunFor(0.1f);
		Assert.Equal("HELLO, ", talking.txtTalkingText[0].text);   // letter by letter; a click shows the rest
		Assert.True(MenuTalking.isWriting);
		Assert.False(talking.bit.activeSelf);
		Click("talking");
		Assert.Equal("HELLO, MASTER. WORKBOT IS HERE TO WORK.", talking.txtTalkingText[0].text);
		Assert.Equal(talking.txtTalkingText[0].text, talking.txtTalkingText[1].text);
		// bit stays hidden while the line is being written and shows once it is complete.
		Assert.True(talking.bit.activeSelf);
		// With the line already complete, this click moves on to the next line. The three-second
		// run lets that tip finish writing before the next click.
		Click("talking");
		Engine.RunFor(3);
		Assert.StartsWith("TIP: YOU CAN VIEW YOUR UNLOCKED RECIPES", talking.txtTalkingText[0].text);
		Click("talking");
		Engine.RunFor(3);
		Assert.StartsWith("ALSO, YOU CAN QUICK CRAFT", talking.txtTalkingText[0].text);
		// The click after the last line ends the talk, and a second's run lets the menu close.
		Click("talking");
		Engine.RunFor(1);
		Assert.False(GameScript.talking);
		Assert.False(game.menuTalking.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnItemStandSellsItsItemForCreditsOnce()
	{
		// Slot 1 holds 9999 of item 52, the balance that GetCredits reports, so the sale leaves
		// 9999 minus the price.
		Owns(1, 52, 9999);
		GameScript game = StartGame();
		GameObject stand = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), new Vector3(10, 0, 0), Quaternion.identity, 0);
		ItemStandScript script = stand.GetComponent<ItemStandScript>();
		// The price is read from the stand's own cost text, so the test holds whatever item and
		// price the stand shows.
		int cost = int.Parse(script.txtCost[0].text);
		Assert.NotEqual("", script.txtName[0].text);

		UseStation("itemStand(Clone)");
		Assert.Equal(9999 - cost, game.GetCredits());
		Assert.False(script.icon.activeSelf);
		// The bought item is the newest i(Clone), dropped on the stand's position.
		Assert.Equal(stand.transform.position, Engine.Objects.Last(o => o.name == "i(Clone)").transform.position);
		Engine.RunFor(1);
		Program.Do("press Up");
		// A second Up after a second charges nothing more.
		Assert.Equal(9999 - cost, game.GetCredits());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChipStandRefusesWhenCreditsAreShort()
	{
		GameScript game = StartGame();
		GameObject stand = (GameObject)Network.Instantiate(Resources.Load("obj/chipStand"), new Vector3(10, 0, 0), Quaternion.identity, 0);
		ItemStandScript script = stand.GetComponent<ItemStandScript>();
		// The icon's material is named cc plus the stand's private itemID, which Field reads by
		// reflection.
		Assert.Equal("cc" + Field<int>(script, "itemID"), script.icon.GetComponent<Renderer>().material.name);

		UseStation("chipStand(Clone)");
		// The refusal leaves the icon shown, shows txtError and drops no item.
		Assert.True(script.icon.activeSelf);
		Assert.Contains(Engine.Objects, o => o.name == "txtError(Clone)");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "i(Clone)");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void KylockesStandSellsForWorldFragments()
	{
		// Slot 1 holds 30 of item 51, the fragments. The gift costs 25, which leaves 5.
		Owns(1, 51, 30);
		GameScript game = StartGame();
		KylockeStand stand = Engine.Find("Kylocke's Stand").GetComponent<KylockeStand>();
		Assert.Equal("Mystery Gift", stand.txtName[0].text);
		Assert.Equal("25", stand.txtCost[0].text);

		UseStation("Kylocke's Stand");
		Assert.Equal(5, game.GetFragments());
		// The gift that drops is item 54, known by its icon material.
		Assert.Equal("i54", Engine.Find("i(Clone)").GetComponent<Renderer>().material.name);
		Program.Do("wait 1");
		Program.Do("press Up");   // 5 left: refused
		Assert.Equal(5, game.GetFragments());
		// Still only the one item that the first sale dropped.
		Assert.Single(Engine.Objects, o => o.name == "i(Clone)");
		Assert.NotNull(Engine.Find("txtError(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HelpBotSaysItsThreeLinesAndTheNextClickEndsTheTalk()
	{
		GameScript game = StartGame();
		UseStation("HelpBot");
		Assert.Equal("HelpBot XVII", game.txtTalkingName[0].text);
		// The first line is on screen after UseStation. Each click after a three-second run moves
		// to the next line, and the third click ends the talk.
		for (int i = 0; i < 3; i++) {
			Engine.RunFor(3);
			Click("talking");
		}
		Engine.RunFor(1);
		Assert.False(GameScript.talking);
		Assert.False(game.menuTalking.activeSelf);
		Assert.Empty(Engine.errors);
	}
}
