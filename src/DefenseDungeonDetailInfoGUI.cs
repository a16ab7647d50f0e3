/*
 * Shows the detail panel for DungeonManager's current dungeon and starts play from it.
 * UpdateDisplay fills in the name, stamina cost, turn limit, mission and tip text. It sets the
 * enter button from GameRule.CanPlayDungeon and refreshes the attack team and defense reward child
 * views. The click handlers are added in Awake and removed in OnDestroy; they open the tip board,
 * reward popup or map buff popup, or run CheckEnterPreCondition before starting a game. The
 * dungeon's dgType chooses the start path (DungeonManager when 0, DungeonDefenseManager otherwise)
 * and whether the reward popup is available.
 */
using UnityEngine;

public class DefenseDungeonDetailInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiDungeonName;
	[SerializeField]
	private UILabel uiStamina;
	[SerializeField]
	public SpriteOnOff uiEnterButton;
	[SerializeField]
	public DungeonDetailAttackTeamGUI uiAttackTeam;
	[SerializeField]
	private UIButton uiTipBoardButton;
	[SerializeField]
	private DungeonDetailDefenseRewardInfo uiDefenseReward;
	[SerializeField]
	public UIButton uiRewardInfoDefenseButton;
	[SerializeField]
	private UILabel uiDungonLimitTurn;
	[SerializeField]
	private UILabel uiDungonLimitTurnTitle;
	[SerializeField]
	private UILabel uiMissionDesc;
	[SerializeField]
	private UILabel uiTipDesc;
	[SerializeField]
	private UILabel uiTipTitle;
	[SerializeField]
	private UIButton uiMapBuffButton;
	[SerializeField]
	public EventRegionInfoUI uiEventInfo;
	[SerializeField]
	public SpriteOnOff uiRewardInfo;

	/// <summary>
	/// Assigned only in UpdateDisplay and read by the update methods and by the enter, reward and
	/// confirm handlers, so UpdateDisplay has to run before those buttons are used.
	/// </summary>
	DungeonData currentDungeonData;

	/// <summary>
	/// 멤버 초기화
	/// </summary>
	protected override void Awake()
	{
		// The reward SpriteOnOff gets the same caption for all three states, so its text stays
		// fixed while UpdateDungeonInfo switches it between On and Off.
		uiRewardInfoDefenseButton.titleText = StringTableManager.GetString(UIText.DefenseRewardInfoButtonTitle);
		uiDungonLimitTurnTitle.text = StringTableManager.GetString(UIText.CommonTurn);

		uiRewardInfo.SetOnLabel(StringTableManager.GetString(UIText.DefenseRewardInfoButtonTitle));
		uiRewardInfo.SetOffLabel(StringTableManager.GetString(UIText.DefenseRewardInfoButtonTitle));
		uiRewardInfo.SetNoneLabel(StringTableManager.GetString(UIText.DefenseRewardInfoButtonTitle));

		UIEventListener.Get(uiTipBoardButton.gameObject).onClick += OnTipBoardButtonPressed;
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;
		UIEventListener.Get(uiMapBuffButton.gameObject).onClick += OnMapBuffButtonPressed;
		UIEventListener.Get(uiRewardInfoDefenseButton.gameObject).onClick += OnRewardInfoButtonPressed;
	}

	/// <summary>
	/// 활성화
	/// </summary>
	protected override void OnEnable()
	{
	}

	/// <summary>
	/// 비활성화
	/// </summary>
	protected override void OnDisable()
	{
	}

	/// <summary>
	/// 초기 데이터 표시.
	/// </summary>
	protected override void Start()
	{		
	}

	/// <summary>
	/// 클래스 인스턴스가 소멸 될때 마지막으로 호출 된다.
	/// </summary>
	protected override void OnDestroy()
	{
		// The null guards skip references that are unassigned or already destroyed at teardown.
		if (uiMapBuffButton != null)
			UIEventListener.Get(uiMapBuffButton.gameObject).onClick -= OnMapBuffButtonPressed;

		if (uiRewardInfoDefenseButton != null)
			UIEventListener.Get(uiRewardInfoDefenseButton.gameObject).onClick -= OnRewardInfoButtonPressed;

		if (uiTipBoardButton != null)
			UIEventListener.Get(uiTipBoardButton.gameObject).onClick -= OnTipBoardButtonPressed;

		if (uiEnterButton != null)
			UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnEnterButtonPressed;
	}

	/// <summary>
	/// 윈도을 연다.
	/// </summary>
	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	/// <summary>
	/// 윈도을 닫는다.
	/// </summary>
	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	/// <summary>
	/// 스테이지 정보를 표시한다.
	/// </summary>
	/// <param name="dungeonData">Dungeon data.</param>
	public void UpdateDisplay(DungeonData dungeonData)
	{
		// The shown dungeon is always taken from DungeonManager.instance.curDungeon.
		// UpdateEnterButton runs here because CheckEnterPreCondition later refuses entry unless
		// the state it sets is On.
		currentDungeonData = DungeonManager.instance.curDungeon;

		UpdateDungeonInfo();
		UpdateEnterButton();
		uiAttackTeam.UpdateDisplay(AttackTeamManager.instance);

		uiDefenseReward.UpdateDisplay();
	}

	void UpdateDungeonInfo()
	{
		uiStamina.text = string.Format(StringTableManager.GetString(UIText.StatInteger), GameRule.GetDungeonCost(currentDungeonData));

		RegionData currentRegion = DungeonManager.instance.curRegion;
		uiDungeonName.text = GameRule.instance.GetDungeonName(currentDungeonData, currentRegion);

		// Mission Info
		MissionData missionData = MissionDataManager.GetData(currentDungeonData.dgId);

		uiDungonLimitTurn.text = missionData.turnlimit.ToString();

		string missionText = string.Empty;

		uiDungonLimitTurn.text = missionData.turnlimit.ToString();

		// Up to three mission lines are appended in order, each ending in a newline. Each valid
		// missionDisc goes through DataFunc.ConverHexToDec before the string-table lookup. With
		// only lines one and three valid, the text is line one, newline, line three, newline.
		if (Global.IsValidValue(missionData.missionDisc1))
		{
			missionText = string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc1)));
		}

		if (Global.IsValidValue(missionData.missionDisc2))
		{
			missionText += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc2)));
		}

		if (Global.IsValidValue(missionData.missionDisc3))
		{
			missionText += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionData.missionDisc3)));
		}

		// If no mission line was valid, the generic main mission description replaces the empty
		// text.
		if (string.IsNullOrEmpty(missionText))
		{
			missionText = StringTableManager.GetString(UIText.MainMissionShortDesc);
		}

		uiMissionDesc.text = missionText;
		
		// For dgType 0 the reward button is Off and the mission text doubles as the tip. Any other
		// type turns the button On and shows the DefenseStageInfo guide, or an empty string when
		// no entry exists for the id.
		if (currentDungeonData.dgType == 0)
		{
			uiRewardInfo.state = ButtonState.Off;
			uiTipDesc.text = missionText;
		}
		else
		{
			uiRewardInfo.state = ButtonState.On;

			DefenseStageInfo defenseStageInfo = DefenseStageInfoManager.GetData(currentDungeonData.dgId);
			uiTipDesc.text = (defenseStageInfo == null ? string.Empty : defenseStageInfo.dgGuide);

		}

		uiTipTitle.text = StringTableManager.GetString(UIText.DefenseDungeonInfo);

		uiEventInfo.gameObject.SetActive(false);
	}

	void UpdateEnterButton()
	{
		// The result maps directly to On or Off.
		bool result = GameRule.CanPlayDungeon(currentDungeonData.dgId, false);
		if (result)
		{
			uiEnterButton.state = ButtonState.On;
		}
		else
		{
			uiEnterButton.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// TipBoard 버튼 클릭 시.
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnTipBoardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		// Order matters here: the DungeonInfo window closes, the DungeonBoard is created through a
		// Create event, then it is fetched, given the current region and dungeon, and opened.
		GUIManager.instance.CloseWindow(WindowType.DungeonInfo);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonBoard);
		DungeonBoardGUI gui = GUIManager.instance.GetWindow(WindowType.DungeonBoard) as DungeonBoardGUI;
		gui.SetDungeonBoardData(DungeonManager.instance.curRegion, DungeonManager.instance.curDungeon);
		gui.OpenWindow();
	}

	/// <summary>
	/// 보상 정보 버튼 클릭 시.
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnRewardInfoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		// The touch sound still plays when dgType 0 stops the popup from opening.
		if (currentDungeonData.dgType == 0)
			return;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DefenseRewardInfoPopup);
		GUIManager.instance.OpenWindow(WindowType.DefenseRewardInfoPopup);
	}

	/// <summary>
	/// Enter 버튼 클릭 시
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnEnterButtonPressed(GameObject go)
	{
		// Passing true lets failed checks give sound or alarm feedback. On success, dgType picks
		// the manager that starts the game. A short team is asked to confirm first, and the start
		// then happens in OnResponseAttackMemberInsufficient.
		bool enterResult = CheckEnterPreCondition(true);
		if (enterResult)
		{
			if (currentDungeonData.dgType == 0)
				DungeonManager.instance.StartGame();
			else
				DungeonDefenseManager.instance.StartGame();
		}
	}

	/// <summary>
	/// The checks run in order and stop at the first failure. First the game-start check, then the
	/// enter button state, then at least one valid member in slots 0 to 4 of the played team.
	/// Outside repeat play, the last check requires a full team or one that uses every owned
	/// creature. Only the last three checks give feedback, and only when isShowAlarm is true.
	/// </summary>
	bool CheckEnterPreCondition(bool isShowAlarm = false)
	{
		if (DungeonManager.instance.IsEnableStartGame(true) == false)
			return false;

		if (uiEnterButton.state != ButtonState.On)
		{
			if (isShowAlarm)
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

			return false;
		}

		bool haveAnyMember = false;
		int playedTeamIndexId = AttackTeamManager.instance.playedTeamIndex;
		for (int i = 0; i < 5; i++)
		{
			long id = AttackTeamManager.instance.GetMember(playedTeamIndexId, i);
			if (Global.IsValidValue(id))
			{
				haveAnyMember = true;
				break;
			}
		}

		if (haveAnyMember == false)
		{
			if (isShowAlarm)
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);

			return false;
		}

		if (RepeatPlayManager.instance.isRepeating == false)
		{
			playedTeamIndexId = AttackTeamManager.instance.playedTeamIndex;

			int creatureCount = AttackTeamManager.instance.GetMemberCount(playedTeamIndexId);
			// Example: with maxSelectMemeberCount 5, a team of 3 and 10 owned creatures, the
			// confirm prompt appears and false is returned. With only 3 owned creatures the team
			// cannot grow, so entry proceeds.
			if (creatureCount < AttackTeamManager.instance.maxSelectMemeberCount && creatureCount < InventoryCreatureManager.instance.count)
			{
				if (isShowAlarm)
					AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(ClientMessage.AttackTeamInsufficient), OnResponseAttackMemberInsufficient);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Starts the game only on OK, using the same dgType rule as OnEnterButtonPressed; any other
	/// answer leaves the panel as it is.
	/// </summary>
	void OnResponseAttackMemberInsufficient(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResult.ResultType.OK)
		{
			if (currentDungeonData.dgType == 0)
				DungeonManager.instance.StartGame();
			else
				DungeonDefenseManager.instance.StartGame();
		}
	}


	void OnMapBuffButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidMapBonusPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidMapBonusPopupGUI);
	}
}
