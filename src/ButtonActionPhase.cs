/// <summary>
/// Byte phases from None through Move and three skills to End.
/// </summary>
public enum ButtonActionPhase : byte
{
	None,
	Move,
	SkillFirst,
	SkillSec,
	SkillThird,
	End
}
