using System.Reflection;
using UnityEngine;
using Xunit;

public class MercenaryTests
{
	[Fact]
	public void HeroChosenAsMyMercenaryIsSetOnTheServer()
	{
		Wire.Lobby();
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);
			InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
			InventoryCreatureSmall_MyMercenary component = window.GetComponent<InventoryCreatureSmall_MyMercenary>();
			window.SetInventoryType(SmallInventoryType.MyMercenary);
			GUIManager.instance.OpenWindow(WindowType.InventoryCreatureSmall);
			Assert.True(window.isOpened);

			// The private selection handler is invoked directly, with the hero idx 4242 and true.
			typeof(InventoryCreatureSmall_MyMercenary).GetMethod("OnSelectItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, new object[] { 4242L, true });

			Assert.Contains("\"crs_idx\":4242", Server.Sent("SET_HIRED_SOLDIER"));
			// The window closes as soon as the request goes out, before any reply.
			Assert.False(window.isOpened);
			Assert.True(Server.Reply("SET_HIRED_SOLDIER", "{\"CMD\":\"SET_HIRED_SOLDIER\",\"ERROR\":0}"));
			Assert.Equal(4242L, NetworkManager.instance.hiredSoldierIdx);
		}
		finally
		{
			Game.Reset();
		}
	}
}
