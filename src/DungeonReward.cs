/*
 * Holds one row of a dungeon reward table: the dgId key, three main reward amounts, and groups of
 * chance, id, table and min/max values for each reward kind. Each value sits in a serialized
 * private field behind a plain get/set property. ReadData fills a record from one CSV row by
 * column position, GetValueAtIndex reads a field back by that same position, and CopyTo copies
 * every field into another instance. The i* constants, the ReadData column order and the
 * GetValueAtIndex cases all use one numbering, 0..36, so adding or moving a column means changing
 * all three together.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity serializes the private [SerializeField] fields, not the properties, so a new column needs
/// a new field here for its value to be stored in the manager's asset.
/// </summary>
[Serializable]
public class DungeonReward
{
      /// <summary>
      /// Each constant is the CSV column ReadData reads for that field and the case GetValueAtIndex
      /// uses for it. For example,
      /// DungeonRewardManager.GetDataWithValue(DungeonReward.iRewardGoldMax, 500) compares position
      /// 10, which is rewardGoldMax.
      /// </summary>
      public const byte iDgId 	 = 0;
  public const byte iMainRewardCreaturerexp 	 = 1;
  public const byte iMainRewardGold 	 = 2;
  public const byte iMainRewardPlayerexp 	 = 3;
  public const byte iRewardFirst 	 = 4;
  public const byte iRewardCreatureChance 	 = 5;
  public const byte iRewardCreatureLevelMin 	 = 6;
  public const byte iRewardCreatureMax 	 = 7;
  public const byte iRewardGoldChance 	 = 8;
  public const byte iRewardGoldMin 	 = 9;
  public const byte iRewardGoldMax 	 = 10;
  public const byte iRewardManastoneChance 	 = 11;
  public const byte iRewardManastoneMin 	 = 12;
  public const byte iRewardManastoneMax 	 = 13;
  public const byte iRewardEquipChance 	 = 14;
  public const byte iRewardEquipTable 	 = 15;
  public const byte iRewardExpcreatureChance 	 = 16;
  public const byte iRewardExpcreatureId 	 = 17;
  public const byte iRewardExpcreatureTable 	 = 18;
  public const byte iRewardExpcreatureLevelMin 	 = 19;
  public const byte iRewardExpcreatureMax 	 = 20;
  public const byte iRewardRebirthgolemChance 	 = 21;
  public const byte iRewardRebirthgolemId 	 = 22;
  public const byte iRewardRebirthgolemTable 	 = 23;
  public const byte iRewardGeneChance 	 = 24;
  public const byte iRewardGeneId 	 = 25;
  public const byte iRewardGeneMin 	 = 26;
  public const byte iRewardGeneMax 	 = 27;
  public const byte iRewardItemChance 	 = 28;
  public const byte iRewardItemId 	 = 29;
  public const byte iRewardItemTable 	 = 30;
  public const byte iRewardItemMin 	 = 31;
  public const byte iRewardItemMax 	 = 32;
  public const byte iRewardEnergyChance 	 = 33;
  public const byte iRewardEnergy 	 = 34;
  public const byte iRewardBox 	 = 35;
  /// <summary>
  /// This is the last position; GetValueAtIndex returns null for anything past it.
  /// </summary>
  public const byte iRewardBoxTable 	 = 36;

  /// <summary>
  /// This is the value DungeonRewardManager.GetData matches against its id argument.
  /// </summary>
  [SerializeField] private int _dgId;
  [SerializeField] private int _mainRewardCreaturerexp;
  [SerializeField] private int _mainRewardGold;
  [SerializeField] private int _mainRewardPlayerexp;
  /// <summary>
  /// Unlike the int fields around it, this is a byte, so its CSV cell has to convert to a whole
  /// number in 0..255.
  /// </summary>
  [SerializeField] private byte _rewardFirst;
  [SerializeField] private int _rewardCreatureChance;
  [SerializeField] private int _rewardCreatureLevelMin;
  [SerializeField] private int _rewardCreatureMax;
  [SerializeField] private int _rewardGoldChance;
  [SerializeField] private int _rewardGoldMin;
  [SerializeField] private int _rewardGoldMax;
  [SerializeField] private int _rewardManastoneChance;
  /// <summary>
  /// The manastone, gene and item min/max fields are bytes, while the gold and creature ranges are
  /// ints. Nothing in this class checks that a Min is not greater than its Max.
  /// </summary>
  [SerializeField] private byte _rewardManastoneMin;
  [SerializeField] private byte _rewardManastoneMax;
  [SerializeField] private int _rewardEquipChance;
  [SerializeField] private int _rewardEquipTable;
  [SerializeField] private int _rewardExpcreatureChance;
  /// <summary>
  /// This field, along with the rebirthgolem, gene and item ids and _dgId, is filled through
  /// DataFunc.ConvertHexU32 rather than through CsvHelper's int conversion.
  /// </summary>
  [SerializeField] private int _rewardExpcreatureId;
  [SerializeField] private int _rewardExpcreatureTable;
  [SerializeField] private int _rewardExpcreatureLevelMin;
  [SerializeField] private int _rewardExpcreatureMax;
  [SerializeField] private int _rewardRebirthgolemChance;
  [SerializeField] private int _rewardRebirthgolemId;
  [SerializeField] private int _rewardRebirthgolemTable;
  [SerializeField] private int _rewardGeneChance;
  [SerializeField] private int _rewardGeneId;
  [SerializeField] private byte _rewardGeneMin;
  [SerializeField] private byte _rewardGeneMax;
  [SerializeField] private int _rewardItemChance;
  [SerializeField] private int _rewardItemId;
  [SerializeField] private int _rewardItemTable;
  [SerializeField] private byte _rewardItemMin;
  [SerializeField] private byte _rewardItemMax;
  [SerializeField] private int _rewardEnergyChance;
  [SerializeField] private int _rewardEnergy;
  [SerializeField] private int _rewardBox;
  [SerializeField] private int _rewardBoxTable;

  	/// <summary>
  	/// Every property is a plain pass-through with no validation, so any value, including a
  	/// negative chance, is stored exactly as given.
  	/// </summary>
  	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int mainRewardCreaturerexp
	{
		get { return _mainRewardCreaturerexp; }
		set { _mainRewardCreaturerexp = value; }
	}

	public int mainRewardGold
	{
		get { return _mainRewardGold; }
		set { _mainRewardGold = value; }
	}

	public int mainRewardPlayerexp
	{
		get { return _mainRewardPlayerexp; }
		set { _mainRewardPlayerexp = value; }
	}

	public byte rewardFirst
	{
		get { return _rewardFirst; }
		set { _rewardFirst = value; }
	}

	public int rewardCreatureChance
	{
		get { return _rewardCreatureChance; }
		set { _rewardCreatureChance = value; }
	}

	public int rewardCreatureLevelMin
	{
		get { return _rewardCreatureLevelMin; }
		set { _rewardCreatureLevelMin = value; }
	}

	public int rewardCreatureMax
	{
		get { return _rewardCreatureMax; }
		set { _rewardCreatureMax = value; }
	}

	public int rewardGoldChance
	{
		get { return _rewardGoldChance; }
		set { _rewardGoldChance = value; }
	}

	public int rewardGoldMin
	{
		get { return _rewardGoldMin; }
		set { _rewardGoldMin = value; }
	}

	public int rewardGoldMax
	{
		get { return _rewardGoldMax; }
		set { _rewardGoldMax = value; }
	}

	public int rewardManastoneChance
	{
		get { return _rewardManastoneChance; }
		set { _rewardManastoneChance = value; }
	}

	public byte rewardManastoneMin
	{
		get { return _rewardManastoneMin; }
		set { _rewardManastoneMin = value; }
	}

	public byte rewardManastoneMax
	{
		get { return _rewardManastoneMax; }
		set { _rewardManastoneMax = value; }
	}

	public int rewardEquipChance
	{
		get { return _rewardEquipChance; }
		set { _rewardEquipChance = value; }
	}

	public int rewardEquipTable
	{
		get { return _rewardEquipTable; }
		set { _rewardEquipTable = value; }
	}

	public int rewardExpcreatureChance
	{
		get { return _rewardExpcreatureChance; }
		set { _rewardExpcreatureChance = value; }
	}

	public int rewardExpcreatureId
	{
		get { return _rewardExpcreatureId; }
		set { _rewardExpcreatureId = value; }
	}

	public int rewardExpcreatureTable
	{
		get { return _rewardExpcreatureTable; }
		set { _rewardExpcreatureTable = value; }
	}

	public int rewardExpcreatureLevelMin
	{
		get { return _rewardExpcreatureLevelMin; }
		set { _rewardExpcreatureLevelMin = value; }
	}

	public int rewardExpcreatureMax
	{
		get { return _rewardExpcreatureMax; }
		set { _rewardExpcreatureMax = value; }
	}

	public int rewardRebirthgolemChance
	{
		get { return _rewardRebirthgolemChance; }
		set { _rewardRebirthgolemChance = value; }
	}

	public int rewardRebirthgolemId
	{
		get { return _rewardRebirthgolemId; }
		set { _rewardRebirthgolemId = value; }
	}

	public int rewardRebirthgolemTable
	{
		get { return _rewardRebirthgolemTable; }
		set { _rewardRebirthgolemTable = value; }
	}

	public int rewardGeneChance
	{
		get { return _rewardGeneChance; }
		set { _rewardGeneChance = value; }
	}

	public int rewardGeneId
	{
		get { return _rewardGeneId; }
		set { _rewardGeneId = value; }
	}

	public byte rewardGeneMin
	{
		get { return _rewardGeneMin; }
		set { _rewardGeneMin = value; }
	}

	public byte rewardGeneMax
	{
		get { return _rewardGeneMax; }
		set { _rewardGeneMax = value; }
	}

	public int rewardItemChance
	{
		get { return _rewardItemChance; }
		set { _rewardItemChance = value; }
	}

	public int rewardItemId
	{
		get { return _rewardItemId; }
		set { _rewardItemId = value; }
	}

	public int rewardItemTable
	{
		get { return _rewardItemTable; }
		set { _rewardItemTable = value; }
	}

	public byte rewardItemMin
	{
		get { return _rewardItemMin; }
		set { _rewardItemMin = value; }
	}

	public byte rewardItemMax
	{
		get { return _rewardItemMax; }
		set { _rewardItemMax = value; }
	}

	public int rewardEnergyChance
	{
		get { return _rewardEnergyChance; }
		set { _rewardEnergyChance = value; }
	}

	public int rewardEnergy
	{
		get { return _rewardEnergy; }
		set { _rewardEnergy = value; }
	}

	public int rewardBox
	{
		get { return _rewardBox; }
		set { _rewardBox = value; }
	}

	public int rewardBoxTable
	{
		get { return _rewardBoxTable; }
		set { _rewardBoxTable = value; }
	}




/// <summary>
/// Fills this record from the reader's current row, reading columns 0..36 in order. If the reader
/// is null or the record is empty, it returns at once and leaves every field as it was, so a fresh
/// instance keeps its zero defaults.
/// </summary>
public void ReadData(CsvHelper.CsvReader reader)
 {
    if (reader == null || reader.IsRecordEmpty())
       return;

         // Columns 0, 17, 22, 25 and 29 are read as raw text and converted by
         // DataFunc.ConvertHexU32. Every other column is converted by GetField<T> to its
         // property's type.
         dgId = DataFunc.ConvertHexU32(reader.GetField(0));
  mainRewardCreaturerexp  = reader.GetField<int>(1);
  mainRewardGold  = reader.GetField<int>(2);
  mainRewardPlayerexp  = reader.GetField<int>(3);
  // GetField<byte> cannot convert a cell outside 0..255. The same limit applies to columns 12, 13,
  // 26, 27, 31 and 32.
  rewardFirst  = reader.GetField<byte>(4);
  rewardCreatureChance  = reader.GetField<int>(5);
  rewardCreatureLevelMin  = reader.GetField<int>(6);
  rewardCreatureMax  = reader.GetField<int>(7);
  rewardGoldChance  = reader.GetField<int>(8);
  rewardGoldMin  = reader.GetField<int>(9);
  rewardGoldMax  = reader.GetField<int>(10);
  rewardManastoneChance  = reader.GetField<int>(11);
  rewardManastoneMin  = reader.GetField<byte>(12);
  rewardManastoneMax  = reader.GetField<byte>(13);
  rewardEquipChance  = reader.GetField<int>(14);
  rewardEquipTable  = reader.GetField<int>(15);
  rewardExpcreatureChance  = reader.GetField<int>(16);
        rewardExpcreatureId = DataFunc.ConvertHexU32(reader.GetField(17));
  rewardExpcreatureTable  = reader.GetField<int>(18);
  rewardExpcreatureLevelMin  = reader.GetField<int>(19);
  rewardExpcreatureMax  = reader.GetField<int>(20);
  rewardRebirthgolemChance  = reader.GetField<int>(21);
        rewardRebirthgolemId = DataFunc.ConvertHexU32(reader.GetField(22));
  rewardRebirthgolemTable  = reader.GetField<int>(23);
  rewardGeneChance  = reader.GetField<int>(24);
        rewardGeneId = DataFunc.ConvertHexU32(reader.GetField(25));
  rewardGeneMin  = reader.GetField<byte>(26);
  rewardGeneMax  = reader.GetField<byte>(27);
  rewardItemChance  = reader.GetField<int>(28);
        rewardItemId = DataFunc.ConvertHexU32(reader.GetField(29));
  rewardItemTable  = reader.GetField<int>(30);
  rewardItemMin  = reader.GetField<byte>(31);
  rewardItemMax  = reader.GetField<byte>(32);
  rewardEnergyChance  = reader.GetField<int>(33);
  rewardEnergy  = reader.GetField<int>(34);
  rewardBox  = reader.GetField<int>(35);
  rewardBoxTable  = reader.GetField<int>(36);  
 }

  /// <summary>
  /// Returns the field at a column position, boxed as its declared type: rewardFirst comes back as
  /// a byte and dgId as an int. Because a boxed byte 4 does not Equals a boxed int 4, the manager
  /// lookups compare ToString() output instead, where both give "4".
  /// </summary>
  public object GetValueAtIndex(int index)
  {
      switch (index)
      {
       case 0:
         return dgId;
       case 1:
         return mainRewardCreaturerexp;
       case 2:
         return mainRewardGold;
       case 3:
         return mainRewardPlayerexp;
       case 4:
         return rewardFirst;
       case 5:
         return rewardCreatureChance;
       case 6:
         return rewardCreatureLevelMin;
       case 7:
         return rewardCreatureMax;
       case 8:
         return rewardGoldChance;
       case 9:
         return rewardGoldMin;
       case 10:
         return rewardGoldMax;
       case 11:
         return rewardManastoneChance;
       case 12:
         return rewardManastoneMin;
       case 13:
         return rewardManastoneMax;
       case 14:
         return rewardEquipChance;
       case 15:
         return rewardEquipTable;
       case 16:
         return rewardExpcreatureChance;
       case 17:
         return rewardExpcreatureId;
       case 18:
         return rewardExpcreatureTable;
       case 19:
         return rewardExpcreatureLevelMin;
       case 20:
         return rewardExpcreatureMax;
       case 21:
         return rewardRebirthgolemChance;
       case 22:
         return rewardRebirthgolemId;
       case 23:
         return rewardRebirthgolemTable;
       case 24:
         return rewardGeneChance;
       case 25:
         return rewardGeneId;
       case 26:
         return rewardGeneMin;
       case 27:
         return rewardGeneMax;
       case 28:
         return rewardItemChance;
       case 29:
         return rewardItemId;
       case 30:
         return rewardItemTable;
       case 31:
         return rewardItemMin;
       case 32:
         return rewardItemMax;
       case 33:
         return rewardEnergyChance;
       case 34:
         return rewardEnergy;
       case 35:
         return rewardBox;
       case 36:
         return rewardBoxTable;
        // Every index without a case lands here, including negative ones and anything above 36.
        default:
            return null;
      }
  }

  /// <summary>
  /// Copies all 37 fields into other through its setters, so other must not be null. Every field is
  /// an int or a byte, so afterwards neither instance shares state with the other and later edits
  /// to one leave the other unchanged.
  /// </summary>
  public void CopyTo(DungeonReward other)
  {
       other.dgId  = dgId;
  other.mainRewardCreaturerexp  = mainRewardCreaturerexp;
  other.mainRewardGold  = mainRewardGold;
  other.mainRewardPlayerexp  = mainRewardPlayerexp;
  other.rewardFirst  = rewardFirst;
  other.rewardCreatureChance  = rewardCreatureChance;
  other.rewardCreatureLevelMin  = rewardCreatureLevelMin;
  other.rewardCreatureMax  = rewardCreatureMax;
  other.rewardGoldChance  = rewardGoldChance;
  other.rewardGoldMin  = rewardGoldMin;
  other.rewardGoldMax  = rewardGoldMax;
  other.rewardManastoneChance  = rewardManastoneChance;
  other.rewardManastoneMin  = rewardManastoneMin;
  other.rewardManastoneMax  = rewardManastoneMax;
  other.rewardEquipChance  = rewardEquipChance;
  other.rewardEquipTable  = rewardEquipTable;
  other.rewardExpcreatureChance  = rewardExpcreatureChance;
  other.rewardExpcreatureId  = rewardExpcreatureId;
  other.rewardExpcreatureTable  = rewardExpcreatureTable;
  other.rewardExpcreatureLevelMin  = rewardExpcreatureLevelMin;
  other.rewardExpcreatureMax  = rewardExpcreatureMax;
  other.rewardRebirthgolemChance  = rewardRebirthgolemChance;
  other.rewardRebirthgolemId  = rewardRebirthgolemId;
  other.rewardRebirthgolemTable  = rewardRebirthgolemTable;
  other.rewardGeneChance  = rewardGeneChance;
  other.rewardGeneId  = rewardGeneId;
  other.rewardGeneMin  = rewardGeneMin;
  other.rewardGeneMax  = rewardGeneMax;
  other.rewardItemChance  = rewardItemChance;
  other.rewardItemId  = rewardItemId;
  other.rewardItemTable  = rewardItemTable;
  other.rewardItemMin  = rewardItemMin;
  other.rewardItemMax  = rewardItemMax;
  other.rewardEnergyChance  = rewardEnergyChance;
  other.rewardEnergy  = rewardEnergy;
  other.rewardBox  = rewardBox;
  other.rewardBoxTable  = rewardBoxTable;
  }
}
