/*
 * Describes one row of a guild attendance reward table: fourteen numeric columns read from a CSV
 * record by fixed position, read back by that position through GetValueAtIndex, and copied field
 * by field with CopyTo. The i-prefixed constants tie these methods together, since they give both
 * the CSV column that ReadData reads and the key that GetValueAtIndex answers to. Five of the int
 * columns are converted from raw text through DataFunc.ConvertHexU32, and the rest use CsvHelper's
 * typed conversion.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GuildAttendanceData
{
  [SerializeField]
  private byte _guildAttendanceNo;
  public byte guildAttendanceNo
  {
    get { return _guildAttendanceNo; }
    set { _guildAttendanceNo = value; }
  }

  [SerializeField]
  private int _attendanceGold;
  public int attendanceGold
  {
    get { return _attendanceGold; }
    set { _attendanceGold = value; }
  }

  [SerializeField]
  private int _attendanceCash;
  public int attendanceCash
  {
    get { return _attendanceCash; }
    set { _attendanceCash = value; }
  }

  [SerializeField]
  private int _attendanceManastone;
  public int attendanceManastone
  {
    get { return _attendanceManastone; }
    set { _attendanceManastone = value; }
  }

  [SerializeField]
  private int _attendanceGene;
  public int attendanceGene
  {
    get { return _attendanceGene; }
    set { _attendanceGene = value; }
  }

  [SerializeField]
  private int _geneCount;
  public int geneCount
  {
    get { return _geneCount; }
    set { _geneCount = value; }
  }

  [SerializeField]
  private int _attendanceMonster;
  public int attendanceMonster
  {
    get { return _attendanceMonster; }
    set { _attendanceMonster = value; }
  }

  [SerializeField]
  private int _monsterLevel;
  public int monsterLevel
  {
    get { return _monsterLevel; }
    set { _monsterLevel = value; }
  }

  [SerializeField]
  private int _attendanceWp;
  public int attendanceWp
  {
    get { return _attendanceWp; }
    set { _attendanceWp = value; }
  }

  [SerializeField]
  private int _attendanceEquip;
  public int attendanceEquip
  {
    get { return _attendanceEquip; }
    set { _attendanceEquip = value; }
  }

  [SerializeField]
  private int _attendanceItem;
  public int attendanceItem
  {
    get { return _attendanceItem; }
    set { _attendanceItem = value; }
  }

  [SerializeField]
  private int _itemCount;
  public int itemCount
  {
    get { return _itemCount; }
    set { _itemCount = value; }
  }

  [SerializeField]
  private int _attendanceCapsule;
  public int attendanceCapsule
  {
    get { return _attendanceCapsule; }
    set { _attendanceCapsule = value; }
  }

  [SerializeField]
  private int _attendanceEnergy;
  public int attendanceEnergy
  {
    get { return _attendanceEnergy; }
    set { _attendanceEnergy = value; }
  }

  /// <summary>
  /// The positions run 0 to 13 with no gaps. Inserting a CSV column means shifting every constant
  /// after it. GetValueAtIndex follows the change on its own because it uses the same constants.
  /// </summary>
  public const byte iGuildAttendanceNo = 0;
  public const byte iAttendanceGold = 1;
  public const byte iAttendanceCash = 2;
  public const byte iAttendanceManastone = 3;
  public const byte iAttendanceGene = 4;
  public const byte iGeneCount = 5;
  public const byte iAttendanceMonster = 6;
  public const byte iMonsterLevel = 7;
  public const byte iAttendanceWp = 8;
  public const byte iAttendanceEquip = 9;
  public const byte iAttendanceItem = 10;
  public const byte iItemCount = 11;
  public const byte iAttendanceCapsule = 12;
  public const byte iAttendanceEnergy = 13;

  /// <summary>
  /// A null reader or an empty record returns before any assignment and leaves the previous values.
  /// guildAttendanceNo must fit a byte (0–255), and every other column goes into an int.
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    guildAttendanceNo = reader.GetField< byte >( iGuildAttendanceNo );
    attendanceGold = reader.GetField< int >( iAttendanceGold );
    attendanceCash = reader.GetField< int >( iAttendanceCash );
    attendanceManastone = reader.GetField< int >( iAttendanceManastone );
    // attendanceGene, attendanceMonster, attendanceEquip, attendanceItem and attendanceCapsule
    // take the field as raw text and pass it through DataFunc.ConvertHexU32. Their paired count
    // and level columns use typed int parsing instead.
    attendanceGene = DataFunc.ConvertHexU32( reader.GetField( iAttendanceGene ) );
    geneCount = reader.GetField< int >( iGeneCount );
    attendanceMonster = DataFunc.ConvertHexU32( reader.GetField( iAttendanceMonster ) );
    monsterLevel = reader.GetField< int >( iMonsterLevel );
    attendanceWp = reader.GetField< int >( iAttendanceWp );
    attendanceEquip = DataFunc.ConvertHexU32( reader.GetField( iAttendanceEquip ) );
    attendanceItem = DataFunc.ConvertHexU32( reader.GetField( iAttendanceItem ) );
    itemCount = reader.GetField< int >( iItemCount );
    attendanceCapsule = DataFunc.ConvertHexU32( reader.GetField( iAttendanceCapsule ) );
    attendanceEnergy = reader.GetField< int >( iAttendanceEnergy );
  }

  /// <summary>
  /// Returns a boxed byte for position 0 and a boxed int for positions 1–13. Any other position
  /// returns null.
  /// </summary>
  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iGuildAttendanceNo:
      return guildAttendanceNo;
    case iAttendanceGold:
      return attendanceGold;
    case iAttendanceCash:
      return attendanceCash;
    case iAttendanceManastone:
      return attendanceManastone;
    case iAttendanceGene:
      return attendanceGene;
    case iGeneCount:
      return geneCount;
    case iAttendanceMonster:
      return attendanceMonster;
    case iMonsterLevel:
      return monsterLevel;
    case iAttendanceWp:
      return attendanceWp;
    case iAttendanceEquip:
      return attendanceEquip;
    case iAttendanceItem:
      return attendanceItem;
    case iItemCount:
      return itemCount;
    case iAttendanceCapsule:
      return attendanceCapsule;
    case iAttendanceEnergy:
      return attendanceEnergy;
    default:
      return null;
    }
  }

  /// <summary>
  /// Copies all fourteen fields into other, which must not be null. Every field is a value type, so
  /// the two rows stay independent afterwards.
  /// </summary>
  public void CopyTo( GuildAttendanceData other )
  {
    other.guildAttendanceNo = guildAttendanceNo;
    other.attendanceGold = attendanceGold;
    other.attendanceCash = attendanceCash;
    other.attendanceManastone = attendanceManastone;
    other.attendanceGene = attendanceGene;
    other.geneCount = geneCount;
    other.attendanceMonster = attendanceMonster;
    other.monsterLevel = monsterLevel;
    other.attendanceWp = attendanceWp;
    other.attendanceEquip = attendanceEquip;
    other.attendanceItem = attendanceItem;
    other.itemCount = itemCount;
    other.attendanceCapsule = attendanceCapsule;
    other.attendanceEnergy = attendanceEnergy;
  }
}
