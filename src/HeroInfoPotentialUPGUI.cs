using UnityEngine;

/// <summary>
/// Potential page of the hero info menu: the hero's potential slots with their texts. A slot is
/// selected by touch or by OnPotentialSelect; touching the selected slot opens its upgrade popup,
/// or, while it is locked, asks to unlock it. The remodel buttons roll the selected slot once or
/// ten times and the back button takes the slot back to its potential before.
/// ClosePopupWindow closes the popups opened over the page.
/// </summary>
public class HeroInfoPotentialUPGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField] private SpriteOnOff[] uiPotentialSlots = new SpriteOnOff[0];
	[SerializeField] private UILabel[] uiPotentialTexts = new UILabel[0];
	[SerializeField] private GameObject uiSelectMark = null;

	[SerializeField] private PotentialSlotUpgradeGUI uiSlotUpgradePopup = null;
	[SerializeField] private HeroInfoPotentialUPResultGUI uiResultPopup = null;

	[SerializeField] private UIButton uiRenovateButton = null;
	[SerializeField] private UIButton uiRenovate10Button = null;
	[SerializeField] private UIButton uiBackToBeforeButton = null;

	private InventoryCreatureData _invenCreatureData = null;
	private int _selectedIndex = -1;
	/// <summary>
	/// The slot whose unlock was asked for, until its reply; -1 when none.
	/// </summary>
	private int _unlockIndex = -1;

	#endregion // Variable_Member

	#region Property

	public InventoryCreatureData invenCreatureData
	{
		get { return _invenCreatureData; }
	}

	/// <summary>
	/// Index of the selected potential slot; -1 when none is.
	/// </summary>
	public int selectedIndex
	{
		get { return _selectedIndex; }
	}

	#endregion // Property

	#region MonoBehaviour

	protected override void Awake()
	{
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			if (uiPotentialSlots[i] != null)
				UIEventListener.Get(uiPotentialSlots[i].gameObject).onClick += OnPotentialSlotPressed;
		}

		EventGenerator.instance.OnPotentialPopupEvent -= OnPotentialPopupEvent;
		EventGenerator.instance.OnPotentialPopupEvent += OnPotentialPopupEvent;
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;

		if (uiRenovateButton != null)
			UIEventListener.Get(uiRenovateButton.gameObject).onClick += OnRenovateButtonPressed;
		if (uiRenovate10Button != null)
			UIEventListener.Get(uiRenovate10Button.gameObject).onClick += OnRenovate10ButtonPressed;
		if (uiBackToBeforeButton != null)
		{
			uiBackToBeforeButton.titleText = StringTableManager.GetString(UIText.BackToBeforeButtonTitile);
			UIEventListener.Get(uiBackToBeforeButton.gameObject).onClick += OnBackToBeforeButtonPressed;
		}
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			if (uiPotentialSlots[i] != null)
				UIEventListener.Get(uiPotentialSlots[i].gameObject).onClick -= OnPotentialSlotPressed;
		}

		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPotentialPopupEvent -= OnPotentialPopupEvent;
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
		}
	}

	#endregion // MonoBehaviour

	#region Window

	public override bool CloseWindow()
	{
		ClosePopupWindow();
		return base.CloseWindow();
	}

	/// <summary>
	/// Closes the slot upgrade, result and prediction popups where they are open.
	/// </summary>
	public void ClosePopupWindow()
	{
		if (uiSlotUpgradePopup != null && uiSlotUpgradePopup.isOpened)
			uiSlotUpgradePopup.CloseWindow();

		if (uiResultPopup != null && uiResultPopup.isOpened)
			uiResultPopup.CloseWindow();

		WindowGUI prediction = GUIManager.instance.GetWindow(WindowType.HeroInfoPotentialPrediction);
		if (prediction != null && prediction.isOpened)
			prediction.CloseWindow();
	}

	#endregion // Window

	#region Display

	public void UpdateDisplay(InventoryCreatureData invenCreatureData)
	{
		_invenCreatureData = invenCreatureData;
		if (_invenCreatureData == null)
			return;

		PotentialData[] potentials = _invenCreatureData.potentials;
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			PotentialData potential = (potentials != null && i < potentials.Length) ? potentials[i] : null;
			bool hasPotential = potential != null && potential.type != PotentialType.None;

			if (uiPotentialSlots[i] != null)
				uiPotentialSlots[i].state = (i == _selectedIndex) ? ButtonState.On : (hasPotential ? ButtonState.Off : ButtonState.None);

			if (i < uiPotentialTexts.Length && uiPotentialTexts[i] != null)
				uiPotentialTexts[i].text = hasPotential ? StringTableManager.GetPotentialString(potential) : string.Empty;
		}

		if (uiSelectMark != null)
		{
			bool isSelected = _selectedIndex >= 0 && _selectedIndex < uiPotentialSlots.Length && uiPotentialSlots[_selectedIndex] != null;
			uiSelectMark.SetActive(isSelected);
			if (isSelected)
				uiSelectMark.transform.position = uiPotentialSlots[_selectedIndex].transform.position;
		}
	}

	/// <summary>
	/// Selects the slot that holds the potential with this instance id, on the hero shown in the
	/// hero info menu when none is set here yet.
	/// </summary>
	public void OnPotentialSelect(long potentialInstanceID)
	{
		if (_invenCreatureData == null)
		{
			HeroInfoMenuGUI heroInfo = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			if (heroInfo != null)
				_invenCreatureData = heroInfo.invenCreatureData;
		}

		if (_invenCreatureData == null || _invenCreatureData.potentials == null)
			return;

		PotentialData[] potentials = _invenCreatureData.potentials;
		_selectedIndex = -1;
		for (int i = 0; i < potentials.Length; ++i)
		{
			if (potentials[i] != null && potentials[i].instanceID == potentialInstanceID)
			{
				_selectedIndex = i;
				break;
			}
		}

		UpdateDisplay(_invenCreatureData);
	}

	#endregion // Display

	#region Event

	private void OnPotentialSlotPressed(GameObject go)
	{
		int index = -1;
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			if (uiPotentialSlots[i] != null && uiPotentialSlots[i].gameObject == go)
			{
				index = i;
				break;
			}
		}

		if (index < 0 || _invenCreatureData == null || _invenCreatureData.potentials == null || index >= _invenCreatureData.potentials.Length)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (index != _selectedIndex)
		{
			_selectedIndex = index;
			UpdateDisplay(_invenCreatureData);
			return;
		}

		if (IsLocked(index))
		{
			AskUnlock(index);
			return;
		}

		if (uiSlotUpgradePopup != null)
		{
			uiSlotUpgradePopup.SetPotentialData(_invenCreatureData, _invenCreatureData.potentials[index], index);
			uiSlotUpgradePopup.OpenWindow();
		}
	}

	/// <summary>
	/// A roll result is ready: the result popup is filled for the selected slot and opened. The
	/// show events go on to the popup, and ShowReady (the pick is done) closes it and refreshes the
	/// slots.
	/// </summary>
	private void OnPotentialPopupEvent(PotentialPopupEventType type)
	{
		if (uiResultPopup == null)
			return;

		switch (type)
		{
		case PotentialPopupEventType.ResultGrade1Ready:
		case PotentialPopupEventType.ResultGrade10Ready:
			if (_invenCreatureData == null || _invenCreatureData.potentials == null || _selectedIndex < 0 || _selectedIndex >= _invenCreatureData.potentials.Length)
				return;

			uiResultPopup.UpdateDisplay(_invenCreatureData, _invenCreatureData.potentials[_selectedIndex], _selectedIndex);
			uiResultPopup.OpenWindow();
			break;
		case PotentialPopupEventType.ResultGrade1Show:
		case PotentialPopupEventType.ResultGrade10Show:
			uiResultPopup.OnPotentialPopupEvent(type);
			break;
		case PotentialPopupEventType.ShowReady:
			if (uiResultPopup.isOpened)
				uiResultPopup.CloseWindow();

			UpdateDisplay(_invenCreatureData);
			break;
		}
	}

	/// <summary>
	/// A slot not opened yet has no phase.
	/// </summary>
	private bool IsLocked(int index)
	{
		return _invenCreatureData.potentials[index].potentialPhase <= 0;
	}

	/// <summary>
	/// Slots 2 to 5 open on the player's word; the first slot is never locked.
	/// </summary>
	private void AskUnlock(int index)
	{
		if (index < 1)
			return;

		_unlockIndex = index;
		MessageBoxData data = new MessageBoxData();
		data.messageText = StringTableManager.GetString(ClientMessage.UnlockPotential2 + (index - 1));
		data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		data.OnResultHandler += OnUnlockConfirm;
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	private void OnUnlockConfirm(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			_unlockIndex = -1;
			return;
		}

		NetworkManager.instance.SendUnlockPotential(_invenCreatureData.instanceId, _invenCreatureData.potentials[_unlockIndex].instanceID);
	}

	/// <summary>
	/// The selected slot, when it is open; null (with a cancel sound) otherwise.
	/// </summary>
	private PotentialData GetSelectedOpenPotential()
	{
		if (_invenCreatureData == null || _invenCreatureData.potentials == null || _selectedIndex < 0 || _selectedIndex >= _invenCreatureData.potentials.Length || IsLocked(_selectedIndex))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return null;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		return _invenCreatureData.potentials[_selectedIndex];
	}

	private void OnRenovateButtonPressed(GameObject go)
	{
		PotentialData potential = GetSelectedOpenPotential();
		if (potential != null)
			NetworkManager.instance.SendPotentialRenovate(_invenCreatureData.instanceId, potential.instanceID);
	}

	private void OnRenovate10ButtonPressed(GameObject go)
	{
		PotentialData potential = GetSelectedOpenPotential();
		if (potential != null)
			NetworkManager.instance.SendPotential10Renovate(_invenCreatureData.instanceId, potential.instanceID);
	}

	private void OnBackToBeforeButtonPressed(GameObject go)
	{
		PotentialData potential = GetSelectedOpenPotential();
		if (potential != null)
			NetworkManager.instance.Send_RollbackGradeUpCreature(_invenCreatureData.instanceId, potential.instanceID);
	}

	/// <summary>
	/// A remodel of the hero shown brings up its result: the ten-result view when a multi result
	/// came. An unlock reply tells of the slot opened.
	/// </summary>
	private void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
	{
		if (isOpened == false || isSuccess == false || _invenCreatureData == null || _invenCreatureData.instanceId != instanceID)
			return;

		switch (invenEvent)
		{
		case CreatureInventoryEventType.PotentialUpgrade:
			if (NetworkManager.instance.potentialMultiInfo != null)
			{
				EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade10Ready);
				EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade10Show);
			}
			else
			{
				EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade1Ready);
				EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade1Show);
			}
			break;
		case CreatureInventoryEventType.UnlockPotentialSlot:
			if (_unlockIndex >= 1)
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.SuccessUnlockPotential2 + (_unlockIndex - 1)));
				_unlockIndex = -1;
			}
			UpdateDisplay(_invenCreatureData);
			break;
		case CreatureInventoryEventType.PotentialUpgradeRollback:
			UpdateDisplay(_invenCreatureData);
			break;
		}
	}

	#endregion // Event
}
