/*
 * Shows the stage-start banner with the dungeon name, the mission text and a boss or normal state.
 * OnShowStartGUIStart stores the current dungeon and region from DungeonManager, sets the state,
 * fills the texts, opens the window and plays the intro tween. When the Instant01-group tween
 * completes, OnShowStageTitleOutComplete unsubscribes, closes the window and raises
 * OnCompleteGameStartEvent. The cached dungeon and region must be set before UpdateMissinInfo
 * runs, because it uses them for the name.
 */
using UnityEngine;
using System.Text;
using System;

public class GameStartGUI : WindowGUI 
{
	[SerializeField] UILabel uiDungeonName;
	[SerializeField] UILabel uiMissionInfo;
	[SerializeField] UITweener	uiDirectGO;
	[SerializeField] SpriteOnOff uiDungeonTypeOnOff;

	#region Private Field 
	/// <summary>
	/// Set in OnShowStartGUIStart and read by UpdateMissinInfo to build the dungeon name.
	/// </summary>
	private DungeonData	currentDungeon = null;
	private RegionData currentRegion	= null;
	#endregion

	//EventListener
	public delegate void OnCompleteGameStartHandler();
	public event OnCompleteGameStartHandler OnCompleteGameStartEvent;

	#region Unity Function 
	protected override void Awake()
	{
	}
	protected override void Start ()
	{	
	}
	protected override void OnEnable()
	{
	}
	protected override void OnDisable()
	{
	}
	protected override void OnDestroy()
	{
	}
	#endregion
	
	#region OnShowStartGUIStart 
	public void OnShowStartGUIStart()
	{
		currentDungeon = DungeonManager.instance.curDungeon;
		currentRegion = DungeonManager.instance.curRegion;

		// A boss dungeon sets the toggle to Off; any other dungeon sets it to On.
		if (GameRule.instance.IsBossDungeonType((DungeonType)currentDungeon.dgType) == true)
		{
			uiDungeonTypeOnOff.state = ButtonState.Off;
		}
		else
		{
			uiDungeonTypeOnOff.state = ButtonState.On;
		}
		UpdateMissinInfo();

		OpenWindow();
		
		//呼叫隱藏的Tween
		UITweener tween = AnimationUtil.GetTweenAtGroupIDInThisObject(uiDirectGO.gameObject, (int)UIPanelTableID.Instant01);
		// Only the Instant01-group tween is listened to, but the whole uiDirectGO group is played.
		tween.OnCompleteEvent += OnShowStageTitleOutComplete;
		AnimationUtil.PlayTween(uiDirectGO.gameObject);
	}
	/// <summary>
	/// Picks the mission text by stage type. With no GameStage, the text is cleared and the name is
	/// left unchanged. PVP and DimensionBreak use mainDesc as it is. InfinityDungeon puts endTurn
	/// into mainDesc's {0}. Mission00 to Mission04, when the dungeon has a mission type, build
	/// challenge text. Every other stage type gets empty text.
	/// </summary>
	private void UpdateMissinInfo()
	{
		DungeonData dgData		= DungeonManager.instance.curDungeon;
		int dungeonID			= dgData.dgId;
		DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(dungeonID);

		if (GameStage.instance == null)
		{
			uiMissionInfo.text = string.Empty;
			return;
		}
		uiDungeonName.text = GameRule.instance.GetDungeonName(currentDungeon, currentRegion);
		GameStageType stageType = GameStage.instance.stageType;

		if (stageType == GameStageType.PVP || stageType == GameStageType.DimensionBreak)// PVP or 次元攻防
		{
			uiMissionInfo.text = dgData.mainDesc;
		}
		else if(stageType == GameStageType.InfinityDungeon) //無限塔
		{
			uiMissionInfo.text = string.Format(dgData.mainDesc,dgData.endTurn);
		}
		else if (stageType >= GameStageType.Mission00 && stageType <= GameStageType.Mission04 && dungeonMissionType != DungeonMissionType.None) // 挑戰關卡
		{
			string missionString = string.Empty;
			DungeonMissionType difficulty = DungeonManager.instance.curDungeonMission;
			// With no selected difficulty, the mission table's descriptions are used first. Each
			// valid one is a hex string, converted to a string table id, and is followed by a
			// newline. If none is valid, GetMissionDesc is used instead.
			if (difficulty == DungeonMissionType.None)
			{
				MissionData missionData = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
				if (missionData != null)
				{
					// mission description
					if (Global.IsValidValue(missionData.missionDisc1))
					{
						missionString = string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc1)));
					}
					if (Global.IsValidValue(missionData.missionDisc2))
					{
						missionString += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc2)));
					}
					if (Global.IsValidValue(missionData.missionDisc3))
					{
						missionString += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc3)));
					}
				}
				if (string.IsNullOrEmpty(missionString) == true)
				{	
					missionString = GetMissionDesc();
				}
			}
			else
			{
				missionString = GetMissionDesc();
			}
			uiMissionInfo.text = missionString;
		}
		else
		{
			uiMissionInfo.text = string.Empty;
		}	
	}
	/// <summary>
	/// With no mission type, mainDesc is split on the two characters backslash and n. Invalid
	/// pieces are dropped and the rest are joined with real newlines, so "A\nB" becomes two lines.
	/// Otherwise the challenge quest text comes from the map prefab and mission type.
	/// </summary>
	private string GetMissionDesc()
	{
		int dungeonID			= DungeonManager.instance.curDungeonId;
		DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(dungeonID);

		if (dungeonMissionType == DungeonMissionType.None)
		{
			string[] split = DungeonManager.instance.curDungeon.mainDesc.Split(new string[] { "\\n" }, StringSplitOptions.None);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < split.Length; ++i)
			{
				string eachSplit;
				if (split.Length > i)
				{
					eachSplit = split[i];
				}
				else
				{
					eachSplit = string.Empty;
				}

				if (Global.IsValidValue(eachSplit) == true)
				{
					if (sb.Length > 0)
					{
						sb.Append("\n");
					}
					sb.Append(eachSplit);
				}
			}
			return sb.ToString();
		}
		else
		{
			DungeonData dungeonData = DungeonManager.instance.curDungeon;
			return DungeonManager.instance.GetChallengeQuestInfo( dungeonData.mapPrefeb,  dungeonMissionType);
		}
	}

	public void OnShowStageTitleOutComplete()
	{
		UITweener tween = AnimationUtil.GetTweenAtGroupIDInThisObject(uiDirectGO.gameObject, (int)UIPanelTableID.Instant01);
		// The same tween is looked up again to unsubscribe, because no reference to it is kept.
		tween.OnCompleteEvent -= OnShowStageTitleOutComplete;
		CloseWindow();
		
		if (OnCompleteGameStartEvent != null)
		{
			OnCompleteGameStartEvent();
		}
	}
	#endregion
}
