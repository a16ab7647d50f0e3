/*
 * Holds one ETCFX row: an int index, the strings desc, sound and prefab, and the bytes addin and
 * whereUse. ReadData fills it from CSV columns 0..5 in the order of the i* constants,
 * GetValueAtIndex reads fields back by that numbering, and CopyTo copies all six fields.
 */
using System;
using UnityEngine;

[Serializable]
public class ETCFX
{
      public const byte iIndex 	 = 0;
  public const byte iDesc 	 = 1;
  public const byte iSound 	 = 2;
  public const byte iPrefab 	 = 3;
  public const byte iAddin 	 = 4;
  public const byte iWhereUse 	 = 5;

  [SerializeField] private int _index;
  [SerializeField] private string _desc;
  [SerializeField] private string _sound;
  [SerializeField] private string _prefab;
  [SerializeField] private byte _addin;
  [SerializeField] private byte _whereUse;

  	public int index
	{
		get { return _index; }
		set { _index = value; }
	}

	public string desc
	{
		get { return _desc; }
		set { _desc = value; }
	}

	public string sound
	{
		get { return _sound; }
		set { _sound = value; }
	}

	public string prefab
	{
		get { return _prefab; }
		set { _prefab = value; }
	}

	public byte addin
	{
		get { return _addin; }
		set { _addin = value; }
	}

	public byte whereUse
	{
		get { return _whereUse; }
		set { _whereUse = value; }
	}




public void ReadData(CsvHelper.CsvReader reader)
 {
    if (reader == null || reader.IsRecordEmpty())
       return;

         index = reader.GetField<int>(0);
  desc  = reader.GetField<string>(1);
  sound  = reader.GetField<string>(2);
  prefab  = reader.GetField<string>(3);
  // addin and whereUse are bytes, so their cells must convert to values in 0..255.
  addin  = reader.GetField<byte>(4);
  whereUse  = reader.GetField<byte>(5);  
 }

  public object GetValueAtIndex(int index)
  {
      switch (index)
      {
       case 0:
         // The parameter named index hides the property, so this.index is required here; a bare
         // index would return the argument itself.
         return this.index;
       case 1:
         return desc;
       case 2:
         return sound;
       case 3:
         return prefab;
       case 4:
         return addin;
       case 5:
         return whereUse;
        default:
            return null;
      }
  }

  public void CopyTo(ETCFX other)
  {
       other.index  = index;
  other.desc  = desc;
  other.sound  = sound;
  other.prefab  = prefab;
  other.addin  = addin;
  other.whereUse  = whereUse;
  }
}
