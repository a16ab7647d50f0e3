using UnityEngine;

/// <summary>
/// Guild notice popup for the unwelcome events: the guild master was handed over, the player was
/// eliminated, left or the guild was disbanded. Closing it raises OnCloseEvent, which the guild
/// lobby waits on before it shows the attendance reward.
/// </summary>
public class GuildNagativeDirectPopupGUI : WindowGUI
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
	GuildMarkType	markType = GuildMarkType.None;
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
	/// targetname is mostly the guild name, targetname2 the other name the message needs (the new
	/// master); the text is chosen by the event type.
	/// </summary>
	public void SetupMessage(string targetname, string targetname2, GuildMarkType type)
	{
		targetName = targetname ?? string.Empty;
		targetName2 = targetname2 ?? string.Empty;
		markType = type;

		UpdateMessage();
	}
	#endregion public methods

	#region private methods
	void UpdateMessage()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = targetName;

		if (uiLabelMessage != null)
			uiLabelMessage.text = string.Format(GetMessageFormat(markType), targetName, targetName2);
	}

	static string GetMessageFormat(GuildMarkType type)
	{
		switch (type)
		{
			case GuildMarkType.Takeover:
				return StringTableManager.GetGuildText(GuildText.GuildMasterChangeMessage);
			case GuildMarkType.Eliminate:
				return StringTableManager.GetGuildText(GuildText.GuildEliminateMessage);
			case GuildMarkType.JoinGuild:
				return StringTableManager.GetGuildText(GuildText.GuildJoinMessage);
			case GuildMarkType.OutGuild:
				return StringTableManager.GetGuildText(GuildText.GuildLeaveMessage);
			case GuildMarkType.GuildDisband:
				return StringTableManager.GetGuildText(GuildText.GuildClosedMessage);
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
