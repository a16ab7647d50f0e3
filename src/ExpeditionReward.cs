/*
 * Holds one expedition reward row of twenty-three CSV columns: region id, time, gold, two
 * experience values, then chance fields with byte minimum and maximum amounts, plus ids for the
 * gene and item entries. ReadData fills the fields by column position. GetValueAtIndex returns a
 * field by that same position for the managers' value searches, and CopyTo transfers every field
 * to another instance. The byte constants tie these together, since each is both the CSV column
 * number and the field number callers pass to lookups.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class ExpeditionReward
{
	/// <summary>
	/// Column positions run from 0 to 22. The same numbers select fields in GetValueAtIndex, so
	/// renumbering one constant changes both which cell is read and which field a lookup compares.
	/// </summary>
	public const byte         iRegionId = 0;
	public const byte            iTime = 1;
	public const byte            iGold = 2;
	public const byte             iExp = 3;
	public const byte         iLordexp = 4;
	public const byte       iLuckyProb = 5;
	public const byte        iCashProb = 6;
	public const byte         iCashMin = 7;
	public const byte         iCashMax = 8;
	public const byte      iManastone  = 9;
	public const byte      iManastoneMin = 10;
	public const byte      iManastoneMax = 11;
	public const byte       iCoinProb = 12;
	public const byte        iCoinMin = 13;
	public const byte        iCoinMax = 14;
	public const byte       iGeneProb = 15;
	public const byte         iGeneId = 16;
	public const byte        iGeneMin = 17;
	public const byte        iGeneMax = 18;
	public const byte       iItemProb = 19;
	public const byte         iItemId = 20;
	public const byte        iItemMin = 21;
	public const byte        iItemMax = 22;
	
	/// <summary>
	/// Private fields carry SerializeField so Unity stores them in the asset; the public properties
	/// below only wrap them.
	/// </summary>
	[SerializeField]
	private int _regionId;
	
	[SerializeField]
	private int _time;
	
	[SerializeField]
	private int _gold;
	
	[SerializeField]
	private int _exp;
	
	[SerializeField]
	private int _lordexp;
	
	[SerializeField]
	private float _luckyProb;
	
	[SerializeField]
	private float _cashProb;
	
	/// <summary>
	/// Minimum and maximum amounts are bytes, so their CSV cells must hold whole numbers from 0 to
	/// 255.
	/// </summary>
	[SerializeField]
	private byte _cashMin;
	
	[SerializeField]
	private byte _cashMax;
	
	[SerializeField]
	private float _manastone;
	
	[SerializeField]
	private byte _manastoneMin;
	
	[SerializeField]
	private byte _manastoneMax;
	
	[SerializeField]
	private float _coinProb;
	
	[SerializeField]
	private byte _coinMin;
	
	[SerializeField]
	private byte _coinMax;
	
	/// <summary>
	/// geneProb and itemProb are bytes, unlike the float cashProb and coinProb, so their cells must
	/// be whole numbers from 0 to 255 rather than fractions such as 0.25.
	/// </summary>
	[SerializeField]
	private byte _geneProb;
	
	[SerializeField]
	private int _geneId;
	
	[SerializeField]
	private byte _geneMin;
	
	[SerializeField]
	private byte _geneMax;
	
	[SerializeField]
	private byte _itemProb;
	
	[SerializeField]
	private int _itemId;
	
	[SerializeField]
	private byte _itemMin;
	
	[SerializeField]
	private byte _itemMax;
	
	public int regionId
	{
		get { return _regionId; }
		set { _regionId = value; }
	}
	
	public int time
	{
		get { return _time; }
		set { _time = value; }
	}
	
	public int gold
	{
		get { return _gold; }
		set { _gold = value; }
	}
	
	public int exp
	{
		get { return _exp; }
		set { _exp = value; }
	}
	
	public int lordexp
	{
		get { return _lordexp; }
		set { _lordexp = value; }
	}
	
	public float luckyProb
	{
		get { return _luckyProb; }
		set { _luckyProb = value; }
	}
	
	public float cashProb
	{
		get { return _cashProb; }
		set { _cashProb = value; }
	}
	
	public byte cashMin
	{
		get { return _cashMin; }
		set { _cashMin = value; }
	}
	
	public byte cashMax
	{
		get { return _cashMax; }
		set { _cashMax = value; }
	}
	
	public float manastone
	{
		get { return _manastone; }
		set { _manastone = value; }
	}
	
	public byte manastoneMin
	{
		get { return _manastoneMin; }
		set { _manastoneMin = value; }
	}
	
	public byte manastoneMax
	{
		get { return _manastoneMax; }
		set { _manastoneMax = value; }
	}
	
	public float coinProb
	{
		get { return _coinProb; }
		set { _coinProb = value; }
	}
	
	public byte coinMin
	{
		get { return _coinMin; }
		set { _coinMin = value; }
	}
	
	public byte coinMax
	{
		get { return _coinMax; }
		set { _coinMax = value; }
	}
	
	public byte geneProb
	{
		get { return _geneProb; }
		set { _geneProb = value; }
	}
	
	public int geneId
	{
		get { return _geneId; }
		set { _geneId = value; }
	}
	
	public byte geneMin
	{
		get { return _geneMin; }
		set { _geneMin = value; }
	}
	
	public byte geneMax
	{
		get { return _geneMax; }
		set { _geneMax = value; }
	}
	
	public byte itemProb
	{
		get { return _itemProb; }
		set { _itemProb = value; }
	}
	
	public int itemId
	{
		get { return _itemId; }
		set { _itemId = value; }
	}
	
	public byte itemMin
	{
		get { return _itemMin; }
		set { _itemMin = value; }
	}
	
	public byte itemMax
	{
		get { return _itemMax; }
		set { _itemMax = value; }
	}
	
	/// <summary>
	/// Leaves every field unchanged when the reader is null or the current record is empty.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		
		// Id columns are fetched as raw text and passed through DataFunc.ConvertHexU32 instead of
		// a typed GetField, so those cells must be in whatever text form that helper accepts.
		regionId = DataFunc.ConvertHexU32(reader.GetField(iRegionId));
		// Fields are assigned one after another, so a cell that cannot convert to its type ends
		// the read with the earlier fields already overwritten.
		time = reader.GetField<int>(iTime);
		gold = reader.GetField<int>(iGold);
		exp = reader.GetField<int>(iExp);
		lordexp = reader.GetField<int>(iLordexp);
		luckyProb = reader.GetField<float>(iLuckyProb);
		cashProb = reader.GetField<float>(iCashProb);
		cashMin = reader.GetField<byte>(iCashMin);
		cashMax = reader.GetField<byte>(iCashMax);
		manastone = reader.GetField<float>(iManastone);
		manastoneMin = reader.GetField<byte>(iManastoneMin);
		manastoneMax = reader.GetField<byte>(iManastoneMax);
		coinProb = reader.GetField<float>(iCoinProb);
		coinMin = reader.GetField<byte>(iCoinMin);
		coinMax = reader.GetField<byte>(iCoinMax);
		geneProb = reader.GetField<byte>(iGeneProb);
		geneId = DataFunc.ConvertHexU32(reader.GetField(iGeneId));
		geneMin = reader.GetField<byte>(iGeneMin);
		geneMax = reader.GetField<byte>(iGeneMax);
		itemProb = reader.GetField<byte>(iItemProb);
		itemId = DataFunc.ConvertHexU32(reader.GetField(iItemId));
		itemMin = reader.GetField<byte>(iItemMin);
		itemMax = reader.GetField<byte>(iItemMax);
	}
	
	/// <summary>
	/// Returns the field boxed in its own type (int, float or byte), or null for any position
	/// outside 0 to 22. The managers then compare the value's ToString form.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case iRegionId: return regionId;
			case iTime: return time;
			case iGold: return gold;
			case iExp: return exp;
			case iLordexp: return lordexp;
			case iLuckyProb: return luckyProb;
			case iCashProb: return cashProb;
			case iCashMin: return cashMin;
			case iCashMax: return cashMax;
			case iManastone: return manastone;
			case iManastoneMin: return manastoneMin;
			case iManastoneMax: return manastoneMax;
			case iCoinProb: return coinProb;
			case iCoinMin: return coinMin;
			case iCoinMax: return coinMax;
			case iGeneProb: return geneProb;
			case iGeneId: return geneId;
			case iGeneMin: return geneMin;
			case iGeneMax: return geneMax;
			case iItemProb: return itemProb;
			case iItemId: return itemId;
			case iItemMin: return itemMin;
			case iItemMax: return itemMax;
			default: return null;
		}
	}
	
	/// <summary>
	/// Copies all twenty-three fields by value into other, which must not be null.
	/// </summary>
	public void CopyTo(ExpeditionReward other)
	{
		other.regionId = regionId;
		other.time = time;
		other.gold = gold;
		other.exp = exp;
		other.lordexp = lordexp;
		other.luckyProb = luckyProb;
		other.cashProb = cashProb;
		other.cashMin = cashMin;
		other.cashMax = cashMax;
		other.manastone = manastone;
		other.manastoneMin = manastoneMin;
		other.manastoneMax = manastoneMax;
		other.coinProb = coinProb;
		other.coinMin = coinMin;
		other.coinMax = coinMax;
		other.geneProb = geneProb;
		other.geneId = geneId;
		other.geneMin = geneMin;
		other.geneMax = geneMax;
		other.itemProb = itemProb;
		other.itemId = itemId;
		other.itemMin = itemMin;
		other.itemMax = itemMax;
	}
}
