/*
 * InitData must be called to start the popup: until then Update and the skip button do nothing.
 * From InitData a timer runs in Update: both marks stay neutral and the result hidden for
 * directingTime, then ShowResult lights the first mover's mark, and after showResultTime more the
 * popup reports completion through isAllCompleted. The skip button shortens either phase.
 */
using UnityEngine;

/// <summary>
/// Popup at the start of a PVP battle that shows which side moves first (PVPManager's first
/// turn camp). It completes after its display time, or at once when touched after the result
/// is shown; the event action then closes it.
/// </summary>
public class PVPSelectFirstTurnPopup : WindowGUI
{
	#region variables
	[SerializeField]
	private UILabel			uiMyNickName = null;
	[SerializeField]
	private UILabel			uiOppNickName = null;
	[SerializeField]
	private SpriteOnOff		uiMyFirstTurnMark = null;
	[SerializeField]
	private SpriteOnOff		uiOppFirstTurnMark = null;
	[SerializeField]
	private GameObject		uiResultGo = null;
	[SerializeField]
	private UIButton		uiSkipButton = null;

	// 선공 결과를 보여주기 전 연출 시간, 결과 표시 시간
	[SerializeField]
	private float			directingTime = 1.0f;
	[SerializeField]
	private float			showResultTime = 1.5f;
	#endregion variables

	#region private variable
	/// <summary>
	/// Seconds since InitData; with the defaults the result shows at 1.0 s and completion comes at
	/// 2.5 s.
	/// </summary>
	private float			elapsedTime = 0f;
	private bool			isInitData = false;
	private bool			isShowResult = false;
	private bool			_isAllCompleted = false;
	/// <summary>
	/// Copied from PVPManager at InitData; later changes there are not seen.
	/// </summary>
	private GameCampType	firstTurnCamp = GameCampType.Player;
	#endregion private variable

	public bool isAllCompleted { get { return _isAllCompleted; } }

	public bool isMyFirstTurn { get { return firstTurnCamp == GameCampType.Player; } }

	#region override
	protected override void Awake()
	{
		if (uiSkipButton != null)
			UIEventListener.Get(uiSkipButton.gameObject).onClick += OnClickSkip;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiSkipButton != null)
			UIEventListener.Get(uiSkipButton.gameObject).onClick -= OnClickSkip;
	}

	protected override void Update()
	{
		if (isInitData == false || _isAllCompleted)
			return;

		elapsedTime += Time.deltaTime;

		// Both checks run in the same frame, so one long frame past both bounds shows the result
		// and completes at once.
		if (isShowResult == false && elapsedTime >= directingTime)
			ShowResult();

		if (isShowResult && elapsedTime >= directingTime + showResultTime)
			_isAllCompleted = true;
	}
	#endregion override

	#region public methods
	public void InitData()
	{
		firstTurnCamp = PVPManager.instance.firstTurnCamp;
		// Resetting the timer and flags lets the same popup be started again.
		elapsedTime = 0f;
		isShowResult = false;
		_isAllCompleted = false;

		if (uiMyNickName != null)
			uiMyNickName.text = LordUserManager.instance.lordUser.nickName;
		if (uiOppNickName != null)
			uiOppNickName.text = (PVPManager.instance.oppPVPTeam != null) ? PVPManager.instance.oppPVPTeam.nickName : string.Empty;

		// None keeps both marks neutral so neither side shows as first before the result.
		if (uiMyFirstTurnMark != null)
			uiMyFirstTurnMark.state = ButtonState.None;
		if (uiOppFirstTurnMark != null)
			uiOppFirstTurnMark.state = ButtonState.None;
		if (uiResultGo != null)
			uiResultGo.SetActive(false);

		isInitData = true;
	}
	#endregion public methods

	#region private methods
	private void ShowResult()
	{
		isShowResult = true;

		// Exactly one of the two marks is On.
		if (uiMyFirstTurnMark != null)
			uiMyFirstTurnMark.state = isMyFirstTurn ? ButtonState.On : ButtonState.Off;
		if (uiOppFirstTurnMark != null)
			uiOppFirstTurnMark.state = isMyFirstTurn ? ButtonState.Off : ButtonState.On;
		if (uiResultGo != null)
			uiResultGo.SetActive(true);
	}

	private void OnClickSkip(GameObject go)
	{
		if (isInitData == false)
			return;

		// The first tap jumps to the result; setting the timer to directingTime makes Update still
		// wait the full showResultTime before completing on its own.
		if (isShowResult == false)
		{
			elapsedTime = directingTime;
			ShowResult();
			return;
		}

		// A tap after the result is shown completes at once.
		_isAllCompleted = true;
	}
	#endregion private methods
}
