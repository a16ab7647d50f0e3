/*
 * Describes one row of a guild raid reward table: a reward type and id, title, description and
 * icon text, a minimum and maximum value, an item with its count, two gacha entries each with a
 * count and a byte value, and gold and manastone amounts. ReadData fills the row from one CSV
 * record by column position, converting the id-like columns with DataFunc.ConvertHexU32 and the
 * two range bounds with DataFunc.ConvertDouble, and using CsvReader's typed reads for the rest.
 * GetValueAtIndex returns any column by the same number as a boxed object, the accessor the table
 * managers use for field searches. CopyTo overwrites another row with every value of this one.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class GuildRaidReward
{
	/// <summary>
	/// Seventeen column indexes, 0 through 16, one per field; GetValueAtIndex's switch uses the
	/// same numbers, so both must change together when the CSV layout changes.
	/// </summary>
	public const Byte iRaidrewardType									= 0;
	public const Byte iRewardId											= 1;
	public const Byte iRewardTitle										= 2;
	public const Byte iRewardDesc										= 3;
	public const Byte iRewardTitleIcon									= 4;
	public const Byte iValueMin											= 5;
	public const Byte iValueMax											= 6;
	public const Byte iItemCode											= 7;
	public const Byte iItemNum											= 8;
	public const Byte iGacha01											= 9;
	public const Byte iGacha01Num										= 10;
	public const Byte iRandomItemValue1									= 11;
	public const Byte iGacha02											= 12;
	public const Byte iGacha02Num										= 13;
	public const Byte iRandomItemValue2									= 14;
	public const Byte iGold												= 15;
	public const Byte iManastone										= 16;
	
	/// <summary>
	/// SerializeField lets Unity serialize these private fields; the properties below only wrap
	/// them.
	/// </summary>
	[SerializeField] private Byte _raidrewardType;
	[SerializeField] private Int32 _rewardId;
	[SerializeField] private String _rewardTitle;
	[SerializeField] private String _rewardDesc;
	[SerializeField] private String _rewardTitleIcon;
	[SerializeField] private Double _valueMin;
	[SerializeField] private Double _valueMax;
	[SerializeField] private Int32 _itemCode;
	[SerializeField] private Int32 _itemNum;
	[SerializeField] private Int32 _gacha01;
	[SerializeField] private Int32 _gacha01Num;
	[SerializeField] private Byte _randomItemValue1;
	[SerializeField] private Int32 _gacha02;
	[SerializeField] private Int32 _gacha02Num;
	[SerializeField] private Byte _randomItemValue2;
	[SerializeField] private Int32 _gold;
	[SerializeField] private Int32 _manastone;
	
	public Byte               raidrewardType	      {get {	return _raidrewardType;} 	    set {		_raidrewardType = value;}}
	public Int32              rewardId	              {get {	return _rewardId;} 	            set {		_rewardId = value;}}
	public String             rewardTitle	          {get {	return _rewardTitle;} 	        set {		_rewardTitle = value;}}
	public String             rewardDesc	          {get {	return _rewardDesc;} 	        set {		_rewardDesc = value;}}
	public String             rewardTitleIcon	      {get {	return _rewardTitleIcon;} 	    set {		_rewardTitleIcon = value;}}
	public Double             valueMin	              {get {	return _valueMin;} 	            set {		_valueMin = value;}}
	public Double             valueMax	              {get {	return _valueMax;} 	            set {		_valueMax = value;}}
	public Int32              itemCode	              {get {	return _itemCode;} 	            set {		_itemCode = value;}}
	public Int32              itemNum	              {get {	return _itemNum;} 	            set {		_itemNum = value;}}
	public Int32              gacha01	              {get {	return _gacha01;} 	            set {		_gacha01 = value;}}
	public Int32              gacha01Num	          {get {	return _gacha01Num;} 	        set {		_gacha01Num = value;}}
	public Byte               randomItemValue1	      {get {	return _randomItemValue1;} 	    set {		_randomItemValue1 = value;}}
	public Int32              gacha02	              {get {	return _gacha02;} 	            set {		_gacha02 = value;}}
	public Int32              gacha02Num	          {get {	return _gacha02Num;} 	        set {		_gacha02Num = value;}}
	public Byte               randomItemValue2	      {get {	return _randomItemValue2;} 	    set {		_randomItemValue2 = value;}}
	public Int32              gold	                  {get {	return _gold;} 	                set {		_gold = value;}}
	public Int32              manastone	              {get {	return _manastone;} 	        set {		_manastone = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// With no reader or an empty record the method returns at once, leaving every field at its
		// previous value, which for a new row is zero or null.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		raidrewardType     = reader.GetField<Byte>                              (iRaidrewardType);
		// rewardId, itemCode, gacha01 and gacha02 are taken as raw cell text and converted by
		// DataFunc.ConvertHexU32, not by CsvReader's typed conversion.
		rewardId           = DataFunc.ConvertHexU32                             (reader.GetField                          (iRewardId));
		// The three text columns are read as strings with no conversion.
		rewardTitle        = reader.GetField<String>                            (iRewardTitle);
		rewardDesc         = reader.GetField<String>                            (iRewardDesc);
		rewardTitleIcon    = reader.GetField<String>                            (iRewardTitleIcon);
		// valueMin and valueMax are the only Double fields and go through DataFunc.ConvertDouble
		// on the raw cell text.
		valueMin           = DataFunc.ConvertDouble                             (reader.GetField                          (iValueMin));
		valueMax           = DataFunc.ConvertDouble                             (reader.GetField                          (iValueMax));
		itemCode           = DataFunc.ConvertHexU32                             (reader.GetField                          (iItemCode));
		// Count, gold and manastone columns are read as Int32 by CsvReader's converter, so a
		// non-integer cell makes the read fail.
		itemNum            = reader.GetField<Int32>                             (iItemNum);
		gacha01            = DataFunc.ConvertHexU32                             (reader.GetField                          (iGacha01));
		gacha01Num         = reader.GetField<Int32>                             (iGacha01Num);
		// randomItemValue1 and randomItemValue2 are bytes, so a cell outside 0..255 fails
		// conversion.
		randomItemValue1   = reader.GetField<Byte>                              (iRandomItemValue1);
		gacha02            = DataFunc.ConvertHexU32                             (reader.GetField                          (iGacha02));
		gacha02Num         = reader.GetField<Int32>                             (iGacha02Num);
		randomItemValue2   = reader.GetField<Byte>                              (iRandomItemValue2);
		gold               = reader.GetField<Int32>                             (iGold);
		manastone          = reader.GetField<Int32>                             (iManastone);
	}
	
	/// <summary>
	/// Returns the field for column number index as a boxed object; 6 gives valueMax as a Double
	/// and 2 gives rewardTitle. Any number outside 0..16 returns null, and so does a text column
	/// that holds null, so a null result alone does not show which case occurred.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return raidrewardType;
		case 1:						        return rewardId;
		case 2:						        return rewardTitle;
		case 3:						        return rewardDesc;
		case 4:						        return rewardTitleIcon;
		case 5:						        return valueMin;
		case 6:						        return valueMax;
		case 7:						        return itemCode;
		case 8:						        return itemNum;
		case 9:						        return gacha01;
		case 10:						        return gacha01Num;
		case 11:						        return randomItemValue1;
		case 12:						        return gacha02;
		case 13:						        return gacha02Num;
		case 14:						        return randomItemValue2;
		case 15:						        return gold;
		case 16:						        return manastone;
		}
		
		return null;
	}
	/// <summary>
	/// Assigns all seventeen fields onto other, so the string fields end up referring to the same
	/// string objects; other must not be null.
	/// </summary>
	public void CopyTo(GuildRaidReward other)
	{
		other.raidrewardType      =              raidrewardType;
		other.rewardId            =              rewardId;
		other.rewardTitle         =              rewardTitle;
		other.rewardDesc          =              rewardDesc;
		other.rewardTitleIcon     =              rewardTitleIcon;
		other.valueMin            =              valueMin;
		other.valueMax            =              valueMax;
		other.itemCode            =              itemCode;
		other.itemNum             =              itemNum;
		other.gacha01             =              gacha01;
		other.gacha01Num          =              gacha01Num;
		other.randomItemValue1    =              randomItemValue1;
		other.gacha02             =              gacha02;
		other.gacha02Num          =              gacha02Num;
		other.randomItemValue2    =              randomItemValue2;
		other.gold                =              gold;
		other.manastone           =              manastone;
	}
}
