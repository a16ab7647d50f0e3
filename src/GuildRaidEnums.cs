using UnityEngine;

public enum GuildRaidDay
{
	/// <summary>
	/// Monday is 0, which differs from System.DayOfWeek where Sunday is 0; map explicitly.
	/// </summary>
	Monday,
	TuseDay,
	Wednesday,
	Thursday,
	Friday,
	Saturday,
	Sunday,
	/// <summary>
	/// None is 7, after the seven days.
	/// </summary>
	None,
	/// <summary>
	/// Number of days, the same value as None.
	/// </summary>
	Count = None,
}

public enum GuildRaidEventType
{
	OpenGuildRaidList,
	WrongDay,
	ReceiveRewardToday,
	ReceiveRewardWeek,
	ReceiveRewardFail,
	WhildCheckTime,
	// 길드 레이드 정보를 정상적으로 받음
	Correct = OpenGuildRaidList,
}

public enum GuildRaidGuildRankType
{
	TodayGuildRank,
	WeekGuildRank,
	/// <summary>
	/// Count sentinel; keep it last.
	/// </summary>
	Max,

	OneDay = TodayGuildRank,
	OneWeek = WeekGuildRank,
	Count = Max,
}

public enum GuildRaidRankElementType
{
	GuildMember,
	Guild,
	/// <summary>
	/// Count sentinel; keep it last.
	/// </summary>
	Max,
}

public enum GuildRaidRankEventType
{
	Fail,
	GuildMemberSucceeded,
	GuildThisWeekSucceeded,
	GuildLastWeekSucceeded,
}

public enum GuildRaidRankingTabType
{
	MyGuild,
	TodayGuild,
	WeekGuild,
}

public enum GuildRaidRewardTabType
{
	/// <summary>
	/// -1 means no tab selected.
	/// </summary>
	None = -1,
	ScoreReward,
	DailyReward,
	WeeklyReward,
}

public enum GuildRaidRewardType
{
	/// <summary>
	/// -1 means no reward type.
	/// </summary>
	None = -1,
	ScoreReward,
	DailyReward,
	DailyRewardPercent,
	WeeklyReward,
	WeeklyRewardPercent,
}

public enum GuildRaidScoreGetType : byte
{
	InitScore,
	AddScore,
	// The score panel sets itself up on the battle's first score, which the score raises as InitScore.
	ClearScore = InitScore,
}

public enum GuildRaidScoreGradeType
{
	/// <summary>
	/// -1 means no grade; grades rise from b1 at 0 to ss3 at 11, so numeric order is grade order.
	/// </summary>
	None = -1,
	b1,
	b2,
	b3,
	a1,
	a2,
	a3,
	s1,
	s2,
	s3,
	ss1,
	ss2,
	ss3,
	/// <summary>
	/// Count sentinel, equal to twelve grades.
	/// </summary>
	Max,
}

public enum GuildRaidSkillEffectId
{
	/// <summary>
	/// Ids start at 0x100001 and count up by one: RateDamage is 0x100002, DownMoveRange 0x100007.
	/// </summary>
	ConstantDamage = 0x100001,
	RateDamage,
	ReduceDamageOnce,
	RecoverHP,
	RecoverMP,
	RemoveDebuff,
	DownMoveRange,
}
