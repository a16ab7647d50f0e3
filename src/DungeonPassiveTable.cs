/*
 * Holds one row of per-dungeon passive data: a dungeon id plus five pairs, each an int skill
 * column followed by a byte target column. ReadData fills the 11 fields by column position,
 * GetValueAtIndex returns one by that position, and CopyTo copies all of them into another
 * instance.
 */
using System;

using UnityEngine;
using CsvHelper;

[Serializable]
public class DungeonPassiveTable{
	
	/// <summary>
	/// Each pair puts the skill at an odd column and its target at the next even one: skill0N sits
	/// at 2N-1 and skill0NTarget at 2N, so skill03 is at 5 and skill03Target at 6.
	/// </summary>
	public const byte iDgId = 0;
	public const byte iSkill01 = 1;
	public const byte iSkill01Target= 2;
	public const byte iSkill02 = 3;
	public const byte iSkill02Target= 4;
	public const byte iSkill03 = 5;
	public const byte iSkill03Target= 6;
	public const byte iSkill04 = 7;
	public const byte iSkill04Target= 8;
	public const byte iSkill05 = 9;
	public const byte iSkill05Target= 10;

	[SerializeField]
	private int _dgId;
	[SerializeField]
	private int _skill01;
	[SerializeField]
	private byte _skill01Target;
	[SerializeField]
	private int _skill02;
	[SerializeField]
	private byte _skill02Target;
	[SerializeField]
	private int _skill03;
	[SerializeField]
	private byte _skill03Target;
	[SerializeField]
	private int _skill04;
	[SerializeField]
	private byte _skill04Target;
	[SerializeField]
	private int _skill05;
	[SerializeField]
	private byte _skill05Target;
	
	/// <summary>
	/// Every field starts at zero until ReadData or CopyTo sets it.
	/// </summary>
	public DungeonPassiveTable(){
		
	}

	public int dgId
	{
		get { return this._dgId; }
		set { this._dgId = value; }
	}

	public int skill01
	{
		get { return this._skill01; }
		set { this._skill01 = value; }
	}

	public byte skill01Target
	{
		get { return this._skill01Target; }
		set { this._skill01Target = value; }
	}

	public int skill02
	{
		get { return this._skill02; }
		set { this._skill02 = value; }
	}

	public byte skill02Target
	{
		get { return this._skill02Target; }
		set { this._skill02Target = value; }
	}

	public int skill03
	{
		get { return this._skill03; }
		set { this._skill03 = value; }
	}

	public byte skill03Target
	{
		get { return this._skill03Target; }
		set { this._skill03Target = value; }
	}

	public int skill04
	{
		get { return this._skill04; }
		set { this._skill04 = value; }
	}

	public byte skill04Target
	{
		get { return this._skill04Target; }
		set { this._skill04Target = value; }
	}

	public int skill05
	{
		get { return this._skill05; }
		set { this._skill05 = value; }
	}

	public byte skill05Target
	{
		get { return this._skill05Target; }
		set { this._skill05Target = value; }
	}

	/// <summary>
	/// Reads the current record once the reader is on a row; a null reader or an empty record
	/// leaves all fields unchanged.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The id and skill columns are converted from raw text by DataFunc.ConvertHexU32; target
		// columns use CsvHelper's byte conversion and must fit 0 to 255.
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.skill01 = DataFunc.ConvertHexU32(reader.GetField(1));
		this.skill01Target = reader.GetField<byte>(2);
		this.skill02 = DataFunc.ConvertHexU32(reader.GetField(3));
		this.skill02Target = reader.GetField<byte>(4);
		this.skill03 = DataFunc.ConvertHexU32(reader.GetField(5));
		this.skill03Target = reader.GetField<byte>(6);
		this.skill04 = DataFunc.ConvertHexU32(reader.GetField(7));
		this.skill04Target = reader.GetField<byte>(8);
		this.skill05 = DataFunc.ConvertHexU32(reader.GetField(9));
		// Assignments run in column order, so a read that throws midway leaves only the fields
		// before it updated.
		this.skill05Target = reader.GetField<byte>(10);
	}
	
	/// <summary>
	/// Index 0 to 10 returns the boxed field for that column; any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case (int)iDgId: return this.dgId;
		case (int)iSkill01: return this.skill01;
		case (int)iSkill01Target: return this.skill01Target;
		case (int)iSkill02: return this.skill02;
		case (int)iSkill02Target: return this.skill02Target;
		case (int)iSkill03: return this.skill03;
		case (int)iSkill03Target: return this.skill03Target;
		case (int)iSkill04: return this.skill04;
		case (int)iSkill04Target: return this.skill04Target;
		case (int)iSkill05: return this.skill05;
		case (int)iSkill05Target: return this.skill05Target;
		}
		return null;
	}

	/// <summary>
	/// Copies all 11 fields into other, which must be non-null; nothing is shared afterward because
	/// every field is a value type.
	/// </summary>
	public void CopyTo(DungeonPassiveTable other)
	{
		other.dgId = this.dgId;
		other.skill01 = this.skill01;
		other.skill01Target = this.skill01Target;
		other.skill02 = this.skill02;
		other.skill02Target = this.skill02Target;
		other.skill03 = this.skill03;
		other.skill03Target = this.skill03Target;
		other.skill04 = this.skill04;
		other.skill04Target = this.skill04Target;
		other.skill05 = this.skill05;
		other.skill05Target = this.skill05Target;
	}
}
