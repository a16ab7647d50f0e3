using UnityEngine;

/// <summary>
/// Pause 스테이지 정보GUI 클래스.
/// </summary>	
public class PauseStageInfo : WindowGUI 
{
	#region Enum
	#endregion

	#region Public, Protected Married Variable
	#endregion

	#region Public, Protected Default Variable
	#endregion

	#region Inspector
	[SerializeField]
	private UILabel	uiCurrentStageTitle;
	[SerializeField]
	private UILabel	uiCurrentStageCount;
	[SerializeField]
	private UILabel	uiStageConditionTitle;
	[SerializeField]
	private UILabel	uiStageConditionDesc;
	[SerializeField]
	public EventRegionInfoUI uiEventInfo;
	#endregion

	#region Private Variable
	#endregion

	#region Mono
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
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
	public override bool OpenWindow()	{
		// Refreshes before opening, so the wave number and condition are current when shown.
		UpdateDisplay();
		return base.OpenWindow();
	}

	/// <summary>
	/// windows close
	/// </summary>
	public override bool CloseWindow()	{
		return base.CloseWindow();
	}

	/// <summary>
	/// Requires DungeonDefenseManager.instance. Every wave mission type other than KillTargets is
	/// shown with the kill-all text.
	/// </summary>
	public void UpdateDisplay() {
		uiCurrentStageTitle.text	= StringTableManager.GetString(UIText.DefenseWaveName);
		uiCurrentStageCount.text	= DungeonDefenseManager.instance.currentWave.ToString();
		uiStageConditionTitle.text	= StringTableManager.GetString(UIText.DefenseWaveClearCondition);
		if (DungeonDefenseManager.instance.waveMissionType == WaveMissionType.KillTargets)
			uiStageConditionDesc.text	= StringTableManager.GetString(UIText.DefenseKillTargets);
		else
			uiStageConditionDesc.text	= StringTableManager.GetString(UIText.DefenseKillAll);
	}
	#endregion
}
