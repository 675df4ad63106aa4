using System.Linq;
using UnityEngine;
using Xunit;

public class NpcTests : Scene
{
	// An NPC or stand is a scene trigger: it tells the player what it stands at; Up interacts.
	static void Interact(int npc, GameObject obj = null)
	{
		PlayerScript player = MenuScript.player.GetComponent<PlayerScript>();
		PlayerScript.curInteractObj = obj;
		player.SetCurrentNPC(npc);
		player.W(0);
		Engine.Press("Up");
		Engine.Run(2);
	}

	[Fact]
	public void WorkBotTalksLineByLineOnClicksAndTheTalkEndsAfterTheLast()
	{
		GameScript game = StartGame();
		Assert.False(game.menuTalking.activeSelf);
		Interact(22);
		Assert.True(GameScript.talking);
		Assert.True(game.menuTalking.activeSelf);
		Assert.Equal("WorkBot MMXII", game.txtTalkingName[0].text);

		MenuTalking talking = game.menuTalking.GetComponent<MenuTalking>();
		Click("talking");
		Assert.Equal("HELLO, MASTER. WORKBOT IS HERE TO WORK.", talking.txtTalkingText[0].text);
		Click("talking");
		Engine.RunFor(3);
		Assert.StartsWith("TIP: YOU CAN VIEW YOUR UNLOCKED RECIPES", talking.txtTalkingText[0].text);
		Click("talking");
		Engine.RunFor(3);
		Assert.StartsWith("ALSO, YOU CAN QUICK CRAFT", talking.txtTalkingText[0].text);
		Click("talking");
		Engine.RunFor(1);
		Assert.False(GameScript.talking);
		Assert.False(game.menuTalking.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnItemStandSellsItsItemForCreditsOnce()
	{
		GameScript game = StartGame();
		game.SendMessage("AddItem", new Package(new Item(52, 9999, 0, 0, 0, new int[3]), new GameObject("i(Clone)")));
		GameObject stand = (GameObject)Network.Instantiate(Resources.Load("obj/itemStand"), new Vector3(10, 0, 0), Quaternion.identity, 0);
		ItemStandScript script = stand.GetComponent<ItemStandScript>();
		int cost = int.Parse(script.txtCost[0].text);
		Assert.NotEqual("", script.txtName[0].text);

		Interact(53, stand);
		Assert.Equal(9999 - cost, game.GetCredits());
		Assert.False(script.icon.activeSelf);
		Assert.Equal(stand.transform.position, Engine.Objects.Last(o => o.name == "i(Clone)").transform.position);
		Engine.RunFor(1);
		Interact(53, stand);
		Assert.Equal(9999 - cost, game.GetCredits());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChipStandRefusesWhenCreditsAreShort()
	{
		GameScript game = StartGame();
		GameObject stand = (GameObject)Network.Instantiate(Resources.Load("obj/chipStand"), new Vector3(10, 0, 0), Quaternion.identity, 0);
		ItemStandScript script = stand.GetComponent<ItemStandScript>();
		Assert.Equal("cc" + Field<int>(script, "itemID"), script.icon.GetComponent<Renderer>().material.name);

		Interact(53, stand);
		Assert.True(script.icon.activeSelf);
		Assert.Contains(Engine.Objects, o => o.name == "txtError(Clone)");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "i(Clone)");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void KylockesStandSellsForWorldFragments()
	{
		GameScript game = StartGame();
		game.SendMessage("AddItem", new Package(new Item(51, 30, 0, 0, 0, new int[3]), new GameObject("i(Clone)")));
		KylockeStand stand = new GameObject("kylockeStand").AddComponent<KylockeStand>();
		stand.transform.position = new Vector3(10, 0, 0);
		stand.SendMessage("Set", new[] { 800, 25 });
		Assert.Equal("25", stand.txtCost[0].text);

		Interact(53, stand.gameObject);
		Assert.Equal(5, game.GetFragments());
		Assert.Contains(Engine.Objects, o => o.name == "i(Clone)" && o.transform.position == stand.transform.position);
		Assert.Empty(Engine.errors);
	}
}
