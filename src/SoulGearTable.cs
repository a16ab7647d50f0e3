/*
 * Holds one soul gear row of 25 columns: ids, slot and choice types, display name, skill and set
 * group links, the enchant cap, prefab and icon names, and a block of int and float stats.
 * ReadData maps each CSV column by its fixed position into a typed field. GetValueAtIndex returns
 * any field boxed by that same position, which is what generic column searches rely on. CopyTo
 * copies every field onto another row.
 */
using UnityEngine;

[System.Serializable]
public class SoulGearTable
{
	/// <summary>
	/// Positions 0 to 24 in the CSV record. ReadData and GetValueAtIndex both use these, so a
	/// column's constant, field, read line and switch case must change together.
	/// </summary>
	public	const	byte	iSoulgearId				= 0	;
	public	const	byte	iCreatureId				= 1	;
	public	const	byte	iNumber					= 2	;
	public	const	byte	iPartsType				= 3	;
	public	const	byte	iChoiceType				= 4	;
	public	const	byte	iName					= 5	;
	public	const	byte	iSkillGroupId			= 6	;
	public	const	byte	iSetgroupid				= 7	;
	public	const	byte	iMaxEncahnt				= 8	;
	public	const	byte	iPrefeb					= 9	;
	public	const	byte	iIconFolder				= 10	;
	public	const	byte	iIcon					= 11	;
	public	const	byte	iHp						= 12	;
	public	const	byte	iMp						= 13	;
	public	const	byte	iMpRegen				= 14	;
	public	const	byte	iAttack					= 15	;
	public	const	byte	iMovePoint				= 16	;
	public	const	byte	iDr						= 17	;
	public	const	byte	iCr						= 18	;
	public	const	byte	iDgr					= 19	;
	public	const	byte	iHr						= 20	;
	public	const	byte	iCar					= 21	;
	public	const	byte	iCadr					= 22	;
	public	const	byte	iMastery				= 23	;
	public	const	byte	iCp						= 24	;

	[UnityEngine.SerializeField] private int _soulgearId;
	[UnityEngine.SerializeField] private int _creatureId;
	[UnityEngine.SerializeField] private int _number;
	/// <summary>
	/// partsType, choiceType, movePoint and cp are bytes, so their CSV values must lie in 0 to 255
	/// for the typed read.
	/// </summary>
	[UnityEngine.SerializeField] private byte _partsType;
	[UnityEngine.SerializeField] private byte _choiceType;
	/// <summary>
	/// The string fields take the raw cell text via GetField&lt;string&gt;.
	/// </summary>
	[UnityEngine.SerializeField] private string _name;
	[UnityEngine.SerializeField] private int _skillGroupId;
	[UnityEngine.SerializeField] private int _setgroupid;
	[UnityEngine.SerializeField] private int _maxEncahnt;
	[UnityEngine.SerializeField] private string _prefeb;
	[UnityEngine.SerializeField] private string _iconFolder;
	[UnityEngine.SerializeField] private string _icon;
	[UnityEngine.SerializeField] private int _hp;
	[UnityEngine.SerializeField] private int _mp;
	/// <summary>
	/// mpRegen and the fields from dr through mastery are floats, while the rest of the stat block
	/// is int or byte.
	/// </summary>
	[UnityEngine.SerializeField] private float _mpRegen;
	[UnityEngine.SerializeField] private int _attack;
	[UnityEngine.SerializeField] private byte _movePoint;
	[UnityEngine.SerializeField] private float _dr;
	[UnityEngine.SerializeField] private float _cr;
	[UnityEngine.SerializeField] private float _dgr;
	[UnityEngine.SerializeField] private float _hr;
	[UnityEngine.SerializeField] private float _car;
	[UnityEngine.SerializeField] private float _cadr;
	[UnityEngine.SerializeField] private float _mastery;
	[UnityEngine.SerializeField] private byte _cp;

	public int soulgearId
	{
		get { return _soulgearId; }
		set { _soulgearId = value; }
	}

	public int creatureId
	{
		get { return _creatureId; }
		set { _creatureId = value; }
	}

	public int number
	{
		get { return _number; }
		set { _number = value; }
	}

	public byte partsType
	{
		get { return _partsType; }
		set { _partsType = value; }
	}

	public byte choiceType
	{
		get { return _choiceType; }
		set { _choiceType = value; }
	}

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public int skillGroupId
	{
		get { return _skillGroupId; }
		set { _skillGroupId = value; }
	}

	public int setgroupid
	{
		get { return _setgroupid; }
		set { _setgroupid = value; }
	}

	public int maxEncahnt
	{
		get { return _maxEncahnt; }
		set { _maxEncahnt = value; }
	}

	public string prefeb
	{
		get { return _prefeb; }
		set { _prefeb = value; }
	}

	public string iconFolder
	{
		get { return _iconFolder; }
		set { _iconFolder = value; }
	}

