using UnityEngine;
using Xunit;

public class DungeonEntryTests
{
	// A lord logged in to the lobby, four heroes on the played team.
	static void Lobby()
	{
		Game.StartAtTitle();
		Game.LogIn();
		for (int i = 0; i < 4; i++)
			AttackTeamManager.instance.SetMember(AttackTeamManager.instance.playedTeamIndex, i, 77L + i);
	}

	static void Press(Component button)
	{
		UIEventListener.Get(button.gameObject).onClick(button.gameObject);
	}

	static void Leave()
	{
		AttackTeamManager.instance.Clear();
		Game.Reset();
	}

	// From the world map, each mode's dungeon opens its own panel of the detail window, whose enter starts it.
	[Theory]
	[InlineData(0x600010, WindowType.DefenseDetailInfoGUI, "REQ_START_GAME_DEFENCE")]
	[InlineData(0x400010, WindowType.DungeonInfoGuildRaid, null)]
	[InlineData(0x500010, WindowType.DungeonInfoDimension, "REQ_STAGE_START")]
	public void ModeDetailOpensItsPanelAndStarts(int dungeonId, WindowType panel, string cmd)
	{
		Lobby();
		try
		{
			GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
			DungeonManager.instance.SetCurrentRegion(dungeonId >> 12);
			if (panel == WindowType.DungeonInfoDimension)
			{
				DimensionBreakManager.instance.OnEnterDungeonList(1280);
				Assert.True(Server.Reply("REQ_STAGE_MATCHING", "{\"ERROR\":0,\"stage\":1,\"dg_code\":\"500010\",\"is_continue\":false,\"is_clear\":0}"));
			}
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(dungeonId);

			WindowGUI window = GUIManager.instance.GetWindow(panel);
			Assert.True(window.isOpened);
			Press((Component)window.GetType().GetField("uiEnterButton").GetValue(window));
			if (cmd != null)
				Assert.NotNull(Server.Sent(cmd));
			else
				Assert.True(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		}
		finally
		{
			Leave();
		}
	}
}
