using UnityEngine;

public enum GuildUserType
{
	// 유저가 길드가 없는 상태.
	None	= 0,

	// 유저는 길드가 없고 멤버.
	NoMember	= 1,

	// 유저는 길드가 있고 길드원이다.
	Member	= 2,

	// 유저는 길드가 있고 길드장이다.
	Master	= 3,

	// 길드 방문자
	VisitMember	= 4,
}

public enum GuildVisitType
{
	/// <summary>
	/// Whether the user is visiting a guild.
	/// </summary>
	None,
	Visitor,
}
