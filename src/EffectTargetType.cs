/// <summary>
/// Target of a skill effect, the effectTarget column of the skill effect table. The values follow SkillEffectTargetType; the last ones act on tiles.
/// </summary>
public enum EffectTargetType : byte
{
	SameAsSkillTarget,
	Caster,
	CasterAlly,
	CasterEnemy,
	CasterAllyScissors,
	CasterAllyRock,
	CasterAllyPaper,
	Target,
	TargetAlly,
	TargetEnemy,
	TargetAllyScissors,
	TargetAllyRock,
	TargetAllyPaper,
	CasterAllyWithoutCaster,
	CasteePlayer,
	CasteeOpponent,
	CasterTile,
	TargetTile,
}
