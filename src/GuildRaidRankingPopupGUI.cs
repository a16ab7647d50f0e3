/*
 * Shows guild raid rankings in tabs, one ranking list per tab. Awake wires the tab and close
 * clicks and sets the labels. OpenWindow registers the close handler with InputController, hides
 * every list and selects the MyGuild tab. A tab click maps the clicked button's array position to
 * a tab type, and ShowList switches on the matching list and button. While enabled, the popup
 * listens for the lobby-to-guild event, which closes it along with the dungeon window and opens
 * the guild menu; disabling it clears today's and the week's guild rank data.
 */
using UnityEngine;

/// <summary>
/// <![CDATA[
/// 길드레이드 랭킹 팝업GUI
/// ]]>
/// </summary>
public class GuildRaidRankingPopupGUI : WindowGUI
{
	//*---------------------------------------------------------------------------------------*/
	#region Variables /*!< Variables */
	//*---------------------------------------------------------------------------------------*/
	// references	
	/// <summary>
	/// <![CDATA[
	/// 타이틀 버튼 배열
	/// ]]>
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiTabButtons;

	/// <summary>
	/// <![CDATA[
	/// 랭킹 표시 UI
	/// ]]>
	/// </summary>
	[SerializeField]
	private GameObject[] uiRankingLists;

	/// <summary>
	/// <![CDATA[
	/// 닫기 버튼
	/// ]]>
	/// </summary>
	[SerializeField]
	private UIButton uiCloseButton;

	/// <summary>
	/// <![CDATA[
	/// 팝업 타이틀
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiPopupTitle;

	/// <summary>
	/// <![CDATA[
	/// 현재 탭 종류
	/// ]]>
	/// </summary>
	private GuildRaidRankingTabType currentTabType;
	#endregion // #region Variables End

	//*---------------------------------------------------------------------------------------*/
	#region Base /*!< Base */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 초기화
	/// ]]>
	/// </summary>
	protected override void Awake()
	{
		// Position i is cast to GuildRaidRankingTabType, so the order of uiTabButtons must follow
		// the enum order. The same position also picks the entry in uiRankingLists inside
		// ShowList.
		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			UIEventListener.Get(this.uiTabButtons[i].gameObject).onClick += this.OnTabButtonsPressed;
			this.uiTabButtons[i].SetLabel(StringTableManager.GetString((GuildRaidRankingTabType)i));
		}

