/// <summary>
/// Guild notice popup for the welcome events: the guild was built, the player joined, attended,
/// or a member was eliminated by the master.
/// </summary>
public class GuildWelcomPopupGUI : GuildMessagePopupGUI
{
	GuildWelcomeMessage	messageType = GuildWelcomeMessage.BuiltGuild;

	/// <summary>
	/// targetname is mostly the guild name, targetname2 the member the message names.
	/// </summary>
	public void SetupMessage(string targetname, string targetname2, GuildWelcomeMessage type)
	{
		messageType = type;
		SetupNames(targetname, targetname2);
	}

	protected override string GetMessageFormat()
	{
		switch (messageType)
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
}
