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
	NotiveMessage = 5,		// 공지 수정
	IntroduceMessage = 6,	// 소개 수정
	AddFriend = 100,
}
