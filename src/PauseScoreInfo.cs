/*
 * Fills a pause-screen panel with the current and maximum turn, the turn limit for each score
 * grade, and event information for normal regions. OpenWindow refreshes it through UpdateDisplay
 * before the base window opens. In infinity dungeons, a single turn-limit text replaces the grade
 * turn counts and the bottom tip is hidden.
 */
using UnityEngine;

/// <summary>
/// Pause 점수산정 정보GUI 클래스.
/// </summary>	
public class PauseScoreInfo : WindowGUI 
{
	#region Public, Protected Default Variable
	#endregion

	#region Private Variable
	#endregion

	[SerializeField]
	private UILabel 	uiTurnTitle;
	[SerializeField]
	private UILabel 	uiTurnCurrent;
	[SerializeField]
	private UILabel 	uiTurnMax;
	[SerializeField]
	private UISprite[] 	uiGradeIcons;
	[SerializeField]
	private UILabel[] 	uiGradeTitles;
	[SerializeField]
	private UILabel 	uiGradeAlert;
	[SerializeField]
	public EventRegionInfoUI uiEventInfo;


	#region Mono	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		// The tip text is set once here; UpdateDisplay later only shows or hides it.
		if (uiGradeAlert != null) {
			uiGradeAlert.text = StringTableManager.GetString(UIText.DungeonInfoScoreTip);
		}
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
	}
	#endregion	
	
	#region Public, Protected Do Function
	/// <summary>
	/// windows open
	/// </summary>
	public override bool OpenWindow() {
		// Refreshes the values before opening, so each open shows the current turn rather than the
		// one from the last pause.
		UpdateDisplay();
		return base.OpenWindow();
	}
	
	/// <summary>
	/// windows close
	/// </summary>
	public override bool CloseWindow() {
		return base.CloseWindow();
	}
	
	public void UpdateDisplay() {

		// The turn limit passes through a byte cast, so it always ends up in the range 0 to 255.
		int maxTurn = (byte)GameStage.instance.maxTurnNo;
		// 최대 턴권수를 표시
		uiTurnTitle.text	= StringTableManager.GetString(UIText.CommonTurn); // 턴
		uiTurnMax.text		= Mathf.Max(0, maxTurn).ToString("D1");

		// 255 is treated as no turn yet and mapped to 0. The count is shown one-based, so turn 4
		// displays 5 and 255 displays 1.
		byte currentTurnCount	= GameStage.instance.currentTurnNo == 255 ? (byte)0 : GameStage.instance.currentTurnNo;
		uiTurnCurrent.text	= Mathf.Max(0, currentTurnCount + 1).ToString("D1");
		
		bool isInfinityDungeon = false;
		GameStageType gameStageType = GameStage.instance.stageType;
		if (GameStageType.InfinityDungeon == gameStageType)
			isInfinityDungeon = true;

		// 점수 등급 정보를 표시
		int[] grades = ScoreTurnTableManager.instance.GetScoreGrades(maxTurn);
		for (int i = 0; i < uiGradeIcons.Length; i++) {
			// Icon i uses grade value i + 1, and its title uses grades[i], the turn threshold for
			// that grade under the current limit.
			uiGradeIcons[i].spriteName		= SpriteManager.GetScoreGradeSprite((ScoreGradeType)((byte)(i + 1)));
			// 텍스트
			if (isInfinityDungeon)
				uiGradeTitles[i].text		= StringTableManager.GetString(UIText.InfinityDungeonScoreTurnLimitTitle);
			else
				uiGradeTitles[i].text		= string.Format(StringTableManager.GetString(UIText.DungeonInfoScoreAsTurn), grades[i]);
		}
		// 하단 알림 텍스트
		if (uiGradeAlert != null && isInfinityDungeon)
			uiGradeAlert.gameObject.SetActive(false);
		else if (uiGradeAlert != null)
			uiGradeAlert.gameObject.SetActive(true);

		if (uiEventInfo != null)
		{
			if (DungeonManager.instance != null)
			{
				int regionId = DungeonManager.instance.curRegionId;
				RegionData data = RegionDataManager.GetData(regionId);
				// Event information is shown only for a known region of Normal type; other region
				// types, missing region data or a missing manager hide it.
				if (data == null || data.regionType != (byte)DungeonType.Normal)
					uiEventInfo.gameObject.SetActive(false);
				else
					uiEventInfo.SetEventRegion(regionId);
			}
			else
			{
				uiEventInfo.gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
