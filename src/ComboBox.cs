/*
 * Awake hooks the combo button and every non-null popup button, stores each button's array index
 * as its listener parameter, then hides the popup. Entry names are kept in _buttonNames apart from
 * the buttons, so a name past the last button still feeds the select label. The combo button
 * toggles the popup, and opening it raises OnOpenPopupEvent. A popup press selects through
 * SetSelectIndex, closes the popup, then reports the index.
 */
using UnityEngine;

/// <summary>
/// A drop-down choice: a button that shows the chosen entry and opens a popup of entries. Choosing
/// an entry closes the popup and reports its index through OnSelectPopupButtonEvent.
/// </summary>
public class ComboBox : WindowGUI
{
	public delegate void SelectPopupButtonHandler(int index);
	public delegate void OpenPopupHandler();

	public event SelectPopupButtonHandler OnSelectPopupButtonEvent;
	public event OpenPopupHandler OnOpenPopupEvent;

	#region Variable_Member

	[SerializeField]
	private GameObject		uiComboButton;
	[SerializeField]
	private UILabel			uiSelectLabel;
	[SerializeField]
	private GameObject		uiPopupRoot;
	[SerializeField]
	private UILabel			uiTitleLabel;
	[SerializeField]
	private SpriteOnOff[]	uiPopupButtons		= new SpriteOnOff[0];

	private string[]		_buttonNames		= new string[0];
	private int				_selectIndex		= 0;
	private bool			_isPopupOpened		= false;
	#endregion // Variable_Member

	#region Property

	public bool isPopupOpened { get { return _isPopupOpened; } }
	#endregion // Property

	protected override void Awake()
	{
		base.Awake();

		if (uiComboButton != null)
			UIEventListener.Get(uiComboButton).onClick += OnComboButtonPressed;

		for (int i = 0; i < uiPopupButtons.Length; ++i)
		{
			if (uiPopupButtons[i] == null)
				continue;

			UIEventListener listener = UIEventListener.Get(uiPopupButtons[i].gameObject);
			// OnPopupButtonPressed reads this back as the entry index; null slots are skipped but
			// keep their index, so button i stands for entry i.
			listener.parameter = i;
			listener.onClick += OnPopupButtonPressed;
		}

		// Starts closed whatever the scene's active state, keeping _isPopupOpened in step with
		// uiPopupRoot.
		ShowPopup(false);
	}

	/// <summary>
	/// Closes the popup only; the combo button stays.
	/// </summary>
	public override bool CloseWindow()
	{
		ShowPopup(false);
		return true;
	}

	public void SetTitleLabel(string title)
	{
		if (uiTitleLabel != null)
			uiTitleLabel.text = title;
	}

	/// <summary>
	/// Names the entry at index; the list grows as needed.
	/// </summary>
	public void SetPopupButtonName(int index, string name)
	{
		if (index < 0)
			return;

		// With two names and index 4, the array becomes five long and slots 2 and 3 stay null.
		if (index >= _buttonNames.Length)
			System.Array.Resize(ref _buttonNames, index + 1);

		_buttonNames[index] = name;

		if (index < uiPopupButtons.Length && uiPopupButtons[index] != null)
			uiPopupButtons[index].SetLabel(name);

		// Renaming the chosen entry must also refresh the shown label.
		if (index == _selectIndex)
			UpdateSelectLabel();
	}

	/// <summary>
	/// Chooses the entry without reporting it.
	/// </summary>
	public void SetSelectIndex(int index)
	{
		// No range check: an index of -1 turns every popup button Off and leaves the select label
		// as it was.
		_selectIndex = index;
		UpdateSelectLabel();
		UpdatePopupButtons();
	}

	public int GetSelectIndex()
	{
		return _selectIndex;
	}

	private void UpdateSelectLabel()
	{
		if (uiSelectLabel == null)
			return;

		if (_selectIndex >= 0 && _selectIndex < _buttonNames.Length)
			uiSelectLabel.text = _buttonNames[_selectIndex];
	}

	private void UpdatePopupButtons()
	{
		for (int i = 0; i < uiPopupButtons.Length; ++i)
		{
			if (uiPopupButtons[i] != null)
				uiPopupButtons[i].state = (i == _selectIndex) ? ButtonState.On : ButtonState.Off;
		}
	}

	private void ShowPopup(bool isShow)
	{
		_isPopupOpened = isShow;
		if (uiPopupRoot != null)
			uiPopupRoot.SetActive(isShow);
	}

	private void OnComboButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (_isPopupOpened)
		{
			ShowPopup(false);
			return;
		}

		ShowPopup(true);
		// Sets the highlight again on each opening so the On button matches _selectIndex.
		UpdatePopupButtons();

		if (OnOpenPopupEvent != null)
			OnOpenPopupEvent();
	}

	private void OnPopupButtonPressed(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		// A press whose listener carries no int index is ignored.
		if (listener == null || (listener.parameter is int) == false)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		SetSelectIndex((int)listener.parameter);
		ShowPopup(false);

		// Raised after the popup closes, so a handler sees isPopupOpened as false.
		if (OnSelectPopupButtonEvent != null)
			OnSelectPopupButtonEvent(_selectIndex);
	}
}
