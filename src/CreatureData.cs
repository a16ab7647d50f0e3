/*
 * Carries one creature row loaded from a CSV record. ReadData fills the serialized fields by the
 * column numbers in the i* constants, and GetValueAtIndex returns any field boxed under that same
 * number for generic lookups. Ids, both the creature's own and its five skills, arrive as hex text
 * and are converted with DataFunc.ConvertHexU32. Counts and rates are read directly as byte, int
 * or float. This type only stores the base and *f stat columns and applies no formula to them.
 */
using UnityEngine;

/// <summary>
/// One row of the creature table: a hero's or monster's base stats with their growth per level (the *f fields), its skills and its art.
/// </summary>
[System.Serializable]
public class CreatureData
{
	#region Const_Member

	/// <summary>
	/// Column numbers 0 to 41 of a creature record. GetValueAtIndex uses the same numbers as case
	/// labels, so inserting a column shifts every constant after it and every matching case.
	/// </summary>
	public const byte iCreatureId = 0;
	public const byte iUtilization = 1;
	public const byte iCombatType = 2;
	public const byte iLevelType = 3;
	public const byte iCoopertaion = 4;
	public const byte iCooperationGrade = 5;
	public const byte iMastery = 6;
	public const byte iMovePoint = 7;
	public const byte iMoveType0 = 8;
	public const byte iMoveType1 = 9;
	public const byte iMoveType2 = 10;
	/// <summary>
	/// Five skill slots in columns 11 to 15, each holding a hex id that ReadData converts to a
	/// number.
	/// </summary>
	public const byte iSkill0 = 11;
	public const byte iSkill1 = 12;
	public const byte iSkill2 = 13;
	public const byte iSkill3 = 14;
	public const byte iSkill4 = 15;
	/// <summary>
	/// From here to column 35 the columns come in pairs, a base value followed by its *f partner:
	/// iBaseHp 16 with iHpf 17, through iBaseCadr 34 with iCadrf 35.
	/// </summary>
	public const byte iBaseHp = 16;
	public const byte iHpf = 17;
	public const byte iBaseMp = 18;
	public const byte iMpf = 19;
	public const byte iBaseMpRegen = 20;
	public const byte iMprf = 21;
	public const byte iBaseAttackPoint = 22;
	public const byte iApf = 23;
	public const byte iBaseDr = 24;
	public const byte iDrf = 25;
	public const byte iBaseDgr = 26;
	public const byte iDgrf = 27;
	public const byte iBaseHr = 28;
	public const byte iHrf = 29;
	public const byte iBaseCr = 30;
	public const byte iCrf = 31;
	public const byte iBaseCar = 32;
	public const byte iCarf = 33;
	public const byte iBaseCadr = 34;
	public const byte iCadrf = 35;
	/// <summary>
	/// The text columns 36 to 40 come before creatureType, which is the last column at 41.
	/// </summary>
	public const byte iGraphicPrefeb = 36;
	public const byte iCreatureIcon = 37;
	public const byte iName = 38;
	public const byte iTitle = 39;
	public const byte iDescription = 40;
	public const byte iCreatureType = 41;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Serialized by Unity so a loaded table can be kept in an asset; each property below only
	/// reads or writes its field.
	/// </summary>
	[SerializeField]
	private int					_creatureId;
	[SerializeField]
	private byte					_utilization;
	[SerializeField]
	private byte					_combatType;
	[SerializeField]
	private byte					_levelType;
	[SerializeField]
	private byte					_coopertaion;
	[SerializeField]
	private byte					_cooperationGrade;
	[SerializeField]
	private float					_mastery;
	[SerializeField]
	private byte					_movePoint;
	[SerializeField]
	private byte					_moveType0;
	[SerializeField]
	private byte					_moveType1;
	[SerializeField]
	private byte					_moveType2;
	[SerializeField]
	private int					_skill0;
	[SerializeField]
	private int					_skill1;
	[SerializeField]
	private int					_skill2;
	[SerializeField]
	private int					_skill3;
	[SerializeField]
	private int					_skill4;
	[SerializeField]
	private int					_baseHp;
	[SerializeField]
	private float					_hpf;
	[SerializeField]
	private int					_baseMp;
	[SerializeField]
	private float					_mpf;
	[SerializeField]
	private float					_baseMpRegen;
	[SerializeField]
	private float					_mprf;
	[SerializeField]
	private int					_baseAttackPoint;
	[SerializeField]
	private float					_apf;
	[SerializeField]
	private float					_baseDr;
	[SerializeField]
	private float					_drf;
	[SerializeField]
	private float					_baseDgr;
	[SerializeField]
	private float					_dgrf;
	[SerializeField]
	private float					_baseHr;
	[SerializeField]
	private float					_hrf;
	[SerializeField]
	private float					_baseCr;
	[SerializeField]
	private float					_crf;
	[SerializeField]
	private float					_baseCar;
	[SerializeField]
	private float					_carf;
	[SerializeField]
	private float					_baseCadr;
	[SerializeField]
	private float					_cadrf;
	[SerializeField]
	private string					_graphicPrefeb;
	[SerializeField]
	private string					_creatureIcon;
	[SerializeField]
	private string					_name;
	[SerializeField]
	private string					_title;
	[SerializeField]
	private string					_description;
	[SerializeField]
	private byte					_creatureType;
	#endregion // Variable_Member

