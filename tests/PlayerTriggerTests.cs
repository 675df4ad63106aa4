using UnityEngine;
using Xunit;

public class PlayerTriggerTests : Scene
{
	[Fact]
	public void RemembersThePortalWhileThePlayerStandsInIt()
	{
		PlayerTrigger trigger = new GameObject("trigObj").AddComponent<PlayerTrigger>();
		GameObject portal = new GameObject("portal(Clone)") { tag = "portal" };
		GameObject chest = new GameObject("chest");

		trigger.SendMessage("OnTriggerEnter", portal.GetComponent<Collider>());
		trigger.SendMessage("OnTriggerEnter", chest.GetComponent<Collider>());
		Assert.Same(portal, trigger.portal);
		trigger.SendMessage("OnTriggerExit", chest.GetComponent<Collider>());
		Assert.Same(portal, trigger.portal);
		trigger.SendMessage("OnTriggerExit", portal.GetComponent<Collider>());
		Assert.Null(trigger.portal);
	}
}