		UIEventListener.Get(this.uiCloseButton.gameObject).onClick += this.OnCloseButtonPressed;
		this.uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidRankingPopupTitle);
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 바인드
	/// ]]>
	/// </summary>
	protected override void OnEnable()
	{
		// The subscription is made here and removed in OnDisable, so the guild transition handler
		// runs only while this popup is enabled.
		EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu += OnCloseMainLobbyEnterGuildEvent;
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 해제
	/// ]]>
	/// </summary>
	protected override void OnDisable()
	{
		// EventGenerator may already be gone during teardown, so it is checked before
		// unsubscribing.
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu -= OnCloseMainLobbyEnterGuildEvent;
		}

		// Each disable asks GuildRaidRankManager to clear both the TodayGuildRank and
		// WeekGuildRank types.
		GuildRaidRankManager.instance.Clear(GuildRaidGuildRankType.TodayGuildRank);
		GuildRaidRankManager.instance.Clear(GuildRaidGuildRankType.WeekGuildRank);
	}

	/// <summary>
	/// <![CDATA[
	/// 배열 문자상에 필요한 초기화를 처리
	/// ]]>
	/// </summary>
	protected override void Start()
	{

	}
	
	/// <summary>
	/// <![CDATA[
	/// 해제 처리
	/// ]]>
	/// </summary>
	protected override void OnDestroy()
	{
		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			// Array entries are checked for null because referenced objects may already be
			// destroyed when OnDestroy runs.
			if (this.uiTabButtons[i] != null)
			{
				UIEventListener.Get(this.uiTabButtons[i].gameObject).onClick -= this.OnTabButtonsPressed;
			}
		}

		if (this.uiCloseButton != null)
		{
			UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= this.OnCloseButtonPressed;
		}
	}
	#endregion // #region Base End

	//*---------------------------------------------------------------------------------------*/
	#region Functions /*!< Functions */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 창열기
	/// ]]>
	/// </summary>
	public override bool OpenWindow()
	{
		// The same delegate is removed in CloseWindow, so the push and the removal must use the
		// same method to stay paired.
		InputController.instance.PushPopup(this.OnCloseButtonPressed);

		for (int i = 0; i < this.uiRankingLists.Length; i++)
		{
			this.uiRankingLists[i].gameObject.SetActive(false);
		}

		// ShowList sets currentTabType to MyGuild, so clicking the MyGuild tab right after opening
		// is ignored by OnTabButtonsPressed.
		this.ShowList(GuildRaidRankingTabType.MyGuild);
		return base.OpenWindow();
	}

	/// <summary>
	/// <![CDATA[
	/// 창닫기
	/// ]]>
	/// </summary>
	public override bool CloseWindow()
	{
		// delegate 등록 해제
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(this.OnCloseButtonPressed);
		}

		return base.CloseWindow();
	}

	/// <summary>
	/// <![CDATA[
	/// 출력할 컨텐츠 표시
	/// ]]>
	/// </summary>
	private void ShowList(GuildRaidRankingTabType tabType)
	{
		int index = (int)tabType;

		this.currentTabType = tabType;

		// For example, with tabType at position 1, list 1 becomes active and button 1 turns On,
		// while every other list and button turns off. The loop is bounded by uiRankingLists but
		// also indexes uiTabButtons, so the button array must be at least as long.
		for (int i = 0; i < this.uiRankingLists.Length; i++)
		{
			if (i == index)
			{
				this.uiRankingLists[i].gameObject.SetActive(true);
				this.uiTabButtons[i].state = ButtonState.On;
			}
			else
			{
				this.uiRankingLists[i].gameObject.SetActive(false);
				this.uiTabButtons[i].state = ButtonState.Off;
			}
		}
	}
	#endregion // #region Functions End

	//*---------------------------------------------------------------------------------------*/
	#region Callback /*!< Callback */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 탭 버튼 클릭
	/// ]]>
	/// </summary>
	private void OnTabButtonsPressed(GameObject go)
	{
		// index keeps -1 when no button matches go, and that value is tested by
		// Global.IsInvalidValue before being cast to a tab type.
		int index = -1;

		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			if (this.uiTabButtons[i].gameObject == go)
			{
				index = i;
			}
		}

		// 범위 오류
		if (Global.IsInvalidValue(index))
		{
			return;
		}

		GuildRaidRankingTabType tabType = (GuildRaidRankingTabType)index;

		// A click on the tab that is already shown returns with no sound and no list refresh.
		if (tabType == this.currentTabType)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		this.ShowList(tabType);
	}

	/// <summary>
	/// <![CDATA[
	/// 닫기 버튼 클릭
	/// ]]>
	/// </summary>
	private void OnCloseButtonPressed(GameObject go)
	{
		// Both the close button click and the InputController popup action pushed in OpenWindow
		// call this method.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		this.CloseWindow();
	}

	/// <summary>
	/// <![CDATA[
	/// 길드 화면으로 전환
	/// ]]>
	/// </summary>
	private bool OnCloseMainLobbyEnterGuildEvent()
	{
		// 창 종료
		this.CloseWindow();
		// This popup is closed first, then the dungeon window is closed. After that, DungeonList
		// is pushed as the visit mode before the guild menu opens, and true is returned to the
		// event.
		GUIManager.instance.dungeonGUIManager.CloseDungeonWindow();
		GuildSystemManager.instance.PushVisitMode(WindowType.DungeonList);
		GuildSystemManager.instance.OpenGuildMenuType();
		return true;
	}
	#endregion // #region Callback End
}
