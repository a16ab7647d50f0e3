/*
 * Holds one DungeonTitleReward row: the dgId key, a category, an int mainTitleIcon and a string
 * mainTitleIcon2. ReadData fills it from CSV columns 0..3, GetValueAtIndex reads fields back with
 * the same numbering as the i* constants, and CopyTo copies all four fields into another instance.
 */
using System;
using UnityEngine;

[Serializable]
public class DungeonTitleReward
{
      public const byte iDgId 	 = 0;
  public const byte iCategory 	 = 1;
  public const byte iMainTitleIcon 	 = 2;
  public const byte iMainTitleIcon2 	 = 3;

  [SerializeField] private int _dgId;
  [SerializeField] private int _category;
  [SerializeField] private int _mainTitleIcon;
  [SerializeField] private string _mainTitleIcon2;

  	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int category
	{
		get { return _category; }
		set { _category = value; }
	}

	public int mainTitleIcon
	{
		get { return _mainTitleIcon; }
		set { _mainTitleIcon = value; }
	}

	public string mainTitleIcon2
	{
		get { return _mainTitleIcon2; }
		set { _mainTitleIcon2 = value; }
	}




public void ReadData(CsvHelper.CsvReader reader)
 {
    if (reader == null || reader.IsRecordEmpty())
       return;

         dgId = DataFunc.ConvertHexU32(reader.GetField(0));
  category  = reader.GetField<int>(1);
        // Column 2 goes through DataFunc.ConvertHexU32 like dgId, while column 3 is kept as text.
        mainTitleIcon = DataFunc.ConvertHexU32(reader.GetField(2));
  mainTitleIcon2  = reader.GetField<string>(3);  
 }

  public object GetValueAtIndex(int index)
  {
      switch (index)
      {
       case 0:
         return dgId;
       case 1:
         return category;
       case 2:
         return mainTitleIcon;
       case 3:
         return mainTitleIcon2;
        default:
            return null;
      }
  }

  public void CopyTo(DungeonTitleReward other)
  {
       other.dgId  = dgId;
  other.category  = category;
  other.mainTitleIcon  = mainTitleIcon;
  other.mainTitleIcon2  = mainTitleIcon2;
  }
}
