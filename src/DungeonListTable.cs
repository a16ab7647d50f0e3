/*
 * Holds one dungeon-list row of 12 columns read from CSV. ReadData fills each field by column
 * position, GetValueAtIndex returns a field by that same position for generic lookups, and CopyTo
 * copies every field into another instance. The i-prefixed constants 0 to 11 tie these together:
 * each is both the CSV column read and the switch key returned.
 */
using System;

using UnityEngine;
using CsvHelper;

[Serializable]
public class DungeonListTable{
	
	/// <summary>
	/// Columns 6 and 7 hold ints while the other rewardicon columns are strings, so a
	/// GetValueAtIndex lookup on those two returns a boxed int, not text.
	/// </summary>
	public const byte iDgId = 0;
	public const byte iDgName= 1;
	public const byte iDungeonlistimage= 2;
	public const byte iRewardiconGold= 3;
	public const byte iRewardiconManastone= 4;
	public const byte iRewardiconMonster= 5;
	public const byte iRewardiconCucu= 6;
	public const byte iRewardiconGene= 7;
	public const byte iRewardiconOri= 8;
	public const byte iRewardiconAda= 9;
	public const byte iRewardiconMth= 10;
	public const byte iRewardiconSphinx= 11;

	[SerializeField]
	private int _dgId;
	[SerializeField]
	private string _dgName;
	[SerializeField]
	private string _dungeonlistimage;
	[SerializeField]
	private string _rewardiconGold;
	[SerializeField]
	private string _rewardiconManastone;
	[SerializeField]
	private string _rewardiconMonster;
	[SerializeField]
	private int _rewardiconCucu;
	[SerializeField]
	private int _rewardiconGene;
	[SerializeField]
	private string _rewardiconOri;
	[SerializeField]
	private string _rewardiconAda;
	[SerializeField]
	private string _rewardiconMth;
	[SerializeField]
	private string _rewardiconSphinx;
	
	/// <summary>
	/// Leaves dgId and the two int fields at zero and every string null until the row is filled.
	/// </summary>
	public DungeonListTable(){
		
	}

	public int dgId
	{
		get { return this._dgId; }
		set { this._dgId = value; }
	}

	public string dgName
	{
		get { return this._dgName; }
		set { this._dgName = value; }
	}

	public string dungeonlistimage
	{
		get { return this._dungeonlistimage; }
		set { this._dungeonlistimage = value; }
	}

	public string rewardiconGold
	{
		get { return this._rewardiconGold; }
		set { this._rewardiconGold = value; }
	}

	public string rewardiconManastone
	{
		get { return this._rewardiconManastone; }
		set { this._rewardiconManastone = value; }
	}

	public string rewardiconMonster
	{
		get { return this._rewardiconMonster; }
		set { this._rewardiconMonster = value; }
	}

	public int rewardiconCucu
	{
		get { return this._rewardiconCucu; }
		set { this._rewardiconCucu = value; }
	}

	public int rewardiconGene
	{
		get { return this._rewardiconGene; }
		set { this._rewardiconGene = value; }
	}

	public string rewardiconOri
	{
		get { return this._rewardiconOri; }
		set { this._rewardiconOri = value; }
	}

	public string rewardiconAda
	{
		get { return this._rewardiconAda; }
		set { this._rewardiconAda = value; }
	}

	public string rewardiconMth
	{
		get { return this._rewardiconMth; }
		set { this._rewardiconMth = value; }
	}

	public string rewardiconSphinx
	{
		get { return this._rewardiconSphinx; }
		set { this._rewardiconSphinx = value; }
	}

	/// <summary>
	/// Reads the reader's current record after it has been advanced onto a row; a null reader or an
	/// empty record returns at once without touching any field.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Columns 0, 6 and 7 go through DataFunc.ConvertHexU32 on the raw text; the other nine are
		// stored as strings with no conversion.
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.dgName = reader.GetField<string>(1);
		this.dungeonlistimage = reader.GetField<string>(2);
		this.rewardiconGold = reader.GetField<string>(3);
		this.rewardiconManastone = reader.GetField<string>(4);
		this.rewardiconMonster = reader.GetField<string>(5);
		this.rewardiconCucu = DataFunc.ConvertHexU32(reader.GetField(6));
		this.rewardiconGene = DataFunc.ConvertHexU32(reader.GetField(7));
		this.rewardiconOri = reader.GetField<string>(8);
		this.rewardiconAda = reader.GetField<string>(9);
		this.rewardiconMth = reader.GetField<string>(10);
		// Assignments run in column order, so if a read throws partway, earlier fields hold the
		// new row and later ones keep their old values.
		this.rewardiconSphinx = reader.GetField<string>(11);
	}
	
	/// <summary>
	/// Returns the field for a column number, boxing the three ints; any number outside 0 to 11
	/// returns null. For example, index 6 yields rewardiconCucu as an int, whose ToString is its
	/// decimal form.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case (int)iDgId: return this.dgId;
		case (int)iDgName: return this.dgName;
		case (int)iDungeonlistimage: return this.dungeonlistimage;
		case (int)iRewardiconGold: return this.rewardiconGold;
		case (int)iRewardiconManastone: return this.rewardiconManastone;
		case (int)iRewardiconMonster: return this.rewardiconMonster;
		case (int)iRewardiconCucu: return this.rewardiconCucu;
		case (int)iRewardiconGene: return this.rewardiconGene;
		case (int)iRewardiconOri: return this.rewardiconOri;
		case (int)iRewardiconAda: return this.rewardiconAda;
		case (int)iRewardiconMth: return this.rewardiconMth;
		case (int)iRewardiconSphinx: return this.rewardiconSphinx;
		}
		return null;
	}

	/// <summary>
	/// Field-by-field assignment into other, which must be non-null; strings are shared, which is
	/// fine because they are immutable.
	/// </summary>
	public void CopyTo(DungeonListTable other)
	{
		other.dgId = this.dgId;
		other.dgName = this.dgName;
		other.dungeonlistimage = this.dungeonlistimage;
		other.rewardiconGold = this.rewardiconGold;
		other.rewardiconManastone = this.rewardiconManastone;
		other.rewardiconMonster = this.rewardiconMonster;
		other.rewardiconCucu = this.rewardiconCucu;
		other.rewardiconGene = this.rewardiconGene;
		other.rewardiconOri = this.rewardiconOri;
		other.rewardiconAda = this.rewardiconAda;
		other.rewardiconMth = this.rewardiconMth;
		other.rewardiconSphinx = this.rewardiconSphinx;
	}
}
