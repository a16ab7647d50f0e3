/*
 * Holds one row of the expedition hero score table: a grade byte plus eight float scores, each
 * covering a band of hero levels. Rows are filled from CSV by ReadData, read by column number
 * through GetValueAtIndex, and copied field by field with CopyTo. GetHeroScore looks up a score
 * for a grade and level across the rows held by ExpeditionHeroScoreManager.
 */
using System;
using UnityEngine;

#pragma warning disable 0162

[Serializable]
public class ExpeditionHeroScore
{
	/// <summary>
	/// These constants are the column numbers used by ReadData and GetValueAtIndex, from grade at 0
	/// to level8 at 8.
	/// </summary>
	public const Byte	iGrade	= 0;
	public const Byte	iLevel1	= 1;
	public const Byte	iLevel2	= 2;
	public const Byte	iLevel3	= 3;
	public const Byte	iLevel4	= 4;
	public const Byte	iLevel5	= 5;
	public const Byte	iLevel6	= 6;
	public const Byte	iLevel7	= 7;
	public const Byte	iLevel8	= 8;

	#region DATABASE
	[SerializeField] private Byte								_grade;
	[SerializeField] private float								_level1;
	[SerializeField] private float								_level2;
	[SerializeField] private float								_level3;
	[SerializeField] private float								_level4;
	[SerializeField] private float								_level5;
	[SerializeField] private float								_level6;
	[SerializeField] private float								_level7;
	[SerializeField] private float								_level8;

	public Byte			grade   { get { return _grade; }    set { _grade    = value; } }
	public float		level1  { get { return _level1; }   set { _level1   = value; } }
	public float		level2  { get { return _level2; }   set { _level2   = value; } }
	public float		level3  { get { return _level3; }   set { _level3   = value; } }
	public float		level4  { get { return _level4; }   set { _level4   = value; } }
	public float		level5  { get { return _level5; }   set { _level5   = value; } }
	public float		level6  { get { return _level6; }   set { _level6   = value; } }
	public float		level7  { get { return _level7; }   set { _level7   = value; } }
	public float		level8  { get { return _level8; }   set { _level8   = value; } }
	#endregion

	/// <summary>
	/// Returns a score from the first row whose grade matches, choosing the column by ten-level
	/// bands: 0-9 gives level1, 10-19 gives level2, and so on to 60-69 for level7, with exactly 70
	/// giving level8. Any level at or below 9, negatives included, takes level1. For level 71 or
	/// more a matching row returns nothing, so the loop moves on to later rows and ends with 0. It
	/// also returns 0 when no row has the grade.
	/// </summary>
	public static float	GetHeroScore( Byte grade, int level )
	{
		foreach( var item in ExpeditionHeroScoreManager.instance.data )
		{
			if( item.grade != grade ) continue;

			if( level <= 9 )    return item.level1;
			if( level <= 19 )   return item.level2;
			if( level <= 29 )   return item.level3;
			if( level <= 39 )   return item.level4;
			if( level <= 49 )   return item.level5;
			if( level <= 59 )   return item.level6;
			if( level <= 69 )   return item.level7;
			if( level <= 70 )   return item.level8;
		}

		return 0;
	}

	public void ReadData( CsvHelper.CsvReader reader )
	{
		// A null reader or an empty record leaves every field at its previous value.
		if( reader == null || reader.IsRecordEmpty() )
			return;

		grade   = reader.GetField<Byte>(0);
		level1  = reader.GetField<float>(1);
		level2  = reader.GetField<float>(2);
		level3  = reader.GetField<float>(3);
		level4  = reader.GetField<float>(4);
		level5  = reader.GetField<float>(5);
		level6  = reader.GetField<float>(6);
		level7  = reader.GetField<float>(7);
		level8  = reader.GetField<float>(8);
	}

	/// <summary>
	/// Index 0 returns the grade and 1 to 8 return level1 to level8, in the same order as the CSV
	/// columns; any other index gives null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
		case 0:  return grade;
		case 1:  return level1;
		case 2:  return level2;
		case 3:  return level3;
		case 4:  return level4;
		case 5:  return level5;
		case 6:  return level6;
		case 7:  return level7;
		case 8:  return level8;
		default: return null;
		}
	}


	public void CopyTo(ExpeditionHeroScore other)
	{
		other.grade  = this.grade;
		other.level1 = this.level1;
		other.level2 = this.level2;
		other.level3 = this.level3;
		other.level4 = this.level4;
		other.level5 = this.level5;
		other.level6 = this.level6;
		other.level7 = this.level7;
		other.level8 = this.level8;
	}
}
