/*
 * Four small guild enums; GuildReserveType and GuildWelcomeMessage are byte-sized, and
 * GuildReserveType keeps None at 0.
 */
using UnityEngine;

public enum GuildRequstInfoOption
{
	Friend,
	Pvp,
}

public enum GuildReserveType : byte
{
	None = 0,
	takeovername,
	joinguildname,
	eliminatedname,
	outguildname,
}

public enum GuildShopTabType
{
	Normal,
	Special,
}

public enum GuildWelcomeMessage : byte
{
	BuiltGuild,
	JoindGuildMember,
	Attendance,
	EliminateMember,
}
