using UnityEngine;

/// <summary>
/// <![CDATA[
/// 클리어 시 점수
/// ]]>
/// </summary>
public class GuildRaidResultGUI : DungeonResultNormalGUI
{
	//*---------------------------------------------------------------------------------------*/
	#region Variables /*!< Variables */
	//*---------------------------------------------------------------------------------------*/
	// local variables
	[SerializeField]
	private TweenCount uiAddRaidScore;

	/// <summary>
	/// <![CDATA[
	/// 현재 점수
	/// ]]>
	/// </summary>
	[SerializeField]
	private TweenCount uiRaidScore;

	/// <summary>
	/// <![CDATA[
	/// 최고 점수
	/// ]]>
	/// </summary>
	[SerializeField]
	private TweenCount uiScoreHigh;

	/// <summary>
	/// <![CDATA[
	/// 타이틀 단어
	///  - 최고 점수
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiRaidScoreHighTitle;

	/// <summary>
	/// <![CDATA[
	/// 타이틀 단어
	///  - 현재 점수
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiRaidScoreCurrentTitle;

	/// <summary>
	/// <![CDATA[
	/// 타이틀 단어
	///  - 획득 점수
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiRaidScoreAddTitle;

	/// <summary>
	/// <![CDATA[
	/// 하이스코어 달성 시 출력되는 문구
	/// ]]>
	/// </summary>
	[SerializeField]
	private GameObject uiRaidScoreHighGroup;

	/// <summary>
	/// <![CDATA[
	/// 현재 획득 점수
	/// ]]>
	/// </summary>
	private int currentScore;
	#endregion // #region Variables End

