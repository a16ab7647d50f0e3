using UnityEngine;

/// <summary>
/// Popup with the name of a lord active skill, opened from the lord skill icons of the lord info
/// menu. The close button closes it.
/// </summary>
public class LordSkillInfoPopupGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private UILabel			uiSkillName;
	[SerializeField]
	private GameObject		uiCloseButton;

	private ActiveData		_activeData		= null;
	#endregion // Variable_Member

	public ActiveData activeData { get { return _activeData; } }

	protected override void Awake()
	{
		base.Awake();

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
	}

	/// <summary>
	/// Opens with the skill; a null skill closes the popup.
	/// </summary>
	public void UpdateDisplay(ActiveData activeData)
	{
		_activeData = activeData;

		if (activeData == null)
		{
			CloseWindow();
			return;
		}

		if (uiSkillName != null)
			uiSkillName.text = activeData.name;

		if (isOpened == false)
			OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
