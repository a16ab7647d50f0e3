using UnityEngine;

/// <summary>
/// Guild notice popup for the welcome events: the guild was built, the player joined, attended,
/// or a member was eliminated by the master.
/// </summary>
public class GuildWelcomPopupGUI : WindowGUI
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
	GuildWelcomeMessage	messageType = GuildWelcomeMessage.BuiltGuild;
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

	#region public methods
	/// <summary>
	/// targetname is mostly the guild name, targetname2 the other name the message needs (the
	/// member); the text is chosen by the event type.
	/// </summary>
	public void SetupMessage(string targetname, string targetname2, GuildWelcomeMessage type)
	{
		targetName = targetname ?? string.Empty;
		targetName2 = targetname2 ?? string.Empty;
		messageType = type;

		UpdateMessage();
	}
	#endregion public methods

	#region private methods
	void UpdateMessage()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = targetName;

		if (uiLabelMessage != null)
			uiLabelMessage.text = string.Format(GetMessageFormat(messageType), targetName, targetName2);
	}

	static string GetMessageFormat(GuildWelcomeMessage type)
	{
		switch (type)
		{
			case GuildWelcomeMessage.BuiltGuild:
				return StringTableManager.GetGuildText(GuildText.GuildBuiltMesssage);
			case GuildWelcomeMessage.JoindGuildMember:
				return StringTableManager.GetGuildText(GuildText.GuildJoinMessage);
			case GuildWelcomeMessage.Attendance:
				return StringTableManager.GetGuildText(GuildText.GuildAttendanceMessage);
			case GuildWelcomeMessage.EliminateMember:
				return StringTableManager.GetGuildText(GuildText.GuildEliminateMessage);
			default:
				return string.Empty;
		}
	}

	void OnOkEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
