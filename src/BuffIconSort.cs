using System.Collections.Generic;

/// <summary>
/// Order of the buff icons of a character: the effect with the most turns left comes first, and
/// effects with the same turns keep the order of their skill effect ids. Effects without data go
/// last.
/// </summary>
public class BuffIconSort : IComparer<StatusEffect>
{
	public int Compare(StatusEffect left, StatusEffect right)
	{
		if (left == right) return 0;
		if (left == null) return 1;
		if (right == null) return -1;

		int result = right.remainTurnNum.CompareTo(left.remainTurnNum);
		if (result != 0)
			return result;

		if (left.statusEffectData == null || right.statusEffectData == null)
			return (left.statusEffectData == null ? 1 : 0) - (right.statusEffectData == null ? 1 : 0);

		return left.statusEffectData.skillEffectId.CompareTo(right.statusEffectData.skillEffectId);
	}
}
