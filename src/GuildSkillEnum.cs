using UnityEngine;

// 길드 스킬과 효율의 대상 종류. 
public enum GuildSkillTextType : int
{
	/// <summary>
	/// Targets of a guild skill and its effect.
	/// </summary>
	All,			// 전체 (보스 제외).
	Enemy_All,		// 전체 (보스).
	Enemy,			// 적. (보스 제외).
	Party,			// 현재 가진 전체 파티원.
	Party_All,		// 모든 파티원.
	Neutral,		// 적 생명체가 아닌것.(오브젝트)
	Cell,			// 칸
	Cell4,			// 칸 4개
	
}

public enum GuildSkillTargetType : byte
{
	/// <summary>
	/// MaxNum stays last as the target count.
	/// </summary>
	MonsterWithoutBoss = 0,
	Party,
    Boss,
    MaxNum,
}
