/// <summary>
/// Steps of the reward display on a dungeon result window, in the order they are shown.
/// </summary>
public enum DungeonResultRewardType
{
	None,
	Start,
	DungeonGrade,
	DungeonReward,
	SkillOpen,
	RecruitHero,
	GetReward,
	CoocooBox,
	OpenAll,
	AllComplete,
}
