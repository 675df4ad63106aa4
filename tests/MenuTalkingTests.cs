using UnityEngine;
using Xunit;

public class MenuTalkingTests : Scene
{
	[Fact]
	public void SetWritesLetterByLetterAndClickShowsAll()
	{
		MenuTalking talking = new GameObject("menuTalking").AddComponent<MenuTalking>();
		talking.SendMessage("Set", "Hello there");
		Assert.Equal("H", talking.txtTalkingText[0].text);

		Engine.RunFor(0.1f);
		Assert.Equal("Hello ", talking.txtTalkingText[0].text);
		Assert.True(MenuTalking.isWriting);
		Assert.False(talking.bit.activeSelf);

		talking.SendMessage("Click");
		Assert.Equal("Hello there", talking.txtTalkingText[0].text);
		Assert.Equal("Hello there", talking.txtTalkingText[1].text);
		Assert.True(talking.bit.activeSelf);
		Engine.RunFor(0.5f);
		Assert.Equal("Hello there", talking.txtTalkingText[0].text);
	}
}
