/// <summary>
/// Animation clips of a character. Skill0.. follow None so that the n-th active skill maps to
/// Skill(n) as (AnimationType)(1 + n).
/// </summary>
public enum AnimationType
{
	None = 0,
	Skill0,
	Skill1,
	Skill2,
	Skill3,
	Skill4,
	PassiveCast0,
	Idle,
	Move,
	Hit0,
	Hit1,
	CC,
	Appeal,
}
