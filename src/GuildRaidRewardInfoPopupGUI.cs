using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <![CDATA[
/// 길드레이드 보상 종류에 대한 정보 팝업
/// ]]>
/// </summary>
public class GuildRaidRewardInfoPopupGUI : WindowGUI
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
	/// 팝업 타이틀
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiPopupTitle;

	/// <summary>
	/// <![CDATA[
	/// 팝업 설명문
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiPopupDesc;

	/// <summary>
	/// <![CDATA[
	/// 리스트 UIScrollView2 컴포넌트
	/// ]]>
	/// </summary>
	[SerializeField]
	private UIScrollView2 uiListParent;

	/// <summary>
	/// <![CDATA[
	/// 닫기 버튼
	/// ]]>
	/// </summary>
	[SerializeField]
	private UIButton uiCloseButton;

	/// <summary>
	/// <![CDATA[
	/// 리스트 스크롤 관련 변수
	/// ]]>
	/// </summary>
	private int currentDataMaxCount;

	/// <summary>
	/// <![CDATA[
	/// 현재 탭 종류
	/// ]]>
	/// </summary>
	private GuildRaidRewardTabType currentTabType;

	/// <summary>
	/// <![CDATA[
	/// 리스트 스크롤의 Draggable 표시시 갱신을 위한 element
	/// ]]>
	/// </summary>
	List<GuildRaidRewardListItem> elements = new List<GuildRaidRewardListItem>();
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
		// string setting
		this.uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidRewardInfoPopupTitle);
		// The three tab labels follow the GuildRaidRewardTabType order, so the array needs at
		// least three buttons.
		this.uiTabButtons[0].SetLabel(StringTableManager.GetString(UIText.GuildRaidRewardTabDaily));
		this.uiTabButtons[1].SetLabel(StringTableManager.GetString(UIText.GuildraidRewardTabDailyGuild));
		this.uiTabButtons[2].SetLabel(StringTableManager.GetString(UIText.GuildRaidRewardTabWeek));
		this.uiPopupDesc.text = StringTableManager.GetString(UIText.GuildRaidRewardInfoPopupDesc);

		// set events
		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			UIEventListener.Get(this.uiTabButtons[i].gameObject).onClick += this.OnTabButtonsPressed;
		}

		UIEventListener.Get(this.uiCloseButton.gameObject).onClick += this.OnCloseButtonPressed;
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 바인드
	/// ]]>
	/// </summary>
	protected override void OnEnable()
	{
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 해제
	/// ]]>
	/// </summary>
	protected override void OnDisable()
	{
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
	#region Funtions /*!< Funtions */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 창열기
	/// ]]>
	/// </summary>
	public override bool OpenWindow()
	{
		// The base window is opened before the tab is filled so the list is built on an active
		// window.
		InputController.instance.PushPopup(this.OnCloseButtonPressed);
		bool isOpen = base.OpenWindow();

		// ScoreReward is always the first tab shown on opening.
		this.ChangeTab(GuildRaidRewardTabType.ScoreReward);

		return isOpen;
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
	/// UI 표시
	/// ]]>
	/// </summary>
	private void UpdateDisaply()
	{
		// Assumes the WidgetGUIPrefabs window exists; the list item prefab is taken from it as the
		// template for each row.
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		GuildRaidRewardListItem item = widgetGUIPrefabs.guildRaidRewardListItem;

		// The row count comes from the manager for the current tab and is also the limit checked
		// in UpdateItemsAsDraggable.
		this.currentDataMaxCount = GuildRaidRewardManager.instance.GetMaxCount(this.currentTabType);

		// UIScrollView2 클래스의 Init함수에서 Draggable 대상에 대해서 위치 변화 등의 호환을 위한 설정 처리를 수행하므로 반드시 한번은 호출 할 필요가 있음
		this.uiListParent.Init(
			this.currentDataMaxCount,
			this.UpdateItemsAsDraggable,
			item.gameObject);

		// 만약 제일 처음에 아이템이 표시되지 않아 스크롤 할 필요성이 없을 경우 강제로 호출해주지 않으면 리스트가 갱신되지 않음
		bool result = this.uiListParent.ResetPosition();

		// ResetPosition returns false when no scroll refresh happened; the explicit callback then
		// fills the visible rows.
		if (!result)
			this.uiListParent.UpdateItemCallback();
	}

	/// <summary>
	/// <![CDATA[
	/// 생성된 아이템에 데이터 기입
	/// ]]>
	/// </summary>
	/// <param name="item"> 정보가 입력될 UIListItem 컴포넌트 </param>
	/// <param name="index"> 데이터를 읽기위한 index </param>
	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		// Each pooled row is recorded only once, even though the scroll view calls this many times
		// for the same row.
		GuildRaidRewardListItem instance = item.Target.GetComponent<GuildRaidRewardListItem>();

		if (!this.elements.Contains(instance))
		{
			this.elements.Add(instance);
		}

		// 표시할 데이터가 최대 수를 넘을 경우 리스트 아이템의 활성화를 비활성화
		if (this.currentDataMaxCount <= index)
		{
			instance.gameObject.SetActive(false);
			return;
		}

		GuildRaidReward data = GuildRaidRewardManager.instance.GetData(this.currentTabType, index);

		// 조건에 맞는 아이템이 없을경우
		if (data == null)
		{
			instance.gameObject.SetActive(false);
			return;
		}

		// 데이터 기입
		if (this.currentTabType == GuildRaidRewardTabType.ScoreReward)
		{
			instance.UpdateRewardAsGrade(data);
		}
		else
		{
			instance.UpdateRewardAsRank(data);
		}
		
		instance.gameObject.SetActive(true);
	}

	/// <summary>
	/// <![CDATA[
	/// 출력할 랭킹 정보의 종류를 선택하여 표시
	/// ]]>
	/// </summary>
	/// <param name="changeType"></param>
	private void ChangeTab(GuildRaidRewardTabType changeType)
	{
		this.currentTabType = changeType;

		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			if (i == (int)changeType)
			{
				this.uiTabButtons[i].state = ButtonState.On;
			}
			else
			{
				this.uiTabButtons[i].state = ButtonState.Off;
			}
		}

		this.UpdateDisaply();
	}
	#endregion // #region Funtions End

	//*---------------------------------------------------------------------------------------*/
	#region Callbacks /*!< Callbacks */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 탭 표시 버튼 클릭
	/// ]]>
	/// </summary>
	private void OnTabButtonsPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Stays None if the clicked object is not a tab button, and ChangeTab is still called with
		// that value.
		GuildRaidRewardTabType type = GuildRaidRewardTabType.None;

		for (int i = 0; i < this.uiTabButtons.Length; i++)
		{
			if (this.uiTabButtons[i].gameObject == go)
			{
				type = (GuildRaidRewardTabType)i;
				break;
			}
		}

		this.ChangeTab(type);
	}

	/// <summary>
	/// <![CDATA[
	/// 팝업 종료 버튼 클릭
	/// ]]>
	/// </summary>
	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		this.CloseWindow();
	}
	#endregion // #region Callbacks End
}
