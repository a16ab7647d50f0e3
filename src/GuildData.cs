using UnityEngine;

public enum GuildAlramMsgState
{
	/// <summary>
	/// Zero means no alarm message is pending.
	/// </summary>
	None = 0,
	ChangedGuildMaster,		//길드 마스터 교체	(강제추방, 자진탈퇴에서 호칭의 변화)
	EliminatedMember, 		//멤버강제추방		(규합결과)
	JoinedGuild,			//길드가입멤버		(가입의 결과)
	JoinedGuildMaster,		//길드가입마스터	(가입의 결과)
}

public enum GuildGetMyInfoReceiveType
{
	GuildJoinAccept,		// 초대 받은 인원
	GuildBuilt				// 길드 건축 인원
}
