using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <![CDATA[
/// 길드레이드 결과를 보상으로 우편함에 보냈다고 알리기 위한 결과 보상 요소
/// ]]>
/// </summary>
public class GuildRaidRewardResultPopupGUI : WindowGUI
{
	//*---------------------------------------------------------------------------------------*/
	#region Variables /*!< Variables */
	//*---------------------------------------------------------------------------------------*/
	// references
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
	/// 보상 각 항목의 타이틀
	/// 0: day daily reward
	/// 1: day daily guild reward
	/// 2: week reward
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel[] uiRewardTitle;

	/// <summary>
	/// <![CDATA[
	/// 보상을 표시할 리스트의 부모 게임 오브젝트
	/// 0: daily reward list parent
	/// 1: guild reward list parent
	/// 2: week reward list parent 
	/// ]]>
	/// </summary>
	[SerializeField]
	private GameObject[] uiRewardElementParent;

	/// <summary>
	/// <![CDATA[
	/// 표시되는 날에 따라 보상 종류가 다르기 때문에 비정기 보상에 대한 문구 표시
	/// 0: reward list
	/// 1: 'reward will got as mail' reward (option)
	/// ]]>
	/// </summary>
	[SerializeField]
	private SpriteOnOff uiRewardType;

	/// <summary>
	/// <![CDATA[
	/// 닫기 버튼
	/// 0: 보상 리스트일 경우
	/// 1: 우편우 보냈다고 알림 보상일 경우 표시 
	/// ]]>
	/// </summary>
	[SerializeField]
	private UIButton[] uiCloseButtons;

	/// <summary>
	/// <![CDATA[
	/// '우편함으로 보냈습니다.' 에 대한 설명
	/// 0: label 
	/// 1: '보상 내용은' 문구에 대한 텍스트
	/// </summary>
	[SerializeField]
	private UILabel[] uiRewardDesc;

	/// <summary>
	/// <![CDATA[
	/// 보상 리스트에 생성될 요소 Instatiate
	/// ]]>
	/// </summary>
	List<GuildRaidRewardListItem> rewardElements = new List<GuildRaidRewardListItem>();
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
		// 각 팝업 버튼 설정
		for (int i = 0; i < this.uiCloseButtons.Length; i++)
		{
			// Both close buttons use the same label and the same handler, whichever layout is
			// shown.
			this.uiCloseButtons[i].titleText = StringTableManager.GetString(UIText.OK);
		}

		// 팝업 설명문 입력
		this.uiPopupDesc.text = StringTableManager.GetString(UIText.GuildRaidRewardResultDesc);

		this.uiRewardTitle[0].text = StringTableManager.GetString(UIText.GuildRaidRewardTabDaily);
		this.uiRewardTitle[1].text = StringTableManager.GetString(UIText.GuildraidRewardTabDailyGuild);
		this.uiRewardTitle[2].text = StringTableManager.GetString(UIText.GuildRaidRewardTabWeek);

		// 비정기 보상에 대한 정보 타이틀
		for (int i = 0; i < this.uiRewardDesc.Length; i++)
		{
			// Both description labels get the same mail message text.
			this.uiRewardDesc[i].text = StringTableManager.GetString(ClientMessage.DungeonGetRewardAsMail);
		}
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 바인드
	/// ]]>
	/// </summary>
	protected override void OnEnable()
	{
		// Click handlers are bound on enable and removed on disable, so a hidden popup takes no
		// clicks.
		for (int i = 0; i < this.uiCloseButtons.Length; i++)
		{
			UIEventListener.Get(this.uiCloseButtons[i].gameObject).onClick += this.OnReceiveButtonsPressed;
		}
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 해제
	/// ]]>
	/// </summary>
	protected override void OnDisable()
	{
		for (int i = 0; i < this.uiCloseButtons.Length; i++)
		{
			if (this.uiCloseButtons[i] != null)
			{
				UIEventListener.Get(this.uiCloseButtons[i].gameObject).onClick -= this.OnReceiveButtonsPressed;
			}
		}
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
		// The rows were instantiated by this popup, so it destroys them with itself.
		for (int i = 0; i < this.rewardElements.Count; i++)
		{
			if (this.rewardElements[i] != null)
			{
				UtilFunc.Destroy(this.rewardElements[i].gameObject);
			}
		}
	}
	#endregion // #region Base End

	//*---------------------------------------------------------------------------------------*/
	#region Function /*!< Function */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 창열기
	/// ]]>
	/// </summary>
	public override bool OpenWindow()
	{
		// The back input runs the same handler as the OK buttons, including the mail alarm.
		InputController.instance.PushPopup(this.OnReceiveButtonsPressed);

		// set display
		this.UpdateDisplay();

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
			InputController.instance.RemoveAtPopupAction(this.OnReceiveButtonsPressed);
		}

		return base.CloseWindow();
	}

	/// <summary>
	/// <![CDATA[
	/// 정보 표시
	/// ]]>
	/// </summary>
	private void UpdateDisplay()
	{
		// 보상 리스트 아이템
		GuildRaidRewardResult rewardResult = GuildRaidManager.instance.rewardResult;
		// Rows must exist before they are filled below; the rewardDay argument is not used when
		// creating them.
		this.CreateElements(rewardResult.rewardDay);

		// 보상 계산 날에 대해서 표시
		this.uiPopupTitle.text = string.Format(StringTableManager.GetString(UIText.GuildRaidRewardResultPopupTitle), StringTableManager.GetString(rewardResult.rewardDay));

		// Rows 0 and 1 always show the daily score and daily guild rank rewards; a null entry
		// shows the impossible image.
		this.rewardElements[0].UpdateRewardAsGradeResult(rewardResult.dailyReward);
		this.rewardElements[1].UpdateRewardAsRankResult(rewardResult.dailyGuildReward);

		// 정기 보상 없음 (금일)
		if (rewardResult.weekReward == null ||
			string.IsNullOrEmpty(rewardResult.weekReward.reward_id))
		{
			this.uiRewardType.state = ButtonState.On;
		}
		// 데이터 존재 (요일)
		else
		{
			this.rewardElements[2].UpdateRewardAsRankResult(rewardResult.weekReward);
			this.uiRewardType.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// <![CDATA[
	/// 셀 생성
	/// ]]>
	/// </summary>
	private void CreateElements(GuildRaidDay day)
	{
		// 요소 생성
		int maxCount = 3;
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		GuildRaidRewardListItem item = widgetGUIPrefabs.guildRaidRewardListItem;

		// Starts from the current count so reopening creates only the missing rows, never more
		// than three in total.
		for (int i = this.rewardElements.Count; i < maxCount; i++)
		{
			GuildRaidRewardListItem newRewardListItem = Instantiate(item) as GuildRaidRewardListItem;
			// Row i is attached to parent i, so uiRewardElementParent needs at least three
			// entries.
			UtilFunc.SetTransform(newRewardListItem.gameObject, this.uiRewardElementParent[i].transform, item.transform);
			newRewardListItem.transform.localPosition = Vector3.zero;
			newRewardListItem.gameObject.SetActive(true);
			this.rewardElements.Add(newRewardListItem);
		}
	}
	#endregion // #region Function End
	
	//*---------------------------------------------------------------------------------------*/
	#region Callback /*!< Callback */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 닫기 버튼 클릭 이벤트
	/// ]]>
	/// </summary>
	private void OnReceiveButtonsPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The window is closed first, then the alarm says the rewards went to the mailbox.
		this.CloseWindow();

		AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonGetRewardAsMail);
	}
	#endregion // #region Callback Erd
}
