/*
 * Describes one row of a creature grade bonus table that is read from a CSV record and later read
 * back field by field. The i-prefixed constants serve as both the CSV column positions in ReadData
 * and the keys for GetValueAtIndex. Changing one constant therefore moves both the column that is
 * read and the lookup key.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GradeReward
{
  [SerializeField]
  private int _creatureId;
  public int creatureId
  {
    get { return _creatureId; }
    set { _creatureId = value; }
  }

  [SerializeField]
  private byte _creatureGrade;
  public byte creatureGrade
  {
    get { return _creatureGrade; }
    set { _creatureGrade = value; }
  }

  [SerializeField]
  private int _hpBonus;
  public int hpBonus
  {
    get { return _hpBonus; }
    set { _hpBonus = value; }
  }

  [SerializeField]
  private int _mpBonus;
  public int mpBonus
  {
    get { return _mpBonus; }
    set { _mpBonus = value; }
  }

  [SerializeField]
  private int _apBonus;
  public int apBonus
  {
    get { return _apBonus; }
    set { _apBonus = value; }
  }

  [SerializeField]
  private float _drBonus;
  public float drBonus
  {
    get { return _drBonus; }
    set { _drBonus = value; }
  }

  [SerializeField]
  private float _crBonus;
  public float crBonus
  {
    get { return _crBonus; }
    set { _crBonus = value; }
  }

  [SerializeField]
  private float _dgrBonus;
  public float dgrBonus
  {
    get { return _dgrBonus; }
    set { _dgrBonus = value; }
  }

  [SerializeField]
  private float _hrBonus;
  public float hrBonus
  {
    get { return _hrBonus; }
    set { _hrBonus = value; }
  }

  /// <summary>
  /// The column positions run 0 to 8 in CSV order with no gaps. If one is renumbered while the CSV
  /// stays the same, ReadData reads the wrong column.
  /// </summary>
  public const byte iCreatureId = 0;
  public const byte iCreatureGrade = 1;
  public const byte iHpBonus = 2;
  public const byte iMpBonus = 3;
  public const byte iApBonus = 4;
  public const byte iDrBonus = 5;
  public const byte iCrBonus = 6;
  public const byte iDgrBonus = 7;
  public const byte iHrBonus = 8;

  /// <summary>
  /// A null reader or an empty record returns early and leaves every field at its previous value,
  /// so a reused object keeps its old data. Otherwise each column is read by position. creatureId
  /// goes through DataFunc.ConvertHexU32 on the raw text instead of typed int parsing, and
  /// creatureGrade must fit a byte (0–255).
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    creatureId = DataFunc.ConvertHexU32( reader.GetField( iCreatureId ) );
    creatureGrade = reader.GetField< byte >( iCreatureGrade );
    hpBonus = reader.GetField< int >( iHpBonus );
    mpBonus = reader.GetField< int >( iMpBonus );
    apBonus = reader.GetField< int >( iApBonus );
    drBonus = reader.GetField< float >( iDrBonus );
    crBonus = reader.GetField< float >( iCrBonus );
    dgrBonus = reader.GetField< float >( iDgrBonus );
    hrBonus = reader.GetField< float >( iHrBonus );
  }

  /// <summary>
  /// Returns the field boxed as its declared type (byte, int or float), so callers comparing
  /// results must allow for the type. Any index outside 0–8 returns null.
  /// </summary>
  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iCreatureId:
      return creatureId;
    case iCreatureGrade:
      return creatureGrade;
    case iHpBonus:
      return hpBonus;
    case iMpBonus:
      return mpBonus;
    case iApBonus:
      return apBonus;
    case iDrBonus:
      return drBonus;
    case iCrBonus:
      return crBonus;
    case iDgrBonus:
      return dgrBonus;
    case iHrBonus:
      return hrBonus;
    default:
      return null;
    }
  }

  /// <summary>
  /// Overwrites every field of other, which must not be null. All fields are value types, so the
  /// two rows share nothing afterwards.
  /// </summary>
  public void CopyTo( GradeReward other )
  {
    other.creatureId = creatureId;
    other.creatureGrade = creatureGrade;
    other.hpBonus = hpBonus;
    other.mpBonus = mpBonus;
    other.apBonus = apBonus;
    other.drBonus = drBonus;
    other.crBonus = crBonus;
    other.dgrBonus = dgrBonus;
    other.hrBonus = hrBonus;
  }
}
