/*
 * Holds one EnchantData row: three byte columns (weaponKind, grade and enchantNum) followed by two
 * int stats and seven float stats. ReadData fills it from CSV columns 0..11, GetValueAtIndex
 * returns each field boxed as its own type using the i* numbering, and CopyTo copies all twelve
 * values.
 */
using System;
using UnityEngine;

[Serializable]
public class EnchantData
{
      /// <summary>
      /// No column is read through DataFunc.ConvertHexU32 here; every column, including these first
      /// three, goes through GetField&lt;T&gt;.
      /// </summary>
      public const byte iWeaponKind 	 = 0;
  public const byte iGrade 	 = 1;
  public const byte iEnchantNum 	 = 2;
  public const byte iAp 	 = 3;
  public const byte iMastery 	 = 4;
  public const byte iCr 	 = 5;
  public const byte iDr 	 = 6;
  public const byte iHp 	 = 7;
  public const byte iDgr 	 = 8;
  public const byte iHr 	 = 9;
  public const byte iCar 	 = 10;
  public const byte iCadr 	 = 11;

  [SerializeField] private byte _weaponKind;
  [SerializeField] private byte _grade;
  [SerializeField] private byte _enchantNum;
  [SerializeField] private int _ap;
  [SerializeField] private float _mastery;
  [SerializeField] private float _cr;
  [SerializeField] private float _dr;
  [SerializeField] private int _hp;
  [SerializeField] private float _dgr;
  [SerializeField] private float _hr;
  [SerializeField] private float _car;
  [SerializeField] private float _cadr;

  	public byte weaponKind
	{
		get { return _weaponKind; }
		set { _weaponKind = value; }
	}

	public byte grade
	{
		get { return _grade; }
		set { _grade = value; }
	}

	public byte enchantNum
	{
		get { return _enchantNum; }
		set { _enchantNum = value; }
	}

	public int ap
	{
		get { return _ap; }
		set { _ap = value; }
	}

	public float mastery
	{
		get { return _mastery; }
		set { _mastery = value; }
	}

	public float cr
	{
		get { return _cr; }
		set { _cr = value; }
	}

	public float dr
	{
		get { return _dr; }
		set { _dr = value; }
	}

	public int hp
	{
		get { return _hp; }
		set { _hp = value; }
	}

	public float dgr
	{
		get { return _dgr; }
		set { _dgr = value; }
	}

	public float hr
	{
		get { return _hr; }
		set { _hr = value; }
	}

	public float car
	{
		get { return _car; }
		set { _car = value; }
	}

	public float cadr
	{
		get { return _cadr; }
		set { _cadr = value; }
	}




public void ReadData(CsvHelper.CsvReader reader)
 {
    if (reader == null || reader.IsRecordEmpty())
       return;

         weaponKind  = reader.GetField<byte>(0);
  grade  = reader.GetField<byte>(1);
  enchantNum  = reader.GetField<byte>(2);
  ap  = reader.GetField<int>(3);
  // The float columns go through GetField<float>, so a cell must parse as a number. The int
  // columns 3 and 7 must also hold whole numbers.
  mastery  = reader.GetField<float>(4);
  cr  = reader.GetField<float>(5);
  dr  = reader.GetField<float>(6);
  hp  = reader.GetField<int>(7);
  dgr  = reader.GetField<float>(8);
  hr  = reader.GetField<float>(9);
  car  = reader.GetField<float>(10);
  cadr  = reader.GetField<float>(11);  
 }

  /// <summary>
  /// Float fields come back boxed as float. A ToString-based comparison, like the managers use,
  /// therefore depends on the float's text form; for example, 0.5f prints as "0.5".
  /// </summary>
  public object GetValueAtIndex(int index)
  {
      switch (index)
      {
       case 0:
         return weaponKind;
       case 1:
         return grade;
       case 2:
         return enchantNum;
       case 3:
         return ap;
       case 4:
         return mastery;
       case 5:
         return cr;
       case 6:
         return dr;
       case 7:
         return hp;
       case 8:
         return dgr;
       case 9:
         return hr;
       case 10:
         return car;
       case 11:
         return cadr;
        default:
            return null;
      }
  }

  /// <summary>
  /// Copies all twelve fields into other, which must not be null. They are all value types, so the
  /// two records stay independent after the copy.
  /// </summary>
  public void CopyTo(EnchantData other)
  {
       other.weaponKind  = weaponKind;
  other.grade  = grade;
  other.enchantNum  = enchantNum;
  other.ap  = ap;
  other.mastery  = mastery;
  other.cr  = cr;
  other.dr  = dr;
  other.hp  = hp;
  other.dgr  = dgr;
  other.hr  = hr;
  other.car  = car;
  other.cadr  = cadr;
  }
}
