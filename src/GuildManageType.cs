using UnityEngine;

public enum GuildManageType : byte
{
	/// <summary>
	/// Starts at 1; AddFriend is set to 100, apart from the guild management actions.
	/// </summary>
	Accept = 1,
	Refuse = 2,
	Eliminate = 3,
	Takeover = 4,
	AddFriend = 100,
}
