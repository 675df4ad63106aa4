/*
 * Checks that the level-0 menu starts a server on level 1 with a new Starfarer, its player on
 * layer 8 and item 300 equipped.
 */
using UnityEngine;
using Xunit;

public class MenuStartTests : Scene
{
	[Fact]
	public void MenuStartsASinglePlayerGameWithTheSlotsCharacter()
	{
		GameScript game = StartGame();

		Assert.True(MenuScript.player);
		Assert.NotNull(Engine.Existing<PlayerScript>(MenuScript.player));
		Assert.Equal(8, MenuScript.player.layer);
		Assert.True(Network.isServer);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menuu.newchar);
		Assert.Equal("Starfarer", game.txtName[0].text);
		Assert.Equal(300, GameScript.equippedIDs[0]);
	}
}
