/// <summary>
/// Computes growth levels from a fixed curve. Reaching level n costs 1000·(1+…+n) in total, so
/// level 3 needs 6000, and each step up from level n costs n·1000. CaculateLevel starts at level 1
/// and spends the combined experience step by step, counting a level only when its step is fully
/// paid, and it caps the result at 99. For example, 2500 pays 1000 to reach level 2; the remaining
/// 1500 falls short of the 2000 needed next, so the result is level 2.
/// </summary>
public class GrowthLevelTableManager
{
	public const int MaxGrowthLevel = 99;

	public static int GetNeededExpUntilLevel(int level)
	{
		if (level <= 0)
			return 0;

		return GetNeededExpUntilLevel(level - 1) + (level * 1000);
	}

	public static int GetNeededExpForNextLevel(int level)
	{
		return GetNeededExpUntilLevel(level) - GetNeededExpUntilLevel(level - 1);
	}

	public static int CaculateLevel(int currentExp, int gainedExp)
	{
		int level = 1;
		int exp = currentExp + gainedExp;
		while (exp > 0)
		{
			if (level >= MaxGrowthLevel)
				return level;

			exp -= GetNeededExpForNextLevel(level);
			if (exp >= 0)
				++level;
		}

		return level;
	}
}
