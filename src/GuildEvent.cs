/*
 * Guild events start at None = -1, so Built and its alias Create are 0 and GuildMemberEliminating
 * is 8.
 */
using UnityEngine;

public enum GuildEvent
{
	None = -1,
	Built,
	Disband,
	GuildJoinning,
	GuildJoined,
	GuildOut,
	GuildMasterTakeover,
	GuildMasterAccept,
	GuildEliminated,
	GuildMemberEliminating,

	// 길드 창설
	Create = Built,
}

public enum GuildEventType
{
	GuildUpdateList,
	GuildNameCheckOK,
	GuildNameCheckCancl,
	GuildBuildComplete,
	GuildJoinRequest,
	GuildJoinAccept,
	GuildJoinRefuse,
}