	public string icon
	{
		get { return _icon; }
		set { _icon = value; }
	}

	public int hp
	{
		get { return _hp; }
		set { _hp = value; }
	}

	public int mp
	{
		get { return _mp; }
		set { _mp = value; }
	}

	public float mpRegen
	{
		get { return _mpRegen; }
		set { _mpRegen = value; }
	}

	public int attack
	{
		get { return _attack; }
		set { _attack = value; }
	}

	public byte movePoint
	{
		get { return _movePoint; }
		set { _movePoint = value; }
	}

	public float dr
	{
		get { return _dr; }
		set { _dr = value; }
	}

	public float cr
	{
		get { return _cr; }
		set { _cr = value; }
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

	public float mastery
	{
		get { return _mastery; }
		set { _mastery = value; }
	}

	public byte cp
	{
		get { return _cp; }
		set { _cp = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any assignment, so the row keeps its
		// earlier values.
		if(reader == null || reader.IsRecordEmpty())
			return;

		// soulgearId, creatureId and skillGroupId are filled through DataFunc.ConvertHexU32 on the
		// untyped cell text instead of GetField<int>.
		soulgearId = DataFunc.ConvertHexU32(reader.GetField(iSoulgearId));
		creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));
		number = reader.GetField<int>(iNumber);
		partsType = reader.GetField<byte>(iPartsType);
		choiceType = reader.GetField<byte>(iChoiceType);
		name = reader.GetField<string>(iName);
		skillGroupId = DataFunc.ConvertHexU32(reader.GetField(iSkillGroupId));
		setgroupid = reader.GetField<int>(iSetgroupid);
		maxEncahnt = reader.GetField<int>(iMaxEncahnt);
		prefeb = reader.GetField<string>(iPrefeb);
		iconFolder = reader.GetField<string>(iIconFolder);
		icon = reader.GetField<string>(iIcon);
		hp = reader.GetField<int>(iHp);
		mp = reader.GetField<int>(iMp);
		// Reading is positional only and no header is consulted, so a column inserted in the sheet
		// shifts every later field.
		mpRegen = reader.GetField<float>(iMpRegen);
		attack = reader.GetField<int>(iAttack);
		movePoint = reader.GetField<byte>(iMovePoint);
		dr = reader.GetField<float>(iDr);
		cr = reader.GetField<float>(iCr);
		dgr = reader.GetField<float>(iDgr);
		hr = reader.GetField<float>(iHr);
		car = reader.GetField<float>(iCar);
		cadr = reader.GetField<float>(iCadr);
		mastery = reader.GetField<float>(iMastery);
		cp = reader.GetField<byte>(iCp);
	}

	public object GetValueAtIndex(int index)
	{
		// Boxes each field in its own type, for example a byte for partsType and an int for hp, so
		// callers comparing values should go by ToString.
		switch(index)
		{
			case	iSoulgearId:		return(soulgearId);
			case	iCreatureId:		return(creatureId);
			case	iNumber:		return(number);
			case	iPartsType:		return(partsType);
			case	iChoiceType:		return(choiceType);
			// String fields can be null here if never set, unlike the value-type fields, which
			// default to zero.
			case	iName:		return(name);
			case	iSkillGroupId:		return(skillGroupId);
			case	iSetgroupid:		return(setgroupid);
			case	iMaxEncahnt:		return(maxEncahnt);
			case	iPrefeb:		return(prefeb);
			case	iIconFolder:		return(iconFolder);
			case	iIcon:		return(icon);
			case	iHp:		return(hp);
			case	iMp:		return(mp);
			case	iMpRegen:		return(mpRegen);
			case	iAttack:		return(attack);
			case	iMovePoint:		return(movePoint);
			case	iDr:		return(dr);
			case	iCr:		return(cr);
			case	iDgr:		return(dgr);
			case	iHr:		return(hr);
			case	iCar:		return(car);
			case	iCadr:		return(cadr);
			case	iMastery:		return(mastery);
			case	iCp:		return(cp);
		}

		// Negative indexes and those past 24 return null.
		return(null);
	}

	public void CopyTo (SoulGearTable other)
	{
		// Copies field by field onto an existing row, so other must not be null.
		other.soulgearId = soulgearId;
		other.creatureId = creatureId;
		other.number = number;
		other.partsType = partsType;
		other.choiceType = choiceType;
		other.name = name;
		other.skillGroupId = skillGroupId;
		other.setgroupid = setgroupid;
		other.maxEncahnt = maxEncahnt;
		other.prefeb = prefeb;
		other.iconFolder = iconFolder;
		other.icon = icon;
		other.hp = hp;
		other.mp = mp;
		other.mpRegen = mpRegen;
		other.attack = attack;
		other.movePoint = movePoint;
		other.dr = dr;
		other.cr = cr;
		other.dgr = dgr;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.mastery = mastery;
		other.cp = cp;
	}
}
