/*
 * Byte-sized guild mark kinds, with None at 0 and five marks after it.
 */
using UnityEngine;

public enum GuildMarkType : byte
{
	None = 0,
	Takeover,
	Eliminate,
	JoinGuild,
	OutGuild,
	GuildDisband,
}
