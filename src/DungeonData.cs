/*
 * Holds one dungeon row of 28 columns read from CSV. ReadData fills every field by fixed column
 * position, GetValueAtIndex returns any field by that same position as a boxed value, and CopyTo
 * writes every field into another instance. The public i-prefixed constants are the shared column
 * map: each one is both the CSV column read in ReadData and the switch key in GetValueAtIndex, so
 * a generic caller can look a field up by column number. Columns 0, 1, 14 and 27 go through
 * DataFunc.ConvertHexU32, and the rest go through CsvHelper's typed conversion.
 */
using System;

using UnityEngine;
using CsvHelper;

[Serializable]
public class DungeonData{
	
	/// <summary>
	/// Column numbers 0 to 27, one per serialized field. ReadData uses literal numbers rather than
	/// these constants, so renumbering one also means changing the matching GetField index there.
	/// </summary>
	public const byte iDgId = 0;
	public const byte iRegionId = 1;
	public const byte iDgType= 2;
	public const byte iDgNo = 3;
	public const byte iMiNo = 4;
	public const byte iDgName= 5;
	public const byte iEpiName= 6;
	public const byte iBgTheme = 7;
	public const byte iMapPrefeb = 8;
	public const byte iCostStamina = 9;
	public const byte iJoinLimit= 10;
	public const byte iEndTurn = 11;
	public const byte iExtraLevel = 12;
	public const byte iExtraSkillLevel= 13;
	public const byte iMain01 = 14;
	public const byte iMainDesc= 15;
	public const byte iDgDesc = 16;
	public const byte iBgmPlayerStart = 17;
	public const byte iBgmPlayerBattle = 18;
	public const byte iBgmPlayerEnd = 19;
	public const byte iDungeonWeather = 20;
	public const byte iDungeonRepresenttile = 21;
	public const byte iRecomGrade = 22;
	public const byte iRecomLevel = 23;
	public const byte iCombatpower = 24;
	public const byte iStrategy = 25;
	public const byte iMaxMon = 26;
	public const byte iDungeonGeneId = 27;

	/// <summary>
	/// Backing fields carry [SerializeField] so Unity serializes them even though they are private;
	/// their types set the ranges the CSV must respect, so byte columns take 0 to 255 only.
	/// </summary>
	[SerializeField]
	private int _dgId;
	[SerializeField]
	private int _regionId;
	[SerializeField]
	private byte _dgType;
	[SerializeField]
	private byte _dgNo;
	[SerializeField]
	private byte _miNo;
	[SerializeField]
	private string _dgName;
	[SerializeField]
	private string _epiName;
	[SerializeField]
	private string _bgTheme;
	[SerializeField]
	private string _mapPrefeb;
	[SerializeField]
	private byte _costStamina;
	[SerializeField]
	private byte _joinLimit;
	[SerializeField]
	private byte _endTurn;
	[SerializeField]
	private int _extraLevel;
	[SerializeField]
	private byte _extraSkillLevel;
	[SerializeField]
	private int _main01;
	[SerializeField]
	private string _mainDesc;
	[SerializeField]
	private string _dgDesc;
	[SerializeField]
	private string _bgmPlayerStart;
	[SerializeField]
	private string _bgmPlayerBattle;
	[SerializeField]
	private string _bgmPlayerEnd;
	[SerializeField]
	private string _dungeonWeather;
	[SerializeField]
	private string _dungeonRepresenttile;
	[SerializeField]
	private byte _recomGrade;
	[SerializeField]
	private byte _recomLevel;
	[SerializeField]
	private int _combatpower;
	[SerializeField]
	private byte _strategy;
	[SerializeField]
	private int _maxMon;
	[SerializeField]
	private int _dungeonGeneId;
	
	/// <summary>
	/// The parameterless constructor leaves ints and bytes at zero and strings null until ReadData
	/// or CopyTo sets them.
	/// </summary>
	public DungeonData(){
		
	}

	/// <summary>
	/// Properties are plain get/set pass-throughs with no validation; ReadData, GetValueAtIndex and
	/// CopyTo all go through them rather than through the fields.
	/// </summary>
	public int dgId
	{
		get { return this._dgId; }
		set { this._dgId = value; }
	}

	public int regionId
	{
		get { return this._regionId; }
		set { this._regionId = value; }
	}

	public byte dgType
	{
		get { return this._dgType; }
		set { this._dgType = value; }
	}