	#region Property

	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public byte utilization { get { return _utilization; } set { _utilization = value; } }
	public byte combatType { get { return _combatType; } set { _combatType = value; } }
	public byte levelType { get { return _levelType; } set { _levelType = value; } }
	public byte coopertaion { get { return _coopertaion; } set { _coopertaion = value; } }
	public byte cooperationGrade { get { return _cooperationGrade; } set { _cooperationGrade = value; } }
	public float mastery { get { return _mastery; } set { _mastery = value; } }
	public byte movePoint { get { return _movePoint; } set { _movePoint = value; } }
	public byte moveType0 { get { return _moveType0; } set { _moveType0 = value; } }
	public byte moveType1 { get { return _moveType1; } set { _moveType1 = value; } }
	public byte moveType2 { get { return _moveType2; } set { _moveType2 = value; } }
	public int skill0 { get { return _skill0; } set { _skill0 = value; } }
	public int skill1 { get { return _skill1; } set { _skill1 = value; } }
	public int skill2 { get { return _skill2; } set { _skill2 = value; } }
	public int skill3 { get { return _skill3; } set { _skill3 = value; } }
	public int skill4 { get { return _skill4; } set { _skill4 = value; } }
	/// <summary>
	/// baseHp, baseMp and baseAttackPoint are int, while their *f partners and the other base stats
	/// are float, so arithmetic that mixes them produces a float.
	/// </summary>
	public int baseHp { get { return _baseHp; } set { _baseHp = value; } }
	public float hpf { get { return _hpf; } set { _hpf = value; } }
	public int baseMp { get { return _baseMp; } set { _baseMp = value; } }
	public float mpf { get { return _mpf; } set { _mpf = value; } }
	public float baseMpRegen { get { return _baseMpRegen; } set { _baseMpRegen = value; } }
	public float mprf { get { return _mprf; } set { _mprf = value; } }
	public int baseAttackPoint { get { return _baseAttackPoint; } set { _baseAttackPoint = value; } }
	public float apf { get { return _apf; } set { _apf = value; } }
	public float baseDr { get { return _baseDr; } set { _baseDr = value; } }
	public float drf { get { return _drf; } set { _drf = value; } }
	public float baseDgr { get { return _baseDgr; } set { _baseDgr = value; } }
	public float dgrf { get { return _dgrf; } set { _dgrf = value; } }
	public float baseHr { get { return _baseHr; } set { _baseHr = value; } }
	public float hrf { get { return _hrf; } set { _hrf = value; } }
	public float baseCr { get { return _baseCr; } set { _baseCr = value; } }
	public float crf { get { return _crf; } set { _crf = value; } }
	public float baseCar { get { return _baseCar; } set { _baseCar = value; } }
	public float carf { get { return _carf; } set { _carf = value; } }
	public float baseCadr { get { return _baseCadr; } set { _baseCadr = value; } }
	public float cadrf { get { return _cadrf; } set { _cadrf = value; } }
	public string graphicPrefeb { get { return _graphicPrefeb; } set { _graphicPrefeb = value; } }
	public string creatureIcon { get { return _creatureIcon; } set { _creatureIcon = value; } }
	public string name { get { return _name; } set { _name = value; } }
	public string title { get { return _title; } set { _title = value; } }
	public string description { get { return _description; } set { _description = value; } }
	public byte creatureType { get { return _creatureType; } set { _creatureType = value; } }
	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; ids are written as hex text. An empty
	/// record or a null reader leaves every field as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// With a null reader or an empty record the method returns before any assignment, so the
		// row keeps whatever it held.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The creature id is hex text, so it is read as a string and converted. The same holds for
		// skill0 to skill4 below, while decimal columns such as baseHp use GetField<int>.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));
		// Byte columns such as utilization and the move types must fit 0 to 255 for GetField<byte>
		// to convert them.
		utilization = reader.GetField<byte>(iUtilization);
		combatType = reader.GetField<byte>(iCombatType);
		levelType = reader.GetField<byte>(iLevelType);
		coopertaion = reader.GetField<byte>(iCoopertaion);
		cooperationGrade = reader.GetField<byte>(iCooperationGrade);
		mastery = reader.GetField<float>(iMastery);
		movePoint = reader.GetField<byte>(iMovePoint);
		moveType0 = reader.GetField<byte>(iMoveType0);
		moveType1 = reader.GetField<byte>(iMoveType1);
		moveType2 = reader.GetField<byte>(iMoveType2);
		skill0 = DataFunc.ConvertHexU32(reader.GetField(iSkill0));
		skill1 = DataFunc.ConvertHexU32(reader.GetField(iSkill1));
		skill2 = DataFunc.ConvertHexU32(reader.GetField(iSkill2));
		skill3 = DataFunc.ConvertHexU32(reader.GetField(iSkill3));
		skill4 = DataFunc.ConvertHexU32(reader.GetField(iSkill4));
		// Each stat reads its base column and then its *f column, in the same order as the
		// constants.
		baseHp = reader.GetField<int>(iBaseHp);
		hpf = reader.GetField<float>(iHpf);
		baseMp = reader.GetField<int>(iBaseMp);
		mpf = reader.GetField<float>(iMpf);
		baseMpRegen = reader.GetField<float>(iBaseMpRegen);
		mprf = reader.GetField<float>(iMprf);
		baseAttackPoint = reader.GetField<int>(iBaseAttackPoint);
		apf = reader.GetField<float>(iApf);
		baseDr = reader.GetField<float>(iBaseDr);
		drf = reader.GetField<float>(iDrf);
		baseDgr = reader.GetField<float>(iBaseDgr);
		dgrf = reader.GetField<float>(iDgrf);
		baseHr = reader.GetField<float>(iBaseHr);
		hrf = reader.GetField<float>(iHrf);
		baseCr = reader.GetField<float>(iBaseCr);
		crf = reader.GetField<float>(iCrf);
		baseCar = reader.GetField<float>(iBaseCar);
		carf = reader.GetField<float>(iCarf);
		baseCadr = reader.GetField<float>(iBaseCadr);
		cadrf = reader.GetField<float>(iCadrf);
		// Art and text columns are stored exactly as read, with no conversion.
		graphicPrefeb = reader.GetField(iGraphicPrefeb);
		creatureIcon = reader.GetField(iCreatureIcon);
		name = reader.GetField(iName);
		title = reader.GetField(iTitle);
		description = reader.GetField(iDescription);
		// Column 41 is read as byte even though it follows the string columns; the field's type
		// decides the conversion, not its position in the record.
		creatureType = reader.GetField<byte>(iCreatureType);
	}

	/// <summary>
	/// Returns the boxed field of a column number and null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// The case labels are literal numbers that mirror the i* constants; for example, index 16
		// returns baseHp and index 17 returns its partner hpf.
		switch(index)
		{
		case 0:
			// Value-type fields come back boxed, so results must be compared by value, through
			// Equals or ToString, and not with == on object.
			return creatureId;
		case 1:
			return utilization;
		case 2:
			return combatType;
		case 3:
			return levelType;
		case 4:
			return coopertaion;
		case 5:
			return cooperationGrade;
		case 6:
			return mastery;
		case 7:
			return movePoint;
		case 8:
			return moveType0;
		case 9:
			return moveType1;
		case 10:
			return moveType2;
		case 11:
			// Indexes 11 to 15 return the converted skill ids as numbers, not the hex text of the
			// record.
			return skill0;
		case 12:
			return skill1;
		case 13:
			return skill2;
		case 14:
			return skill3;
		case 15:
			return skill4;
		case 16:
			return baseHp;
		case 17:
			return hpf;
		case 18:
			return baseMp;
		case 19:
			return mpf;
		case 20:
			return baseMpRegen;
		case 21:
			return mprf;
		case 22:
			return baseAttackPoint;
		case 23:
			return apf;
		case 24:
			return baseDr;
		case 25:
			return drf;
		case 26:
			return baseDgr;
		case 27:
			return dgrf;
		case 28:
			return baseHr;
		case 29:
			return hrf;
		case 30:
			return baseCr;
		case 31:
			return crf;
		case 32:
			return baseCar;
		case 33:
			return carf;
		case 34:
			return baseCadr;
		case 35:
			return cadrf;
		case 36:
			return graphicPrefeb;
		case 37:
			return creatureIcon;
		case 38:
			return name;
		case 39:
			return title;
		case 40:
			return description;
		case 41:
			return creatureType;
		default:
			// Any index outside 0 to 41 yields null.
			return null;
		}
	}
}
