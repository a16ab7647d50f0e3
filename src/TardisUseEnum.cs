/*
 * Three int-backed enums numbered implicitly from 0: GuildText with 103 text entries, then the
 * no-member tabs and the manager tabs, each of which ends in None. No member has an explicit
 * value, so inserting or removing one shifts every later number.
 */
using UnityEngine;
 
// 텍스트 타입	
public enum GuildText : int
{
	GuildNoMemberJoinTitle,
	GuildNoMemberInviteListTitle,	
	GuildNoMemberBuildTitle,
	GuildNoMemberListItemJoinRequest,
	GuildNoMemberListItemAccept,
	GuildNoMemberListItemRefuse,
	GuildNoMemberListSearch,
	GuildNoMemberListUpdate,
	GuildNoMemberInviteCount,
	GuildNoMemberConditionTitle,
	GuildNoMemberCostTitle,
	GuildNoMemberInputTitle,
	GuildNoMemberDesc,
	GuildNoMemberConditionDesc,

	/// <summary>
	/// Blank lines only group entries and numbering runs on, so GuildLobbyListTitle is 14, right
	/// after GuildNoMemberConditionDesc at 13.
	/// </summary>
	GuildLobbyListTitle,
	GuildLobbyLogTitle,
	GuildAttendanceRewardTitle,

	GuildManageTitle,
	GuildLeaveTitle,
	GuildNotice,
	GuildIntroduce,
	GuildWriteTitle,
	GuildWriteNotice,
	GuildWriteIntro,

	GuildManagerRequest,
	GuildMemeber,
	GuildMaster,
	GuildManagerInvite,
	GuildManagerEliminate,
	GuildManagerTakeOver,

	GuildManagerDismissMessage,
	GuildManagerConditionDismissMessage,
	GuildManagerEliminateMessage,
	GuildManagerTakeOverMessage,

	/// <summary>
	/// This group runs from 34 here to GuildEqualMessage at 54.
	/// </summary>
	GUildBuildNotEnughGoldMessage,
	GuildBuildNotEnoughStatge,
	GuildEliminateMessage,
	GuildBuildVanNameMessage,
	GuildBuildNameLengthMessage,
	GuildInviteAnoherGuildMessage,
	GuildAskLeaveMessage,
	GuildLeaveMessageConfirm,
	GuildDismissComfirmMessage,
	GuildLeaveMessage,
	GuildBuiltMesssage,
	GuildJoinMessage,
	GuildShortJoinMessage,
	GuildMasterChangeMessage,
	GuildAttendanceMessage,
	GuildInputMessage,
	GuildMasterAcceptMember,
	GuildMasterInviteMember,
	GuildMasterInputInviteMemberMessage,
	GuildMasterTakeoverMessage,
	GuildEqualMessage,

	GuildPreviousMemberCount,
	GuildTodayMemberCount,
	GuildAttendanceDeadline,
	GuildAttendanceMaxNumberMessage,

	GuildNoticeDefaultMessage,
	GuildIntroDefaultMessagee,
	DefaultGuildBuildName,

	GuildNoticeLength,
	GuildIntroLength,

	GuildDisbandButton,
	GuildCanNotReward,
	GuildClosedMessage,
	GuildClosedMessageTabMenu,
	GuildAttendanceReward,

	GuildMemberFull,					// 길드원수 초과
	GuildTutorialMessage,
	AlreadyReceiveReward,
	GetAlramRewardAttendance,//랭킹 결정전 알람 보상

	GuildLogBottomMessage,

	GuildButtonInvite,					// 초대
	GuildButtonEliminate,				// 추방	
	GuildButtonTakeOver,      			// 탈퇴

	/// <summary>
	/// GuildAttendanceBottomText is 77, and the group ends with GuildRaid at 86.
	/// </summary>
	GuildAttendanceBottomText,          // 명예 추가 구성원!
	NotFoundMember,                     // 구성원 못찯앗어요!
	NotFoundGuildList,                  // 길드 리스트 못찾아요!
	ButtonAttendanceText,               // 명예 추가 버튼
	AlreadyAttendance,                  // 이미 명예 받아요 !
	CanNotFindInfo,                     // 구성원 정보 찯을수 없음
	AttendanceCheck,
	GuildMemberInfo,
	GuildShop,
    GuildRaid,

	// Skill.
	GuildSkill,

	// Mark.
	GuildMark,
	/// <summary>
	/// GuildSkill and GuildMark above take 87 and 88, so GuildMarkColor is 89.
	/// </summary>
	GuildMarkColor,
	GuildTrim,
	GuildTrimColor,
	GuildMarkEditComplete,
	GuildMarkEdit,
	GuildMarkEditTitle,
	GuildMarkEditText,
	GuildManageClose,
	GuildManage,
	GuildAutoAccept,
	GuildMarkEditNeedJewelry,
	GuildBuildEditMark,
	GuildReadySkillShop,
	/// <summary>
	/// Last entry, value 102.
	/// </summary>
	ErrorGuildMarkTable
}

/// <summary>
/// Join is 0, InviteList 1, Build 2 and None 3.
/// </summary>
public enum GuildNoMemberTabType
{
	Join,
	InviteList,
	Build,
	None,
}

/// <summary>
/// Five tabs numbered 0 to 4, with None at 5.
/// </summary>
public enum GuildManagerTabType
{
	GuildMember, // 길드원	
	RequestPresent, // 신청온	
	Invite,	// 초대	
	Eliment, // 추방	
	TakeOver, // 탈퇴	
	None,
}