	//*---------------------------------------------------------------------------------------*/
	#region Base. /*!< Base. */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 초기화
	/// ]]>
	/// </summary>
	void Awake()
	{
		// reset strings
		this.uiRaidScoreAddTitle.text = StringTableManager.GetString(UIText.GuildRaidRewardAddScoreTitle);
		// Exit and retry buttons come from the base result screen; only their labels are replaced
		// here.
		this.uiRaidScoreCurrentTitle.text = StringTableManager.GetString(UIText.GuildRaidResultCurrentScoreTitle);
		this.uiRaidScoreHighTitle.text = StringTableManager.GetString(UIText.GuildRaidRewardHighScoreTitle);
		this.uiWorldMapButton.SetLabel(StringTableManager.GetString(UIText.CommonExit));
		this.uiRetryButton.SetLabel(StringTableManager.GetString(UIText.ReDoInDungeonResult));

		// regist events
		UIEventListener.Get(this.uiWorldMapButton.gameObject).onClick += this.OnWorldMapButtonPressed;
		UIEventListener.Get(this.uiRetryButton.gameObject).onClick += this.OnRetryButtonPressed;

		// Subscribed in Awake and only removed in OnDestroy, so it stays bound while the object is
		// hidden.
		EventGenerator.instance.OnEndComposeDirect += this.OnCompleteCoocooBox;
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 바인드
	/// ]]>
	/// </summary>
	void OnEnable()
	{
		// The reward popup completion callback is bound only while this screen is enabled.
		RewardPopupManager.instance.OnCompleteRewardDirection +=
			this.OnFinishRewardPopup;
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 해제
	/// ]]>
	/// </summary>
	void OnDisable()
	{
		if (RewardPopupManager.instance != null)
		{
			RewardPopupManager.instance.OnCompleteRewardDirection -=
				this.OnFinishRewardPopup;
		}
	}

	/// <summary>
	/// <![CDATA[
	/// 배열 가능상에 필요한 초기화를 처리
	/// ]]>
	/// </summary>
	void Start()
	{

	}

	/// <summary>
	/// <![CDATA[
	/// 해제 처리
	/// ]]>
	/// </summary>
	void OnDestroy()
	{
		// remove events
		if (this.uiWorldMapButton != null)
		{
			UIEventListener.Get(this.uiWorldMapButton.gameObject).onClick -=
				this.OnWorldMapButtonPressed;
		}
		if (this.uiRetryButton != null)
		{
			UIEventListener.Get(this.uiRetryButton.gameObject).onClick -=
				this.OnRetryButtonPressed;
		}

		if (EventGenerator.instance != null)
		{
			// OnDungeonResultReward is never subscribed in this class; removing a handler that was
			// never added has no effect.
			EventGenerator.instance.OnDungeonResultReward -= this.OnCompleteReward;
			EventGenerator.instance.OnEndComposeDirect -= this.OnCompleteCoocooBox;
		}

		if (InputController.instance != null)
		{
			// Removes both button handlers from the popup input stack in case the screen is
			// destroyed while they are still registered.
			InputController.instance.RemoveAtPopupAction(this.OnWorldMapButtonPressed);
			InputController.instance.RemoveAtPopupAction(this.OnRetryButtonPressed);
		}
	}
	#endregion // #region Base. End

	//*---------------------------------------------------------------------------------------*/
	#region Functions /*!< Functions */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 타이틀 및 결과에 필요한 모든 초기화
	/// ]]>
	/// </summary>
	public override void ReadyReward()
	{
		// All three counters start with from, to and value equal, so nothing animates until
		// UpdateReward adds the counts.
		int beforePoint = BattleManager.instance.raidScoreManager.beforePoint;

		// 초기값 설정
		this.uiRaidScore.from = beforePoint;
		this.uiRaidScore.to = beforePoint;
		this.uiRaidScore.value = beforePoint;

		this.uiAddRaidScore.from = 0f;
		this.uiAddRaidScore.to = 0f;
		this.uiAddRaidScore.value = 0f;

		// The high score shown here is the value before this run; UpdateReward reads it back from
		// uiScoreHigh.value as the old best.
		int highPoint = BattleManager.instance.raidScoreManager.highScore;

		this.uiScoreHigh.from = highPoint;
		this.uiScoreHigh.to = highPoint;
		this.uiScoreHigh.value = highPoint;

		// The new-high-score banner stays hidden unless the count-up crosses the old best.
		this.uiRaidScoreHighGroup.SetActive(false);

		// 상위로 부터 상속한 초기화 처리
		base.ReadyReward();
	}

	/// <summary>
	/// <![CDATA[
	/// 보상 연출
	/// ]]>
	/// </summary>
	protected override void UpdateReward()
	{
		this.currentScore = BattleManager.instance.raidScoreManager.currentPoint;
		int beforePoint = BattleManager.instance.raidScoreManager.beforePoint;
		// Read from the counter rather than the score manager, so it is the old best that
		// ReadyReward displayed.
		int beforeHighPoint = (int)this.uiScoreHigh.value;

		// Points gained this run; for example before 1200 and current 1500 gives 300. It is
		// negative if the score dropped.
		int plusPoint = this.currentScore - beforePoint;

		// An equal score counts as reaching the best. A marker is set at the old best so the
		// banner appears when the animated count reaches it, not when the animation ends.
		if (beforeHighPoint <= this.currentScore)
		{
			this.uiRaidScore.SetSpecificCount(beforeHighPoint);
			this.uiRaidScore.OnSpecificCountEvent += this.OnSpecificCountEvent;
		}

		// Both counters run for 1.5 seconds so the total and the gained amount finish together.
		this.uiRaidScore.duration = 1.5f;
		this.uiRaidScore.AddCount(currentScore);

		this.uiAddRaidScore.duration = 1.5f;
		this.uiAddRaidScore.AddCount(plusPoint);
	}

	/// <summary>
	/// <![CDATA[
	/// 클리어 버튼 보여주기
	/// ]]>
	/// </summary>
	protected override void ButtonShowStep()
	{
		// Shows the buttons, then reports that the whole result sequence is complete.
		ButtonUpdateAfterReulst();

		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
	}
	#endregion // #region Functions End

	//*---------------------------------------------------------------------------------------*/
	#region Callbacks /*!< Callbacks */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 현재 스코어가 최고 하이 스코어를 넘었을 때
	/// ]]>
	/// </summary>
	private void OnSpecificCountEvent()
	{
		// Fires once: the handler removes itself so later count passes do not repeat the banner
		// and sound.
		this.uiRaidScore.OnSpecificCountEvent -= this.OnSpecificCountEvent;
		this.uiRaidScoreHighGroup.SetActive(true);

		SoundManager.PlaySFX(UISoundType.GuildRaidHighScore, this.gameObject);

		// The high-score counter gets the time left in the main count, so both finish together;
		// for example 1.5 with 0.6 elapsed leaves 0.9.
		this.uiScoreHigh.duration = this.uiRaidScore.duration - this.uiRaidScore.flowTime;
		this.uiScoreHigh.AddCount(this.currentScore);
	}
	#endregion // #region Callbacks End
}
