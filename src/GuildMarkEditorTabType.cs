/*
 * Mark editor tabs numbered 0 to 3, with None last at 4.
 */
using UnityEngine;

public enum GuildMarkEditorTabType
{
	GuildMark,
	GuildMarkColor,		
	GuildBorder,		
	GuildBorderColor,
	None,
}
