using UnityEngine;

/// <summary>
/// A guild notice popup: the title shows targetName (mostly the guild name), the message is the
/// event's text filled with targetName and targetName2 (the other name the message needs), and OK
/// closes it. The welcome and unwelcome popups choose the text by their event types.
/// </summary>
public abstract class GuildMessagePopupGUI : WindowGUI
{
	#region variables
	[SerializeField]
	UILabel			uiLabelTitle = null;
	[SerializeField]
	UILabel			uiLabelMessage = null;
	[SerializeField]
	UIButton		uiOkButton = null;
	#endregion variables

	#region private variable
	string			targetName = string.Empty;
	string			targetName2 = string.Empty;
	#endregion private variable

	#region override
	protected override void Awake()
	{
		if (uiOkButton != null)
			UIEventListener.Get(uiOkButton.gameObject).onClick += OnOkEvent;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiOkButton != null)
			UIEventListener.Get(uiOkButton.gameObject).onClick -= OnOkEvent;
	}

	public override bool OpenWindow()
	{
		UpdateMessage();
		return base.OpenWindow();
	}
	#endregion override

	#region protected methods
	protected void SetupNames(string targetname, string targetname2)
	{
		targetName = targetname ?? string.Empty;
		targetName2 = targetname2 ?? string.Empty;

		UpdateMessage();
	}

	protected abstract string GetMessageFormat();
	#endregion protected methods

	#region private methods
	void UpdateMessage()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = targetName;

		if (uiLabelMessage != null)
			uiLabelMessage.text = string.Format(GetMessageFormat(), targetName, targetName2);
	}

	void OnOkEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
