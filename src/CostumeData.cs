/*
 * Turns one CSV record into a costume row and hands its values back by column number. ReadData
 * copies each column, addressed by the i* constants, into a serialized field, and GetValueAtIndex
 * returns the same fields boxed under the same numbers. This lets a caller compare rows by field
 * without knowing the field types. The two methods share nothing but the fields, so the i*
 * constants and the case labels of GetValueAtIndex have to be kept in step by hand.
 */
using UnityEngine;

/// <summary>
/// One row of the costume table: the costume's number, the creature that wears it, its art and the stats it adds.
/// </summary>
[System.Serializable]
public class CostumeData
{
	#region Const_Member

	/// <summary>
	/// Column numbers 0 to 18 of a costume record. They double as the index numbers GetValueAtIndex
	/// answers to, so moving a column means changing both.
	/// </summary>
	public const byte iCostumeNumber = 0;
	public const byte iCreatureId = 1;
	public const byte iCostumeType = 2;
	public const byte iPremium = 3;
	public const byte iCostumeHp = 4;
	public const byte iCostumeMp = 5;
	public const byte iCostumeMpRegen = 6;
	public const byte iCostumeAttack = 7;
	public const byte iCostumeMovePoint = 8;
	public const byte iCostumeDr = 9;
	public const byte iCostumeCr = 10;
	public const byte iCostumeDgr = 11;
	public const byte iCostumeHr = 12;
	public const byte iCostumeCar = 13;
	public const byte iCostumeCadr = 14;
	public const byte iCostumeMastery = 15;
	public const byte iCostumeName = 16;
	public const byte iCostumeIcon = 17;
	public const byte iCostumePrefeb = 18;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Serialized by Unity so a loaded row can be stored in an asset; the properties below only
	/// read or write these fields, with no checks.
	/// </summary>
	[SerializeField]
	private int					_costumeNumber;
	[SerializeField]
	private int					_creatureId;
	[SerializeField]
	private byte					_costumeType;
	[SerializeField]
	private byte					_premium;
	[SerializeField]
	private int					_costumeHp;
	[SerializeField]
	private int					_costumeMp;
	[SerializeField]
	private float					_costumeMpRegen;
	[SerializeField]
	private int					_costumeAttack;
	[SerializeField]
	private byte					_costumeMovePoint;
	[SerializeField]
	private float					_costumeDr;
	[SerializeField]
	private float					_costumeCr;
	[SerializeField]
	private float					_costumeDgr;
	[SerializeField]
	private float					_costumeHr;
	[SerializeField]
	private float					_costumeCar;
	[SerializeField]
	private float					_costumeCadr;
	[SerializeField]
	private float					_costumeMastery;
	[SerializeField]
	private string					_costumeName;
	[SerializeField]
	private string					_costumeIcon;
	[SerializeField]
	private string					_costumePrefeb;
	#endregion // Variable_Member

	#region Property

	public int costumeNumber { get { return _costumeNumber; } set { _costumeNumber = value; } }
	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public byte costumeType { get { return _costumeType; } set { _costumeType = value; } }
	public byte premium { get { return _premium; } set { _premium = value; } }
	public int costumeHp { get { return _costumeHp; } set { _costumeHp = value; } }
	public int costumeMp { get { return _costumeMp; } set { _costumeMp = value; } }
	public float costumeMpRegen { get { return _costumeMpRegen; } set { _costumeMpRegen = value; } }
	public int costumeAttack { get { return _costumeAttack; } set { _costumeAttack = value; } }
	public byte costumeMovePoint { get { return _costumeMovePoint; } set { _costumeMovePoint = value; } }
	public float costumeDr { get { return _costumeDr; } set { _costumeDr = value; } }
	public float costumeCr { get { return _costumeCr; } set { _costumeCr = value; } }
	public float costumeDgr { get { return _costumeDgr; } set { _costumeDgr = value; } }
	public float costumeHr { get { return _costumeHr; } set { _costumeHr = value; } }
	public float costumeCar { get { return _costumeCar; } set { _costumeCar = value; } }
	public float costumeCadr { get { return _costumeCadr; } set { _costumeCadr = value; } }
	public float costumeMastery { get { return _costumeMastery; } set { _costumeMastery = value; } }
	public string costumeName { get { return _costumeName; } set { _costumeName = value; } }
	public string costumeIcon { get { return _costumeIcon; } set { _costumeIcon = value; } }
	public string costumePrefeb { get { return _costumePrefeb; } set { _costumePrefeb = value; } }
	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; ids are written as hex text. An empty
	/// record or a null reader leaves every field as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any field is touched, so a reused row
		// keeps its old values instead of being zeroed.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Every assignment goes through its property. If a conversion throws part-way, the fields
		// set before it keep their new values.
		costumeNumber = reader.GetField<int>(iCostumeNumber);
		// Unlike costumeNumber, the creature id column is hex text, so it is fetched as a string
		// and passed through DataFunc.ConvertHexU32 instead of GetField<int>.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));
		// Fields stored as byte are read with GetField<byte>, so their cells must hold values from
		// 0 to 255.
		costumeType = reader.GetField<byte>(iCostumeType);
		premium = reader.GetField<byte>(iPremium);
		costumeHp = reader.GetField<int>(iCostumeHp);
		costumeMp = reader.GetField<int>(iCostumeMp);
		costumeMpRegen = reader.GetField<float>(iCostumeMpRegen);
		costumeAttack = reader.GetField<int>(iCostumeAttack);
		costumeMovePoint = reader.GetField<byte>(iCostumeMovePoint);
		costumeDr = reader.GetField<float>(iCostumeDr);
		costumeCr = reader.GetField<float>(iCostumeCr);
		costumeDgr = reader.GetField<float>(iCostumeDgr);
		costumeHr = reader.GetField<float>(iCostumeHr);
		costumeCar = reader.GetField<float>(iCostumeCar);
		costumeCadr = reader.GetField<float>(iCostumeCadr);
		costumeMastery = reader.GetField<float>(iCostumeMastery);
		// Name, icon and prefab columns are stored as the raw strings of the record.
		costumeName = reader.GetField(iCostumeName);
		costumeIcon = reader.GetField(iCostumeIcon);
		costumePrefeb = reader.GetField(iCostumePrefeb);
	}

	/// <summary>
	/// Returns the boxed field of a column number and null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// The case labels are literals that must match the i* constants: case 1 returns
		// creatureId, the same column as iCreatureId.
		switch(index)
		{
		case 0:
			// Value-type fields come back boxed, and == on two boxed objects compares references,
			// so callers have to compare by value.
			return costumeNumber;
		case 1:
			return creatureId;
		case 2:
			return costumeType;
		case 3:
			return premium;
		case 4:
			return costumeHp;
		case 5:
			return costumeMp;
		case 6:
			return costumeMpRegen;
		case 7:
			return costumeAttack;
		case 8:
			return costumeMovePoint;
		case 9:
			return costumeDr;
		case 10:
			return costumeCr;
		case 11:
			return costumeDgr;
		case 12:
			return costumeHr;
		case 13:
			return costumeCar;
		case 14:
			return costumeCadr;
		case 15:
			return costumeMastery;
		case 16:
			return costumeName;
		case 17:
			return costumeIcon;
		case 18:
			return costumePrefeb;
		default:
			// Any index outside 0 to 18 gives null.
			return null;
		}
	}
}
