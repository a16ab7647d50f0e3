using UnityEngine;

/// <summary>
/// Event coin choice of the equipment grade-up popup, shown while an event lets coins raise the
/// grade-up chance. The player adds or removes the coins; OnCoinEventAddedEvent reports the choice.
/// </summary>
public class EquipmentCoinEventPopup : WindowGUI
{
	public delegate void OnCoinEventAddedHandler(bool isAdded);
	public event OnCoinEventAddedHandler OnCoinEventAddedEvent;

	#region Variable_Member

	[SerializeField]
	private UISprite		uiCoinSprite;
	[SerializeField]
	private UILabel			uiNeedCoinLabel;
	[SerializeField]
	private UILabel			uiHaveCoinLabel;
	[SerializeField]
	private SpriteOnOff		uiAddButton;

	private int				_enchantCount		= 0;
	private int				_equipGrade			= 0;
	private bool			_isAdded			= false;
	#endregion // Variable_Member

	#region Property

	public bool isAdded { get { return _isAdded; } }

	public int needCoin
	{
		get { return EventManager.instance.GetCoinEquipGradeNeedCost(_enchantCount, _equipGrade); }
	}

	public int haveCoin
	{
		get { return LordUserManager.instance.lordUser.eventCoin; }
	}
	#endregion // Property

	protected override void Awake()
	{
		base.Awake();

		if (uiAddButton != null)
			UIEventListener.Get(uiAddButton.gameObject).onClick += OnAddButtonPressed;
	}

	/// <summary>
	/// Shows the coins the next grade-up of this equipment needs, keeping the current choice.
	/// </summary>
	public void UpdateDisplay(int enchantCount, int equipGrade)
	{
		_enchantCount = enchantCount;
		_equipGrade = equipGrade;

		if (isOpened == false)
			OpenWindow();

		if (uiCoinSprite != null)
		{
			uiCoinSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(EventManager.instance.coinEventSprite, string.Empty);
			uiCoinSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(EventManager.instance.coinEventSprite, string.Empty);
		}

		RefreshCount();
	}

	/// <summary>
	/// True when the player holds the coins the next grade-up needs.
	/// </summary>
	public bool CanUseEventCoin()
	{
		return haveCoin >= needCoin;
	}

	/// <summary>
	/// After a grade-up with coins: isUsed false takes the coins off (none left), otherwise the
	/// count is refreshed and the choice stays for the next grade-up when isContinue.
	/// </summary>
	public void UseEventCoinContinue(bool isUsed, bool isContinue)
	{
		if (isUsed == false)
		{
			SetAdded(false);
			RefreshCount();
			return;
		}

		RefreshCount();

		if (isContinue == false && CanUseEventCoin() == false)
			SetAdded(false);
	}

	/// <summary>
	/// Takes the coins off without using them.
	/// </summary>
	public void DoNotUseEventCoin()
	{
		SetAdded(false);
		RefreshCount();
	}

	public override bool CloseWindow()
	{
		SetAdded(false);
		return base.CloseWindow();
	}

	private void RefreshCount()
	{
		int need = needCoin;
		int have = haveCoin;

		if (uiNeedCoinLabel != null)
			uiNeedCoinLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), need);

		if (uiHaveCoinLabel != null)
		{
			uiHaveCoinLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), have);
			uiHaveCoinLabel.color = have >= need ? Color.white : Color.red;
		}

		if (uiAddButton != null)
			uiAddButton.state = _isAdded ? ButtonState.On : ButtonState.Off;
	}

	private void SetAdded(bool isAdded)
	{
		bool isChanged = (_isAdded != isAdded);
		_isAdded = isAdded;

		if (uiAddButton != null)
			uiAddButton.state = _isAdded ? ButtonState.On : ButtonState.Off;

		if (isChanged && OnCoinEventAddedEvent != null)
			OnCoinEventAddedEvent(_isAdded);
	}

	private void OnAddButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (_isAdded == false && CanUseEventCoin() == false)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EventCoinShortageForEquipGradeUP);
			return;
		}

		SetAdded(!_isAdded);
		RefreshCount();
	}
}