	public byte dgNo
	{
		get { return this._dgNo; }
		set { this._dgNo = value; }
	}

	public byte miNo
	{
		get { return this._miNo; }
		set { this._miNo = value; }
	}

	public string dgName
	{
		get { return this._dgName; }
		set { this._dgName = value; }
	}

	public string epiName
	{
		get { return this._epiName; }
		set { this._epiName = value; }
	}

	public string bgTheme
	{
		get { return this._bgTheme; }
		set { this._bgTheme = value; }
	}

	public string mapPrefeb
	{
		get { return this._mapPrefeb; }
		set { this._mapPrefeb = value; }
	}

	public byte costStamina
	{
		get { return this._costStamina; }
		set { this._costStamina = value; }
	}

	public byte joinLimit
	{
		get { return this._joinLimit; }
		set { this._joinLimit = value; }
	}

	public byte endTurn
	{
		get { return this._endTurn; }
		set { this._endTurn = value; }
	}

	public int extraLevel
	{
		get { return this._extraLevel; }
		set { this._extraLevel = value; }
	}

	public byte extraSkillLevel
	{
		get { return this._extraSkillLevel; }
		set { this._extraSkillLevel = value; }
	}

	public int main01
	{
		get { return this._main01; }
		set { this._main01 = value; }
	}

	public string mainDesc
	{
		get { return this._mainDesc; }
		set { this._mainDesc = value; }
	}

	public string dgDesc
	{
		get { return this._dgDesc; }
		set { this._dgDesc = value; }
	}

	public string bgmPlayerStart
	{
		get { return this._bgmPlayerStart; }
		set { this._bgmPlayerStart = value; }
	}

	public string bgmPlayerBattle
	{
		get { return this._bgmPlayerBattle; }
		set { this._bgmPlayerBattle = value; }
	}

	public string bgmPlayerEnd
	{
		get { return this._bgmPlayerEnd; }
		set { this._bgmPlayerEnd = value; }
	}

	public string dungeonWeather
	{
		get { return this._dungeonWeather; }
		set { this._dungeonWeather = value; }
	}

	public string dungeonRepresenttile
	{
		get { return this._dungeonRepresenttile; }
		set { this._dungeonRepresenttile = value; }
	}

	public byte recomGrade
	{
		get { return this._recomGrade; }
		set { this._recomGrade = value; }
	}

	public byte recomLevel
	{
		get { return this._recomLevel; }
		set { this._recomLevel = value; }
	}

	public int combatpower
	{
		get { return this._combatpower; }
		set { this._combatpower = value; }
	}

	public byte strategy
	{
		get { return this._strategy; }
		set { this._strategy = value; }
	}

	public int maxMon
	{
		get { return this._maxMon; }
		set { this._maxMon = value; }
	}

	public int dungeonGeneId
	{
		get { return this._dungeonGeneId; }
		set { this._dungeonGeneId = value; }
	}

