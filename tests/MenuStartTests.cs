using UnityEngine;
using Xunit;

public class MenuStartTests : Scene
{
	[Fact]
	public void MenuStartsASinglePlayerGameWithTheSlotsCharacter()
	{
		Engine.RegisterLevel(0, () => { GameObject menu = new GameObject("Menu"); menu.AddComponent<Menuu>(); menu.AddComponent<MenuScript>(); });
		Engine.RegisterLevel(1, () =>
		{
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.AddComponent<GameScript>();
			cam.AddComponent<SpawnerScript>();
		});
		Engine.RegisterPrefab("player", p => p.AddComponent<PlayerScript>());
		Application.LoadLevel(0);
		Engine.Run(5);

		Assert.True(MenuScript.player);
		Assert.NotNull(Engine.Existing<PlayerScript>(MenuScript.player));
		Assert.Equal(8, MenuScript.player.layer);
		Assert.True(Network.isServer);
		Assert.Equal(1, Application.loadedLevel);
		GameScript game = Engine.Find("Main Camera").GetComponent<GameScript>();
		Assert.True(Menuu.newchar);
		Assert.Equal("Starfarer", game.txtName[0].text);
		Assert.Equal(300, GameScript.equippedIDs[0]);
	}
}
