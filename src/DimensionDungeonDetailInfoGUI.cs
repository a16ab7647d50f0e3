/*
 * Shows the current dimension break stage in a window: stage number, dungeon name, the matched
 * opponent, the player's dimension team, the rematch cost and the start and rematch buttons.
 * InitDungeonInfo stores the dungeon and redraws. While the window is enabled, every dimension
 * break network reply takes the dungeon from the current stage info and redraws again. Both
 * buttons act only when UpdateButtons has set them On. A completed game start closes the window,
 * and that handler stays registered from Awake until OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Dungeon detail of a dimension break stage: the stage and its dungeon, the matched opponent,
/// the player's dimension team, the rematch with its cost and the start button.
/// </summary>
public class DimensionDungeonDetailInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiStageName;
	[SerializeField]
	private UILabel uiDungeonName;

	// 상대 정보
	[SerializeField]
	private UILabel uiVSTitle;
	[SerializeField]
	private UILabel uiOpponentName;
	[SerializeField]
	private UILabel uiOpponentLevel;

	// 공략단 정보
	[SerializeField]
	public DungeonDetailAttackTeamGUI uiAttackTeam;
	[SerializeField]
	private UILabel uiAttackTeamTitle;

	// 재매칭
	[SerializeField]
	private SpriteOnOff uiRematchingButton;
	[SerializeField]
	private UILabel uiRematchingCost;

	[SerializeField]
	public SpriteOnOff uiEnterButton;

	/// <summary>
	/// The dungeon shown. InitDungeonInfo sets it, and network replies replace it when a current
	/// stage exists; null shows an empty dungeon name.
	/// </summary>
	private DungeonData currentDungeonData = null;

	protected override void Awake()
	{
		if (uiVSTitle != null)
			uiVSTitle.text = StringTableManager.GetString(UIText.DimensionVSTitle);
		if (uiAttackTeamTitle != null)
			uiAttackTeamTitle.text = StringTableManager.GetString(UIText.DimensionAttackTeam);

		// Unlike the title labels, both buttons are used without a null check here and in
		// UpdateButtons, so they must be assigned.
		uiRematchingButton.SetLabel(StringTableManager.GetString(UIText.DimensionRematchingStage));
		uiEnterButton.SetLabel(StringTableManager.GetString(UIText.DimensionStartGame));

		UIEventListener.Get(uiRematchingButton.gameObject).onClick += OnRematchingButtonPressed;
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;

		// Kept from Awake to OnDestroy, as the normal dungeon detail does, so a started game closes
		// this window even while it is disabled.
		EventGenerator.instance.OnDimensionBreakStartGameCompletedEvent -= OnEventDimensionBreakStartGameCompleted;
		// Removing the handler first keeps it from being added twice if Awake runs again.
		EventGenerator.instance.OnDimensionBreakStartGameCompletedEvent += OnEventDimensionBreakStartGameCompleted;
	}

	protected override void OnEnable()
	{
		// The handler runs only while the window is enabled, so replies that arrive while it is
		// hidden do not redraw it; the next InitDungeonInfo does.
		EventGenerator.instance.OnDimensionBreakNetworkEvent += OnDimensionBreakNetworkEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnDimensionBreakNetworkEvent -= OnDimensionBreakNetworkEvent;
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		if (uiRematchingButton != null)
			UIEventListener.Get(uiRematchingButton.gameObject).onClick -= OnRematchingButtonPressed;

		if (uiEnterButton != null)
			UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnEnterButtonPressed;

		if (EventGenerator.instance != null)
			EventGenerator.instance.OnDimensionBreakStartGameCompletedEvent -= OnEventDimensionBreakStartGameCompleted;
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	/// <summary>
	/// Shows the current stage of the dimension break with the given dungeon.
	/// </summary>
	public void InitDungeonInfo(DungeonData dungeonData)
	{
		currentDungeonData = dungeonData;
		UpdateDisplay();
	}

	private void UpdateDisplay()
	{
		DimensionStageInfo stageInfo = DimensionBreakManager.instance.currentDimensionStageInfo;

		// The format takes the stage number; with no current stage the label is cleared.
		uiStageName.text = (stageInfo != null) ? string.Format(StringTableManager.GetString(UIText.DimensionStageName), stageInfo.stageNo) : string.Empty;

		if (currentDungeonData != null)
		{
			RegionData regionData = RegionDataManager.GetData(currentDungeonData.regionId);
			uiDungeonName.text = GameRule.instance.GetDungeonName(currentDungeonData, regionData);
		}
		else
		{
			uiDungeonName.text = string.Empty;
		}

		// 상대
		DimensionMonsterManager opponent = (stageInfo != null) ? stageInfo.oppDimensionTeam : null;
		if (uiOpponentName != null)
			uiOpponentName.text = (opponent != null && opponent.nickName != null) ? opponent.nickName : string.Empty;
		if (uiOpponentLevel != null)
			uiOpponentLevel.text = (opponent != null) ? string.Format(StringTableManager.GetString(UIText.LvPlusValue), opponent.lordLevel) : string.Empty;

		// 공략단
		uiAttackTeam.UpdateDisplay(DimensionBreakManager.instance.myDimensionTeam);

		UpdateButtons(stageInfo);
	}

	/// <summary>
	/// A stage that is matched and not yet cleared can be started or rematched.
	/// </summary>
	private void UpdateButtons(DimensionStageInfo stageInfo)
	{
		// For example, a stage whose isClear is false turns both buttons On. A cleared stage or no
		// stage turns both Off, so pressing them only plays the cancel sound.
		bool isPlayable = stageInfo != null && stageInfo.isClear == false;
		uiEnterButton.state = isPlayable ? ButtonState.On : ButtonState.Off;
		uiRematchingButton.state = isPlayable ? ButtonState.On : ButtonState.Off;

		if (uiRematchingCost != null)
		{
			// The rematch cost is shown even while the buttons are Off.
			int cost = DimensionBreakManager.instance.myDimensionBreakInfo.GetCurrentRematchingCost();
			uiRematchingCost.text = string.Format(StringTableManager.GetString(UIText.StatInteger), cost);
		}
	}

	#region Event Handler

	private void OnRematchingButtonPressed(GameObject go)
	{
		// An Off button still receives clicks, so the state check here is what blocks the action.
		if (uiRematchingButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Nothing is redrawn here; the reply comes back through OnDimensionBreakNetworkEvent,
		// which redraws the window.
		DimensionBreakManager.instance.RematchingCurrentStageAsync();
	}

	private void OnEnterButtonPressed(GameObject go)
	{
		if (uiEnterButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The window stays open until the start-game-completed event closes it.
		DimensionBreakManager.instance.StartGame();
	}

	/// <summary>
	/// A rematch brings a new opponent and maybe a new dungeon.
	/// </summary>
	private void OnDimensionBreakNetworkEvent(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		DimensionStageInfo stageInfo = DimensionBreakManager.instance.currentDimensionStageInfo;
		// Every reply type, failed ones included, leads to a redraw. A null stage keeps the
		// previous dungeon while the other fields are cleared.
		if (stageInfo != null)
			currentDungeonData = stageInfo.dungeonData;

		UpdateDisplay();
	}

	private void OnEventDimensionBreakStartGameCompleted()
	{
		CloseWindow();
	}

	#endregion
}
