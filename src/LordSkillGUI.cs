using UnityEngine;

/// <summary>
/// The lord skill panel of the battle screen: the selected lord skill's icon, the lord gauge and
/// the button that is on once the gauge is full. While a lord skill plays (ExcuteLordSkill) the
/// panel is hidden; EndLordSkill counts the use, empties the gauge and shows the panel again.
/// </summary>
public class LordSkillGUI : WindowGUI
{
	/// <summary>
	/// The lord gauge is full at this value (LordUserManager clamps to it).
	/// </summary>
	public const int MaxLordGauge = 15;

	public delegate void OnLordSkillButtonPressedHandler(int lordSkillId);
	/// <summary>
	/// Raised when the player presses the button with a full gauge; the battle starts the skill.
	/// </summary>
	public event OnLordSkillButtonPressedHandler OnLordSkillButtonPressedEvent;

	#region Variable_Member

	[SerializeField] private GameObject uiPanelRoot = null;
	[SerializeField] private SpriteOnOff uiSkillButton = null;
	[SerializeField] private UISprite uiSkillIcon = null;
	[SerializeField] private UISlider uiGauge = null;
	[SerializeField] private UILabel uiGaugeValue = null;
	[SerializeField] private GameObject uiGaugeFullEffect = null;

	private bool _isExcuting = false;
	private int _useCount = 0;

	#endregion // Variable_Member

	#region Property

	public bool isExcuting
	{
		get { return _isExcuting; }
	}

	/// <summary>
	/// Lord skills used in this battle.
	/// </summary>
	public int useCount
	{
		get { return _useCount; }
	}

	public bool isLordSkillReady
	{
		get
		{
			return _isExcuting == false
				&& LordUserManager.instance.lordGaugeFull
				&& LordActiveSkillManager.instance.IsCastableLordSkillFunction();
		}
	}

	#endregion // Property

	#region MonoBehaviour

	protected override void Awake()
	{
		if (uiSkillButton != null)
			UIEventListener.Get(uiSkillButton.gameObject).onClick += OnSkillButtonPressed;
		Player.OnReservedLordSkillEvent += OnReservedLordSkill;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnLordInfo += OnLordInfo;
		UpdateDisplay();
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnLordInfo -= OnLordInfo;
	}

	protected override void OnDestroy()
	{
		if (uiSkillButton != null)
			UIEventListener.Get(uiSkillButton.gameObject).onClick -= OnSkillButtonPressed;
		Player.OnReservedLordSkillEvent -= OnReservedLordSkill;
	}

	#endregion // MonoBehaviour

	#region Display

	public void UpdateDisplay()
	{
		int gauge = LordUserManager.instance.lordData.lordGauge;

		if (uiGauge != null)
			uiGauge.value = Mathf.Clamp01((float)gauge / MaxLordGauge);
		if (uiGaugeValue != null)
			uiGaugeValue.text = string.Format("{0}/{1}", gauge, MaxLordGauge);

		ActiveData skillData = ActiveDataManager.GetData(LordActiveSkillManager.instance.selectedBattleSkillID);
		if (uiSkillIcon != null)
		{
			uiSkillIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
			uiSkillIcon.spriteName = (skillData != null) ? skillData.iconString : string.Empty;
		}

		bool isReady = isLordSkillReady;
		if (uiSkillButton != null)
			uiSkillButton.state = isReady ? ButtonState.On : ButtonState.Off;
		if (uiGaugeFullEffect != null)
			uiGaugeFullEffect.SetActive(isReady);
	}

	#endregion // Display

	#region Lord Skill

	/// <summary>
	/// A lord skill starts: the panel is hidden while it plays.
	/// </summary>
	public void ExcuteLordSkill()
	{
		_isExcuting = true;
		if (uiPanelRoot != null)
			uiPanelRoot.SetActive(false);
	}

	/// <summary>
	/// The lord skill has ended: it is counted, the gauge is spent and the panel comes back.
	/// </summary>
	public void EndLordSkill()
	{
		_isExcuting = false;
		++_useCount;

		int gauge = LordUserManager.instance.lordData.lordGauge;
		LordUserManager.instance.AddLordGause(-gauge, true);

		if (uiPanelRoot != null)
			uiPanelRoot.SetActive(true);

		UpdateDisplay();
	}

	#endregion // Lord Skill

	#region Event

	private void OnLordInfo(LordFlag flag, LordFlagParameter parameter)
	{
		if ((flag & LordFlag.LordGauge) != 0)
			UpdateDisplay();
	}

	private void OnSkillButtonPressed(GameObject go)
	{
		if (isLordSkillReady == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnLordSkillButtonPressedEvent != null)
			OnLordSkillButtonPressedEvent(LordActiveSkillManager.instance.selectedBattleSkillID);
	}

	/// <summary>
	/// The lord skill reserved during auto play is cast before the hero acts.
	/// </summary>
	private bool OnReservedLordSkill(Player player)
	{
		return LordActiveSkillManager.instance.Action(LordActiveSkillManager.instance.selectedBattleSkillID);
	}

	/// <summary>
	/// Hands the lord skill button to the tutorial.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
	{
		GameObject eventBtnGo = null;
		switch (actPhase)
		{
		case TutorialActionBtnPhase.UseLordSkillButton:
			if (uiSkillButton != null)
				eventBtnGo = uiSkillButton.gameObject;
			break;
		}

		if (eventBtnGo != null && eventBtnGo.activeSelf)
			evnetbtn.SetEventGameObject(eventBtnGo, eventBtnGo.transform.parent);
	}

	#endregion // Event
}
