/// <summary>
/// Names kept for a guild event that is shown or announced later: the guild, its master, the
/// member concerned and what kind of name is reserved.
/// </summary>
public class GuildReserveEventData
{
	public GuildReserveType reservType = GuildReserveType.None;
	public string guildname = string.Empty;
	public string guildmasternickname = string.Empty;
	// 대상 이름 (멤버 이름 등)
	public string targetname = string.Empty;
}
