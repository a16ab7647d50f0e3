/*
 * Sorting rules for inventory creature lists. CompareType holds static three-way comparers:
 * numeric and bool values sort in descending order (true before false), while strings and JobType
 * sort in ascending order. InvenItemSortCompare is an IComparer that runs a fixed chain of
 * tie-breaking comparers and returns the first non-zero result. DataIDTypes puts its own key, the
 * creature numbering, in front of that chain.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 인벤토리 아이템 정렬 함수
/// </summary>

public class CompareType
{
  /// <summary>
  /// Returns 1 when lhs is smaller, so larger values come first. For example, CompareValue(3, 7)
  /// gives 1, which places 7 ahead of 3.
  /// </summary>
  public static int CompareValue(int lhs, int rhs)
  {
    if (lhs < rhs)
    {
      return 1;
    }
    else if (lhs > rhs)
    {
      return -1;
    }
    return 0;
  }

  public static int CompareValue(float lhs, float rhs)
  {
    if (lhs < rhs)
    {
      return 1;
    }
    else if (lhs > rhs)
    {
      return -1;
    }
    return 0;
  }

  public static int CompareValue(long lhs, long rhs)
  {
    if (lhs < rhs)
    {
      return 1;
    }
    else if (lhs > rhs)
    {
      return -1;
    }
    return 0;
  }

  /// <summary>
  /// Treats true as the larger value, so true entries sort ahead of false ones, matching the
  /// descending numeric overloads.
  /// </summary>
  public static int CompareValue(bool lhs, bool rhs)
  {
    if (lhs == false && rhs == true)
    {
      return 1;
    }
    else if(lhs == true && rhs == false)
    {
      return -1;
    }
    return 0;
  }

  /// <summary>
  /// Unlike the numeric overloads, this one keeps String.Compare's ascending order.
  /// </summary>
  public static int CompareValue(string lhs, string rhs)
  {
    var result = String.Compare(lhs, rhs);
    return result;
  }

  /// <summary>
  /// Ascending by the underlying enum value, the reverse of the numeric overloads.
  /// </summary>
  public static int CompareValue(JobType lhs, JobType rhs)
  {
    if (lhs < rhs)
    {
      return -1;
    }
    else if (lhs > rhs)
    {
      return 1;
    }
    return 0;
  }

  /// <summary>
  /// Any JobType equal to first sorts ahead of all others. Second sorts ahead of third only when
  /// those two meet directly; every other pair returns 0 and is left to later tie-breakers.
  /// </summary>
  public static int CompareValue(JobType lhs, JobType rhs, JobType first, JobType second, JobType third)
  {
    var lValue = lhs;
    var rValue = rhs;

    if (lValue == first && rValue != first)
    {
      return -1;
    }
    else if (lValue != first && rValue == first)
    {
      return 1; 
    }
    else if (lValue == second && rValue == third)
    {
      return -1;
    }
    else if (lValue == third && rValue == second)
    {
      return 1;
    }

    return 0;
  }
}

namespace InventoryCreatureSort
{
  /// <summary>
  /// Holds no state apart from curType, which each comparison overwrites.
  /// </summary>
  public class InvenItemSortCompare : IComparer<InventoryCreatureData>
  {
    /// <summary>
    /// Scratch result of the last comparison step, reused inside CompareOhter and in subclasses.
    /// </summary>
    public int curType;
    public InvenItemSortCompare()
    {
    }

    public virtual int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
    {
      // The base comparer has no primary key of its own and relies entirely on the tie-break
      // chain.
      return CompareOhter(lhs,rhs);
    }

    public virtual int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
    {
      return 0;
    }

    /// <summary>
    /// The order of steps sets the priority: grade, then level, name, job and so on. Each step
    /// constructs a fresh comparer and stops at the first non-zero result, and 0 is returned only
    /// when every step ties.
    /// </summary>
    public int CompareOhter(InventoryCreatureData lhs, InventoryCreatureData rhs)
    {
      curType = new GradeTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new LevelTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new NameTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new JobTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new TimeTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new AttackTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new HPTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new MPTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new DRTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new MPTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      curType = new DGRTypes().CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      return curType;
    }
  }
   
  public class DataIDTypes : InvenItemSortCompare
  {
    public DataIDTypes()
    {
    }

    /// <summary>
    /// Numbering decides first; the shared tie-break chain is used only when the numberings are
    /// equal.
    /// </summary>
    public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
    {
      curType = CompareValue(lhs, rhs);
      if (curType != 0) return curType;

      return base.Compare(lhs, rhs);
    }

    public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
    {
      GameRule.CreatureNumberingInfo left = GameRule.GetCreatureNumbering(lhs.dataId);
      GameRule.CreatureNumberingInfo right = GameRule.GetCreatureNumbering(rhs.dataId);
      // CompareType ranks larger numbering first, and negating that gives ascending numbering. For
      // example, numbering 3 against 7 yields 1, negated to -1, so 3 comes first.
      curType = CompareType.CompareValue(left.numbering, right.numbering);
      if (curType != 0) return -curType;

      // The base CompareValue always returns 0, so this returns 0 and Compare falls through to the
      // tie-break chain.
      return -base.CompareValue(lhs, rhs);
    }
  }
}
