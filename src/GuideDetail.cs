using UnityEngine;

public enum GuideQuestSubState
{
	/// <summary>
	/// Lifecycle of a sub quest: not cleared, cleared awaiting reward, reward taken.
	/// </summary>
	NOT_CLEAR,
	CLEAR_AND_NEED_REWARD,
	GET_REWARD,

	// Other names of the states: a sub quest still to be done, and one done whose reward waits.
	_NULL = NOT_CLEAR,
	BEFORE_CLEAR_CATEGORY = NOT_CLEAR,
	CAN_PROCEED_QUEST = NOT_CLEAR,
	COMPLETED = CLEAR_AND_NEED_REWARD,
}

public enum GuideQuestSubClearType
{
	/// <summary>
	/// Values are grouped in blocks of ten by category, leaving gaps for new entries.
	/// </summary>
	ScenarioClear 		= 1,    //시나리오.
	OwnCharacter 		= 2,    //보유유닛.
	SkillLevelup 		= 3,    //스킬 레벨 업.
	CheckSkillLevel 	= 4,    //스킬 레벨.

	Enchant 			= 11,   // 강화
	Smelt 				= 12,   // 재련
	ChangePotential 	= 13,   // 잠재변경

	ClearCoCoDungeon	= 21,   // 코코 징검다리 클리어.
	ClearSmeltDungeon	= 22,   // 재련 징검다리 클리어.
	ClearRebirthDungeon	= 23,   // 환생 징검다리 클리어.

	DoGeneCulture		= 31,   // 능력이식

	/// <summary>
	/// 99 stands apart from the category blocks and means all sub quests below are cleared.
	/// </summary>
	AllSubClear			= 99,	// 이하 서브 퀘스트 클리어.
}

/// <summary>
/// Pairs guide detail data with its current position in a list.
/// </summary>
public struct GuideDetailInfo
{
	public GuideDetail detailInfo;
	public int currentlistIndex;
}
