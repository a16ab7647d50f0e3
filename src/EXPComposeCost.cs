/*
 * Holds one EXPComposeCost row, keyed by a byte baseCreatureLevel and carrying the needGold and
 * sellGold amounts. ReadData fills it from columns 0..2, GetValueAtIndex reads it back by the i*
 * numbering, and CopyTo copies all three values.
 */
using System;
using UnityEngine;

[Serializable]
public class EXPComposeCost
{
      public const byte iBaseCreatureLevel 	 = 0;
  public const byte iNeedGold 	 = 1;
  public const byte iSellGold 	 = 2;

  [SerializeField] private byte _baseCreatureLevel;
  [SerializeField] private int _needGold;
  [SerializeField] private int _sellGold;

  	public byte baseCreatureLevel
	{
		get { return _baseCreatureLevel; }
		set { _baseCreatureLevel = value; }
	}

	public int needGold
	{
		get { return _needGold; }
		set { _needGold = value; }
	}

	public int sellGold
	{
		get { return _sellGold; }
		set { _sellGold = value; }
	}




public void ReadData(CsvHelper.CsvReader reader)
 {
    if (reader == null || reader.IsRecordEmpty())
       return;

         // baseCreatureLevel is a byte, so a cell above 255 fails to convert.
         baseCreatureLevel  = reader.GetField<byte>(0);
  needGold  = reader.GetField<int>(1);
  sellGold  = reader.GetField<int>(2);  
 }

  public object GetValueAtIndex(int index)
  {
      switch (index)
      {
       case 0:
         return baseCreatureLevel;
       case 1:
         return needGold;
       case 2:
         return sellGold;
        default:
            return null;
      }
  }

  public void CopyTo(EXPComposeCost other)
  {
       other.baseCreatureLevel  = baseCreatureLevel;
  other.needGold  = needGold;
  other.sellGold  = sellGold;
  }
}
