/*
 * Checks that a tier-3 item's inventory icon back plays its animation while a tier-1 one does not.
 * It also checks that putting an item in the craft slot of the same number leaves that animation
 * running.
 */
using UnityEngine;
using Xunit;

public class SyncAndIconTests : Scene
{
	[Fact]
	public void ATier3ItemsIconBackIsAnimatedAndAPlainOneIsNot()
	{
		// Item 301 in slot 1 at tier 3, and item 302 in slot 2 at tier 1.
		Owns(1, 301, 1, 2, 302, 1);
		Saved("01tier", 3);
		Saved("02tier", 1);
		GameScript game = StartGame();
		Engine.Run(1);
		Assert.Equal(1, ((AnimIcon)game.invIconBack[1].GetComponent("AnimIcon")).anim);
		Assert.True(game.invIconBack[1].GetComponent<Animation>().isPlaying);
		Assert.False(game.invIconBack[2].GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void AnEmblemInACraftSlotLeavesTheAnimatedIconBackOfTheInventorySlotOfTheSameNumber()
	{
		Owns(1, 301, 1, 2, 101, 1);
		Saved("01tier", 3);   // the sword in slot 1 is tier 3
		GameScript game = StartGame();
		UseStation("Gear Forge");
		ClickSlot(2);
		ClickSlot(1, "craft");
		Assert.Equal(101, Field<Item[]>(game, "craft")[1].id);
		Assert.Equal(1, ((AnimIcon)game.invIconBack[1].GetComponent("AnimIcon")).anim);
		Assert.True(game.invIconBack[1].GetComponent<Animation>().isPlaying);
		Assert.Empty(Engine.errors);
	}
}
