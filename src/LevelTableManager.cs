/*
 * Turns experience totals into levels using five per-rebirth level tables, scaling every table
 * value by a growth-type factor. Each method picks its table by rebirth count 0 to 4 and reads the
 * rows in order; any other count falls through to a default result. The code treats the row at
 * index level-1 as that level's row, with totalExp as the cumulative EXP at the end of the level
 * and needExp as the EXP within it. GetPredictionLevel and GetLevelAfterRebirth build on
 * GetMaxExpAtLevel and GetLevelData to forecast gains, including carry-over into the next
 * rebirth's table.
 */
using UnityEngine;

/// <summary>
/// Result of a level lookup, with needEXP and totalEXP already scaled by the growth factor.
/// </summary>
public class LevelData
{
    public int level;
    public int needEXP;
    public int totalEXP;
}

public class LevelTableManager
{
    private LevelTableManager()
    {
    }

    /// <summary>
    /// Indexed by the growth type's position from EnumFunctions, so that index must be 0 to 2.
    /// Example: the factor 1.2 makes a row with totalExp 100 require 120 EXP.
    /// </summary>
    public static readonly float[] GrowthTypeFactor = new float[] { 1.2f, 1.0f, 0.8f };

	/// <summary>
	/// Returns the first row whose scaled totalExp reaches curEXP, so the rows must be in ascending
	/// order. Example: factor 1.2, rows with totalExp 100 and 250, curEXP 130: 120 is below 130 but
	/// 300 is not, so the second row's level is returned with totalEXP 300. The casts to int
	/// truncate, so a needExp of 17 at 1.2 gives 20. Returns null when curEXP exceeds every row or
	/// rebirthCount is outside 0 to 4.
	/// </summary>
	public static LevelData GetLevelData(int rebirthCount, int curEXP, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);

