/// <summary>
/// Reward popup kinds. All is last at 7, after the seven specific kinds.
/// </summary>
public enum RewardPopupDirectionType
{
	DungeonChallenge,
	ExpeditionArtifact,
	DungeonScoreGrade,
	LordLevelUP,
	CreatureOpenSkill,
	CreatureFriendly,
	AttackTeamSlot,
	All
}
