using UnityEngine;

/// <summary>
/// Potential page of the hero info menu: the hero's potential slots with their texts. A slot is
/// selected by touch or by OnPotentialSelect; touching the selected slot opens its upgrade popup.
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

	private InventoryCreatureData _invenCreatureData = null;
	private int _selectedIndex = -1;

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
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < uiPotentialSlots.Length; ++i)
		{
			if (uiPotentialSlots[i] != null)
				UIEventListener.Get(uiPotentialSlots[i].gameObject).onClick -= OnPotentialSlotPressed;
		}

		if (EventGenerator.instance != null)
			EventGenerator.instance.OnPotentialPopupEvent -= OnPotentialPopupEvent;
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

	#endregion // Event
}