        switch (rebirthCount)
        {
            case 0:
                foreach (LevelTable1 levelTable in LevelTable1Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return new LevelData() { level = levelTable.level, needEXP = (int)(levelTable.needExp * GrowthTypeFactor[index]), totalEXP = (int)(levelTable.totalExp * GrowthTypeFactor[index]) };
                }
                break;

            case 1:
                foreach (LevelTable2 levelTable in LevelTable2Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index]>= curEXP)
                        return new LevelData() { level = levelTable.level, needEXP = (int)(levelTable.needExp * GrowthTypeFactor[index]), totalEXP = (int)(levelTable.totalExp * GrowthTypeFactor[index]) };
                }
                break;

            case 2:
                foreach (LevelTable3 levelTable in LevelTable3Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return new LevelData() { level = levelTable.level, needEXP = (int)(levelTable.needExp * GrowthTypeFactor[index]), totalEXP = (int)(levelTable.totalExp * GrowthTypeFactor[index]) };
                }
                break;

            case 3:
                foreach (LevelTable4 levelTable in LevelTable4Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return new LevelData() { level = levelTable.level, needEXP = (int)(levelTable.needExp * GrowthTypeFactor[index]), totalEXP = (int)(levelTable.totalExp * GrowthTypeFactor[index]) };
                }
                break;

            case 4:
                foreach (LevelTable5 levelTable in LevelTable5Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return new LevelData() { level = levelTable.level, needEXP = (int)(levelTable.needExp * GrowthTypeFactor[index]), totalEXP = (int)(levelTable.totalExp * GrowthTypeFactor[index]) };
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Reads the row at level-2, the level below, which gives the scaled cumulative EXP at which
    /// the given level starts. The result is 0 when no row comes back or rebirthCount is outside 0
    /// to 4.
    /// </summary>
    public static int GetBeforeLevelEXP(int rebirthCount, int level, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        int beforeEXP = 0;

        switch (rebirthCount)
        {
            case 0:
                LevelTable1 table = LevelTable1Manager.GetDataAtIndex(level - 2);
                if ( table!= null)
                    beforeEXP = (int)(table.totalExp * GrowthTypeFactor[index]);
                break;
            
            case 1:
                LevelTable2 table2 = LevelTable2Manager.GetDataAtIndex(level - 2);
                if ( table2!= null)
                    beforeEXP = (int)(table2.totalExp * GrowthTypeFactor[index]);
                break;
           
            case 2:
                LevelTable3 table3 = LevelTable3Manager.GetDataAtIndex(level - 2);
                if ( table3!= null)
                    beforeEXP = (int)(table3.totalExp * GrowthTypeFactor[index]);
                break; 
            
            case 3:
                LevelTable4 table4 = LevelTable4Manager.GetDataAtIndex(level - 2);
                if ( table4!= null && table4 != null)
                    beforeEXP = (int)(table4.totalExp * GrowthTypeFactor[index]);
                break;
            
            case 4:
                LevelTable5 table5 = LevelTable5Manager.GetDataAtIndex(level - 2);
                if ( table5!= null)
                    beforeEXP = (int)(table5.totalExp * GrowthTypeFactor[index]);
                break;
        }

        return beforeEXP;
    }

    /// <summary>
    /// Returns the scaled cumulative EXP at the end of the level and sets needExp to the scaled EXP
    /// within it. Both are 0 when no row is found or rebirthCount is not handled.
    /// </summary>
    public static int GetMaxExpAtLevel(int rebirthCount, int level, GrowthType growthType, out int needExp)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);

        switch (rebirthCount)
        {
            case 0:
                LevelTable1 table = LevelTable1Manager.GetDataAtIndex(level - 1);
                if ( table != null)
                {
                    needExp = (int)(table.needExp * GrowthTypeFactor[index]);
                    return (int)(table.totalExp * GrowthTypeFactor[index]);
                }
                break;

            case 1:
                LevelTable2 table2 = LevelTable2Manager.GetDataAtIndex(level - 1);
                if (table2 != null)
                {
                    needExp = (int)(table2.needExp * GrowthTypeFactor[index]);
                    return (int)(table2.totalExp * GrowthTypeFactor[index]);
                }
                break;

            case 2:
                LevelTable3 table3 = LevelTable3Manager.GetDataAtIndex(level - 1);
                if (table3 != null)
                {
                    needExp = (int)(table3.needExp * GrowthTypeFactor[index]);
                    return (int)(table3.totalExp * GrowthTypeFactor[index]);
                }
                break;

            case 3:
                LevelTable4 table4 = LevelTable4Manager.GetDataAtIndex(level - 1);
                if (table4 != null)
                {
                    needExp = (int)(table4.needExp * GrowthTypeFactor[index]);
                    return (int)(table4.totalExp * GrowthTypeFactor[index]);
                }
                break;

            case 4:
                LevelTable5 table5 = LevelTable5Manager.GetDataAtIndex(level - 1);
                if (table5 != null)
                {
                    needExp = (int)(table5.needExp * GrowthTypeFactor[index]);
                    return (int)(table5.totalExp * GrowthTypeFactor[index]);
                }
                break;
        }

        needExp = 0;
        return 0;
    }

    public static int GetPredictionLevel(int rebirthCount, int curExp, int getExp, GrowthType growthType)
    {
        int totalExp = curExp + getExp;
        // calcLevel is a byte, but here it grows to at most one above maxLevel, and the final
        // Mathf.Min brings it back to the cap.
        byte calcLevel = 1;

        int maxLevel = GameRule.GetMaxLevelAsRebirth(rebirthCount);

        for (int index = 0; index < maxLevel; ++index)
        {
            int needExp = 0;
            int maxExp = LevelTableManager.GetMaxExpAtLevel(rebirthCount, calcLevel, growthType, out needExp);

            // An invalid maximum is taken as the end of usable data, so the result steps back one
            // from the level being tested.
            if (Global.IsInvalidValue(maxExp))
            {
                --calcLevel;
                break;
            }

            // Stops at the first level whose cumulative EXP is still above the total. Example: a
            // total of 130, with level 1 ending at 100 and level 2 at 200: 130 passes level 1,
            // falls short of 200, and the result is 2.
            if (totalExp < maxExp)
            {
                break;
            }

            ++calcLevel;
        }

        return Mathf.Min(calcLevel, GameRule.GetMaxLevelAsRebirth(rebirthCount));
    }

	/// <summary>
	/// EXP carries over only when the combined EXP reaches the scaled cumulative EXP at the current
	/// rebirth's max level. afterEXP is the excess, and it is looked up in the next rebirth's
	/// table. Example: an end EXP of 1000, current EXP of 900 and a gain of 300 give afterEXP 200.
	/// Below the threshold the result is null with afterEXP 0.
	/// </summary>
	public static LevelData GetLevelAfterRebirth(int curRebirthCount, int curEXP, int getExp, GrowthType growthType, out int afterEXP)
    {
        int maxLevel = GameRule.GetMaxLevelAsRebirth(curRebirthCount);
        int needExp = 0;
        int maxExp = LevelTableManager.GetMaxExpAtLevel(curRebirthCount, maxLevel, growthType, out needExp);
        afterEXP = 0;

        if (maxExp > curEXP + getExp)
            return null;

        afterEXP = curEXP + getExp - maxExp;

        return LevelTableManager.GetLevelData(curRebirthCount + 1, afterEXP, growthType);
    }

    /// <summary>
    /// Runs the same scan as GetLevelData but returns only the level. When no row reaches curEXP,
    /// or rebirthCount is not handled, the rebirth's maximum level from GameRule is returned
    /// instead.
    /// </summary>
    public static int GetExpectedLevel(int rebirthCount, int curEXP, GrowthType growthType)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);
        switch(rebirthCount)
        {
            case 0:
                foreach (LevelTable1 levelTable in LevelTable1Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return levelTable.level;
                }
                break;

            case 1:
                foreach (LevelTable2 levelTable in LevelTable2Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return levelTable.level;
                }
                break;

            case 2:
                foreach (LevelTable3 levelTable in LevelTable3Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return levelTable.level;
                }
                break;

            case 3:
                foreach (LevelTable4 levelTable in LevelTable4Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return levelTable.level;
                }
                break;

            case 4:
                foreach (LevelTable5 levelTable in LevelTable5Manager.instance.data)
                {
                    if (levelTable.totalExp * GrowthTypeFactor[index] >= curEXP)
                        return levelTable.level;
                }
                break;

        }

        return GameRule.GetMaxLevelAsRebirth(rebirthCount);
    }

	/// <summary>
	/// Reads the last row of the chosen table, which must be non-empty, and sets totalEXP to its
	/// scaled totalExp minus needExp: the cumulative EXP at which that last level starts. Example:
	/// totalExp 5000, needExp 800 and factor 0.8 give 3360. Unhandled rebirth counts return -1 with
	/// totalEXP 0.
	/// </summary>
	public static int GetMaxLevel(int rebirthCount, GrowthType growthType, out int totalEXP)
    {
        int index = EnumFunctions.instance.GetIndex(growthType);

        switch (rebirthCount)
        {
            case 0:
                {
                    int dataCount = LevelTable1Manager.instance.data.Length;
                    LevelTable1 data = LevelTable1Manager.instance.data[dataCount - 1];
                    totalEXP = (int)((data.totalExp - data.needExp) * GrowthTypeFactor[index]);
                    return data.level;
                }
            case 1:
                {
                    int dataCount = LevelTable2Manager.instance.data.Length;
                    LevelTable2 data = LevelTable2Manager.instance.data[dataCount - 1];
                    totalEXP = (int)((data.totalExp - data.needExp) * GrowthTypeFactor[index]);
                    return data.level;
                }
            case 2:
                {
                    int dataCount = LevelTable3Manager.instance.data.Length;
                    LevelTable3 data = LevelTable3Manager.instance.data[dataCount - 1];
                    totalEXP = (int)((data.totalExp - data.needExp) * GrowthTypeFactor[index]);
                    return data.level;
                }
            case 3:
                {
                    int dataCount = LevelTable4Manager.instance.data.Length;
                    LevelTable4 data = LevelTable4Manager.instance.data[dataCount - 1];
                    totalEXP = (int)((data.totalExp - data.needExp) * GrowthTypeFactor[index]);
                    return data.level;
                }

            case 4:
                {
                    int dataCount = LevelTable5Manager.instance.data.Length;
                    LevelTable5 data = LevelTable5Manager.instance.data[dataCount - 1];
                    totalEXP = (int)((data.totalExp - data.needExp) * GrowthTypeFactor[index]);
                    return data.level;
                }
        }

        totalEXP = 0;
        return -1;
    }
}
