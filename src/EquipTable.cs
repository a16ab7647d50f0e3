/*
 * Holds one row of equipment data taken from a CSV record, with each column tied to a fixed index
 * constant. ReadData fills the private fields from a CsvHelper reader by those indexes.
 * GetValueAtIndex hands the same fields back, boxed, under the same numbers, so the constants,
 * ReadData and the switch have to change together. Unity serializes the fields through
 * SerializeField, and the properties pass values through with no checks.
 */
using UnityEngine;

/// <summary>
/// One row of the equipment table: slot, kind, grade and quality of an equipment, its set group, its art, its base stats and its highest enchant.
/// </summary>
[System.Serializable]
public class EquipTable
{
	#region Const_Member

	/// <summary>
	/// Column numbers 0 to 23 of a record. ReadData reads by these constants, but GetValueAtIndex
	/// repeats them as literal case numbers, so inserting a column means shifting every later
	/// constant and every later case.
	/// </summary>
	public const byte iEquipId = 0;
	public const byte iEquipName = 1;
	public const byte iEquipCategory = 2;
	public const byte iEquipKind = 3;
	public const byte iEquipType = 4;
	public const byte iEquipGrade = 5;
	public const byte iQuality = 6;
	public const byte iSecretegrade = 7;
	public const byte iSetgroupid = 8;
	public const byte iMagicequip = 9;
	public const byte iBelong = 10;
	public const byte iCreature = 11;
	public const byte iSpecialoptionId = 12;
	public const byte iItemImage = 13;
	public const byte iBaseHp = 14;
	public const byte iBaseAp = 15;
	public const byte iBaseMastery = 16;
	public const byte iBaseCr = 17;
	public const byte iBaseDr = 18;
	public const byte iBaseDgr = 19;
	public const byte iBaseHr = 20;
	public const byte iBaseCar = 21;
	public const byte iBaseCadr = 22;
	/// <summary>
	/// The last column: a record carries 24 columns in all.
	/// </summary>
	public const byte iEnchantMax = 23;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Private so that only the properties below touch them; SerializeField still lets Unity store
	/// them with the object.
	/// </summary>
	[SerializeField]
	private int					_equipId;
	[SerializeField]
	private string					_equipName;
	[SerializeField]
	private byte					_equipCategory;
	[SerializeField]
	private byte					_equipKind;
	[SerializeField]
	private byte					_equipType;
	[SerializeField]
	private byte					_equipGrade;
	[SerializeField]
	private byte					_quality;
	[SerializeField]
	private byte					_secretegrade;
	/// <summary>
	/// Unlike _equipId, _creature and _specialoptionId, the set group is read as a plain number
	/// rather than through ConvertHexU32.
	/// </summary>
	[SerializeField]
	private int					_setgroupid;
	[SerializeField]
	private byte					_magicequip;
	[SerializeField]
	private byte					_belong;
	[SerializeField]
	private int					_creature;
	[SerializeField]
	private int					_specialoptionId;
	[SerializeField]
	private string					_itemImage;
	[SerializeField]
	private int					_baseHp;
	[SerializeField]
	private int					_baseAp;
	/// <summary>
	/// From mastery on the base stats are floats, while hp and ap above are whole numbers.
	/// </summary>
	[SerializeField]
	private float					_baseMastery;
	[SerializeField]
	private float					_baseCr;
	[SerializeField]
	private float					_baseDr;
	[SerializeField]
	private float					_baseDgr;
	[SerializeField]
	private float					_baseHr;
	[SerializeField]
	private float					_baseCar;
	[SerializeField]
	private float					_baseCadr;
	[SerializeField]
	private byte					_enchantMax;
	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// Plain pass-through properties: any value, including null strings, is stored as given.
	/// </summary>
	public int equipId { get { return _equipId; } set { _equipId = value; } }
	public string equipName { get { return _equipName; } set { _equipName = value; } }
	public byte equipCategory { get { return _equipCategory; } set { _equipCategory = value; } }
	public byte equipKind { get { return _equipKind; } set { _equipKind = value; } }
	public byte equipType { get { return _equipType; } set { _equipType = value; } }
	public byte equipGrade { get { return _equipGrade; } set { _equipGrade = value; } }
	public byte quality { get { return _quality; } set { _quality = value; } }
	public byte secretegrade { get { return _secretegrade; } set { _secretegrade = value; } }
	public int setgroupid { get { return _setgroupid; } set { _setgroupid = value; } }
	public byte magicequip { get { return _magicequip; } set { _magicequip = value; } }
	public byte belong { get { return _belong; } set { _belong = value; } }
	public int creature { get { return _creature; } set { _creature = value; } }
	public int specialoptionId { get { return _specialoptionId; } set { _specialoptionId = value; } }
	public string itemImage { get { return _itemImage; } set { _itemImage = value; } }
	public int baseHp { get { return _baseHp; } set { _baseHp = value; } }
	public int baseAp { get { return _baseAp; } set { _baseAp = value; } }
	public float baseMastery { get { return _baseMastery; } set { _baseMastery = value; } }
	public float baseCr { get { return _baseCr; } set { _baseCr = value; } }
	public float baseDr { get { return _baseDr; } set { _baseDr = value; } }
	public float baseDgr { get { return _baseDgr; } set { _baseDgr = value; } }
	public float baseHr { get { return _baseHr; } set { _baseHr = value; } }
	public float baseCar { get { return _baseCar; } set { _baseCar = value; } }
	public float baseCadr { get { return _baseCadr; } set { _baseCadr = value; } }
	public byte enchantMax { get { return _enchantMax; } set { _enchantMax = value; } }
	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; ids are written as hex text. An empty
	/// record or a null reader leaves every field as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returning here keeps the values of any row read before, so an instance reused for an
		// empty record still shows its previous row.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The id goes through DataFunc.ConvertHexU32, as do creature and specialoptionId further
		// down; every other number column uses CsvHelper's typed GetField.
		equipId = DataFunc.ConvertHexU32(reader.GetField(iEquipId));
		equipName = reader.GetField(iEquipName);
		// GetField<byte> fails on text that does not convert to 0–255. Because fields are assigned
		// one by one, a failing column leaves the fields before it already updated and those after
		// it unchanged.
		equipCategory = reader.GetField<byte>(iEquipCategory);
		equipKind = reader.GetField<byte>(iEquipKind);
		equipType = reader.GetField<byte>(iEquipType);
		equipGrade = reader.GetField<byte>(iEquipGrade);
		quality = reader.GetField<byte>(iQuality);
		secretegrade = reader.GetField<byte>(iSecretegrade);
		setgroupid = reader.GetField<int>(iSetgroupid);
		magicequip = reader.GetField<byte>(iMagicequip);
		belong = reader.GetField<byte>(iBelong);
		creature = DataFunc.ConvertHexU32(reader.GetField(iCreature));
		specialoptionId = DataFunc.ConvertHexU32(reader.GetField(iSpecialoptionId));
		itemImage = reader.GetField(iItemImage);
		baseHp = reader.GetField<int>(iBaseHp);
		baseAp = reader.GetField<int>(iBaseAp);
		baseMastery = reader.GetField<float>(iBaseMastery);
		baseCr = reader.GetField<float>(iBaseCr);
		baseDr = reader.GetField<float>(iBaseDr);
		baseDgr = reader.GetField<float>(iBaseDgr);
		baseHr = reader.GetField<float>(iBaseHr);
		baseCar = reader.GetField<float>(iBaseCar);
		baseCadr = reader.GetField<float>(iBaseCadr);
		enchantMax = reader.GetField<byte>(iEnchantMax);
	}

	/// <summary>
	/// Returns the boxed field of a column number and null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// The case numbers are literal copies of the i* constants, e.g. case 8 is iSetgroupid.
		switch(index)
		{
		case 0:
			// Number fields come back boxed, so callers must unbox to the exact field type, e.g.
			// (byte) for quality or (float) for baseCr.
			return equipId;
		case 1:
			return equipName;
		case 2:
			return equipCategory;
		case 3:
			return equipKind;
		case 4:
			return equipType;
		case 5:
			return equipGrade;
		case 6:
			return quality;
		case 7:
			return secretegrade;
		case 8:
			return setgroupid;
		case 9:
			return magicequip;
		case 10:
			return belong;
		case 11:
			return creature;
		case 12:
			return specialoptionId;
		case 13:
			return itemImage;
		case 14:
			return baseHp;
		case 15:
			return baseAp;
		case 16:
			return baseMastery;
		case 17:
			return baseCr;
		case 18:
			return baseDr;
		case 19:
			return baseDgr;
		case 20:
			return baseHr;
		case 21:
			return baseCar;
		case 22:
			return baseCadr;
		case 23:
			return enchantMax;
		default:
			// Any index outside 0–23, e.g. 24 or -1, yields null rather than an exception.
			return null;
		}
	}
}