	/// <summary>
	/// Reads the reader's current record, so call it only after the reader has been advanced onto a
	/// row. A null reader or an empty record returns early and leaves every field as it was, so a
	/// fresh instance stays at its defaults.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Columns 0, 1, 14 and 27 are taken as raw text and turned into an int by
		// DataFunc.ConvertHexU32; the other columns rely on CsvHelper's GetField<T> conversion.
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.regionId = DataFunc.ConvertHexU32(reader.GetField(1));
		// A byte column whose text doesn't parse, or exceeds 255 such as 300, makes the conversion
		// fail rather than wrap.
		this.dgType = reader.GetField<byte>(2);
		this.dgNo = reader.GetField<byte>(3);
		this.miNo = reader.GetField<byte>(4);
		// Columns 5 to 8 and 15 to 21 are kept as text with no conversion.
		this.dgName = reader.GetField<string>(5);
		this.epiName = reader.GetField<string>(6);
		this.bgTheme = reader.GetField<string>(7);
		this.mapPrefeb = reader.GetField<string>(8);
		this.costStamina = reader.GetField<byte>(9);
		this.joinLimit = reader.GetField<byte>(10);
		this.endTurn = reader.GetField<byte>(11);
		// Columns 12, 24 and 26 are parsed as signed ints, so unlike the byte columns they accept
		// negative or large values.
		this.extraLevel = reader.GetField<int>(12);
		this.extraSkillLevel = reader.GetField<byte>(13);
		this.main01 = DataFunc.ConvertHexU32(reader.GetField(14));
		this.mainDesc = reader.GetField<string>(15);
		this.dgDesc = reader.GetField<string>(16);
		this.bgmPlayerStart = reader.GetField<string>(17);
		this.bgmPlayerBattle = reader.GetField<string>(18);
		this.bgmPlayerEnd = reader.GetField<string>(19);
		this.dungeonWeather = reader.GetField<string>(20);
		this.dungeonRepresenttile = reader.GetField<string>(21);
		this.recomGrade = reader.GetField<byte>(22);
		this.recomLevel = reader.GetField<byte>(23);
		this.combatpower = reader.GetField<int>(24);
		this.strategy = reader.GetField<byte>(25);
		this.maxMon = reader.GetField<int>(26);
		// Fields are assigned one by one in column order, so if a conversion throws, the fields
		// before it keep their new values and the rest keep their old ones.
		this.dungeonGeneId = DataFunc.ConvertHexU32(reader.GetField(27));
	}

	/// <summary>
	/// Returns the field for a column number as object, boxing bytes and ints; strings come back as
	/// stored and may be null. Any number outside 0 to 27 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			// Each case key is the same constant that ReadData's column order follows; for
			// example, index 3 returns dgNo, which was read from column 3.
			case (int)iDgId: return this.dgId;
			case (int)iRegionId: return this.regionId;
			case (int)iDgType: return this.dgType;
			case (int)iDgNo: return this.dgNo;
			case (int)iMiNo: return this.miNo;
			case (int)iDgName: return this.dgName;
			case (int)iEpiName: return this.epiName;
			case (int)iBgTheme: return this.bgTheme;
			case (int)iMapPrefeb: return this.mapPrefeb;
			case (int)iCostStamina: return this.costStamina;
			case (int)iJoinLimit: return this.joinLimit;
			case (int)iEndTurn: return this.endTurn;
			case (int)iExtraLevel: return this.extraLevel;
			case (int)iExtraSkillLevel: return this.extraSkillLevel;
			case (int)iMain01: return this.main01;
			case (int)iMainDesc: return this.mainDesc;
			case (int)iDgDesc: return this.dgDesc;
			case (int)iBgmPlayerStart: return this.bgmPlayerStart;
			case (int)iBgmPlayerBattle: return this.bgmPlayerBattle;
			case (int)iBgmPlayerEnd: return this.bgmPlayerEnd;
			case (int)iDungeonWeather: return this.dungeonWeather;
			case (int)iDungeonRepresenttile: return this.dungeonRepresenttile;
			case (int)iRecomGrade: return this.recomGrade;
			case (int)iRecomLevel: return this.recomLevel;
			case (int)iCombatpower: return this.combatpower;
			case (int)iStrategy: return this.strategy;
			case (int)iMaxMon: return this.maxMon;
			case (int)iDungeonGeneId: return this.dungeonGeneId;
		}
		return null;
	}

	/// <summary>
	/// Copies every field by assignment, and other must be non-null. Strings end up as shared
	/// references, which is harmless because strings are immutable, so later edits to either row
	/// don't affect the other.
	/// </summary>
	public void CopyTo(DungeonData other)
	{
		other.dgId = this.dgId;
		other.regionId = this.regionId;
		other.dgType = this.dgType;
		other.dgNo = this.dgNo;
		other.miNo = this.miNo;
		other.dgName = this.dgName;
		other.epiName = this.epiName;
		other.bgTheme = this.bgTheme;
		other.mapPrefeb = this.mapPrefeb;
		other.costStamina = this.costStamina;
		other.joinLimit = this.joinLimit;
		other.endTurn = this.endTurn;
		other.extraLevel = this.extraLevel;
		other.extraSkillLevel = this.extraSkillLevel;
		other.main01 = this.main01;
		other.mainDesc = this.mainDesc;
		other.dgDesc = this.dgDesc;
		other.bgmPlayerStart = this.bgmPlayerStart;
		other.bgmPlayerBattle = this.bgmPlayerBattle;
		other.bgmPlayerEnd = this.bgmPlayerEnd;
		other.dungeonWeather = this.dungeonWeather;
		other.dungeonRepresenttile = this.dungeonRepresenttile;
		other.recomGrade = this.recomGrade;
		other.recomLevel = this.recomLevel;
		other.combatpower = this.combatpower;
		other.strategy = this.strategy;
		other.maxMon = this.maxMon;
		other.dungeonGeneId = this.dungeonGeneId;
	}
}
