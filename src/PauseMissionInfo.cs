/*
 * Shows the current dungeon's name and up to three sub-mission lines on the pause screen.
 * StartGame fills in the name. Init picks one description text by region and mission type, splits
 * it on newlines, gives each non-empty line to one of the first count mission elements, and hides
 * the rest.
 */
using UnityEngine;

/// <summary>
/// 어드밴스드 퀘스트 참여시 미션정보 클래스.
/// </summary>	
public class PauseMissionInfo : WindowGUI 
{
	#region Enum
	#endregion

	#region Public, Protected Married Variable
	#endregion

	#region Public, Protected Default Variable
	#endregion

	#region Inspector
	[SerializeField]
	private UILabel				uiDungeonName;

	[SerializeField]
	private MissionInfoElementGUI[]		uiSubMissionElements = new MissionInfoElementGUI[3];
	#endregion

	#region Private Variable
	/// <summary>
	/// Number of slots Init may fill; set from its count argument and used as the boundary between
	/// the filling loop and the hiding loop.
	/// </summary>
	private int				maxCount = 0;
	#endregion

	#region Mono
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable()
	{
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	#endregion

	#region Public, Protected Do Function
	/// <summary>
	/// windows open
	/// </summary>
	public override bool OpenWindow()	{
		return base.OpenWindow();
	}

	/// <summary>
	/// windows close
	/// </summary>
	public override bool CloseWindow()	{
		return base.CloseWindow();
	}

	public void StartGame()	{
		uiDungeonName.text	= GameRule.instance.GetDungeonName(DungeonManager.instance.curDungeon, DungeonManager.instance.curRegion);
	}

	public void Init(int count)
	{
		// A count above 3 returns without touching the elements, since only three slots are
		// handled below.
		if (count > 3)	return;

		maxCount			= count;

		string			description		= string.Empty;

		DungeonMissionType missionType = DungeonManager.instance.curDungeonMission;

		// The description comes from one of three sources. ChallengeEpic regions use challenge
		// quest info keyed by the map prefab and end turn. Exploration quests use up to three
		// string-table entries from mission data. Everything else uses challenge quest info with
		// -1 as the turn. Each source falls back to MainMissionShortDesc.
		if (DungeonManager.instance.curRegion.regionType == (byte)DungeonType.ChallengeEpic)
		{
			// 루시아의 사원은 short description 을 별도로 지정서 사용한다.
			int endTurn = DungeonManager.instance.curDungeon.endTurn;
			string reference = DungeonManager.instance.curDungeon.mapPrefeb;

			string value = DungeonManager.instance.GetChallengeQuestInfo(reference, missionType, endTurn);
			if (string.IsNullOrEmpty(value))
				description = StringTableManager.GetString(UIText.MainMissionShortDesc);
			else
				description = value;
		}
		else if (missionType == DungeonMissionType.ExplorationQuest)
		{
			MissionData data = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
			if (data != null)
			{
				// Each entry is stored as a hexadecimal key, converted to decimal for the lookup,
				// and ends with a newline so that it becomes its own line after the split below.
				if (Global.IsValidValue(data.missionDisc1))
					description = string.Format("{0}\n",StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc1)));

				if (Global.IsValidValue(data.missionDisc2))
					description += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc2)));

				if (Global.IsValidValue(data.missionDisc3))
					description += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc3)));
			}

			if (string.IsNullOrEmpty(description))
				 description = StringTableManager.GetString(UIText.MainMissionShortDesc);
		}
		else
		{
			string value = DungeonManager.instance.GetChallengeQuestInfo(DungeonManager.instance.curDungeon.mapPrefeb, missionType, -1);
			if (string.IsNullOrEmpty(value))
				description = string.Format("{0}", StringTableManager.GetString(UIText.MainMissionShortDesc));
			else
				description = value;
		}

		// Example: "A\nB\n" with count 3 splits into "A", "B" and "", so slots 0 and 1 show A and
		// B and slot 2 is hidden because its line is empty.
		string[] splits = description.Split('\n');

		for(int i = 0; i < maxCount; ++i)
		{
			string split = splits.Length > i ? splits[i] : string.Empty;
			if(string.IsNullOrEmpty(split))
			{
				uiSubMissionElements[i].gameObject.SetActive(false);
			}
			else
			{
				uiSubMissionElements[i].SetSubMissionContent(split);
				uiSubMissionElements[i].gameObject.SetActive(true);
			}
		}

		// Hides the slots from count up to the third one; for example, count 2 hides only slot 2.
		for(int i = maxCount; i < 3; ++i)
		{
			uiSubMissionElements[i].gameObject.SetActive(false);
		}
	}
	#endregion
}
