using UnityEngine;

/// <summary>
/// A guild notice popup: a title, a message made from one of the guild texts and two names, and an
/// OK button that closes it. Each kind of notice chooses its own text.
/// </summary>
public abstract class GuildNoticePopupGUI : WindowGUI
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

	protected abstract string messageFormat { get; }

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
	#endregion protected methods

	#region private methods
	void UpdateMessage()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = targetName;

		if (uiLabelMessage != null)
			uiLabelMessage.text = string.Format(messageFormat, targetName, targetName2);
	}

	void OnOkEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
