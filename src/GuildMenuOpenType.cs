using UnityEngine;

public enum GuildMenuOpenType : byte
{
	/// <summary>
	/// The Result values describe which screen to open after a network reply.
	/// </summary>
	GuildOpen,
	ResultNetworkNonGulid,
	ResultNetworkHasGuild,
	ResultNetworkRequstGuild,
	ResultNetworkTakeOverGuild,
}

public enum GuildPathType : byte
{
	/// <summary>
	/// Entry paths into the guild screens; each selects a different follow-up.
	/// </summary>
	USERINFOGUILD,							// 유저 정보에서 접근
	NEWNIFOGUILD,							// 신규 접근(배너 메뉴)
	HASNEWINFOGUILD,						// 가입된 길드원이 재접하는 경우.
	REQUESTATTREWARD,						// 출석 보상요청
	ATTNEWMARKLOBBY,						// 출석 몇책에서 접속시 출석 엠블럼
	ATTREWARDBUTTON,						// 출석 버튼으로 점수 들어왓을 경우
	MANAGERNEWMARK,							// 가입 신청 엠블럼
	ERRNEEDTIME,							// 몇몇 기능이 실패하여 재시도 요청.
	RECEIVE_GUILDRAID_REWARD_INFO, 			// 길드레이드 보상 정보 받아옴
}
