using UnityEngine;

/// <summary>
/// The result window of a battle. Its prefab holds one result panel for each kind of stage
/// (normal, scenario, infinity, guild raid, PVP); opening the window shows the panel of the
/// stage just played and hides the others.
/// </summary>
public class DungeonResultGUI : WindowGUI
{
	[SerializeField]
	private DungeonResultNormalGUI uiNormalResult = null;
	[SerializeField]
	private DungeonResultInfinityGUI uiInfinityResult = null;
	[SerializeField]
	private DungeonResultScenarioGUI uiScenarioResult = null;
	[SerializeField]
	private GuildRaidResultGUI uiGuildRaidResult = null;
	[SerializeField]
	private PVPResultGUI uiPVPResult = null;

	public override bool OpenWindow()
	{
		if (base.OpenWindow() == false)
			return false;

		ShowResultPanel();
		return true;
	}

	/// <summary>
	/// The panel of the current stage: guild raid and PVP by stage type, scenario and infinity by
	/// dungeon, the normal panel for everything else.
	/// </summary>
	private MonoBehaviour SelectResultPanel()
	{
		GameStageType stageType = (GameStage.instance != null) ? GameStage.instance.stageType : GameStageType.Normal;

		if (stageType == GameStageType.PVP || stageType == GameStageType.DimensionBreak)
			return uiPVPResult;
		if (stageType == GameStageType.GuildRaidDungeon)
			return uiGuildRaidResult;

		DungeonData dungeonData = DungeonManager.instance.curDungeon;
		if (dungeonData != null && GameRule.instance.IsScenarioDungeonType((DungeonType)dungeonData.dgType))
			return uiScenarioResult;
		if (stageType == GameStageType.InfinityDungeon)
			return uiInfinityResult;

		return uiNormalResult;
	}

	/// <summary>
	/// Opens on the panel of the stage just played, set up for a win or a loss, and plays its
	/// rewards.
	/// </summary>
	public void ShowResult(bool isWin)
	{
		OpenWindow();
		MonoBehaviour panel = SelectResultPanel();
		if (panel is DungeonResultNormalGUI)
		{
			(panel as DungeonResultNormalGUI).Init(isWin);
			(panel as DungeonResultNormalGUI).ReadyReward();
		}
		else if (panel is PVPResultGUI)
		{
			(panel as PVPResultGUI).Init(isWin);
			(panel as PVPResultGUI).ReadyReward();
		}
	}

	private void ShowResultPanel()
	{
		MonoBehaviour selected = SelectResultPanel();
		MonoBehaviour[] panels = { uiNormalResult, uiInfinityResult, uiScenarioResult, uiGuildRaidResult, uiPVPResult };
		for (int i = 0; i < panels.Length; ++i)
		{
			if (panels[i] == null)
				continue;
			panels[i].gameObject.SetActive(panels[i] == selected);
		}
	}
}
