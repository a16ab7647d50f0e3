/// <summary>
/// Guild notice popup for the unwelcome events: the guild master was handed over, the player was
/// eliminated, left or the guild was disbanded. Closing it raises OnCloseEvent, which the guild
/// lobby waits on before it shows the attendance reward.
/// </summary>
public class GuildNagativeDirectPopupGUI : GuildMessagePopupGUI
{
	GuildMarkType	markType = GuildMarkType.None;

	/// <summary>
	/// targetname is mostly the guild name, targetname2 the new master the message names.
	/// </summary>
	public void SetupMessage(string targetname, string targetname2, GuildMarkType type)
	{
		markType = type;
		SetupNames(targetname, targetname2);
	}

	protected override string GetMessageFormat()
	{
		switch (markType)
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
}
