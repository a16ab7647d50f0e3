/*
 * Holds one row of rules for showing an event popup: how often and for how long it appears, plus
 * conditions on area, dungeon, spending, levels, companion, equipment, country, purchase history
 * and subscription. ReadData fills the row from a CSV record, GetValueAtIndex reads it back by
 * column number, and CopyTo copies it. The i* constants fix the column order all three use. No
 * method here evaluates the conditions; they are stored exactly as read.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class PackageEventControl
{
	/// <summary>
	/// Column numbers 0 to 20, in the same order as the fields and the ReadData calls.
	/// </summary>
	public const byte iTargetpopupId = 0;
	public const byte iShowType = 1;
	public const byte iShowNum = 2;
	public const byte iShowDays = 3;
	public const byte iShowReshowrate = 4;
	public const byte iConditionArea = 5;
	public const byte iConditionDungeonchecktype = 6;
	public const byte iConditionDungeonId = 7;
	public const byte iConditionTotalcash = 8;
	public const byte iConditionTotalcashMonth = 9;
	public const byte iConditionLordLvOver = 10;
	public const byte iConditionLordLvBelow = 11;
	public const byte iConditionCreatureId = 12;
	public const byte iConditionCreatureLv = 13;
	public const byte iConditionCreatureRank = 14;
	public const byte iConditionEquipType = 15;
	public const byte iConditionEquipQuality = 16;
	public const byte iConditionCountry = 17;
	public const byte iConditionPurchasecheckType = 18;
	public const byte iConditionPurchasecheckId = 19;
	public const byte iConditionMonthlydelivery = 20;
	[SerializeField]
	private int	_targetpopupId;	// @팝업 강제 출력 이벤트 테이블 아이디
	[SerializeField]
	private byte	_showType;	// @팝업 노출 방식(1:1회 2:유저by하루 3:유저일자by일별)
	[SerializeField]
	private int	_showNum;	// @팝업 노출 횟수
	[SerializeField]
	private int	_showDays;	// @팝업 노출 시간(일)
	[SerializeField]
	private int	_showReshowrate;	// @노출 재오픈 퍼센트(%)
	[SerializeField]
	private byte	_conditionArea;	// @노출 지역(0:모두 1:국내홈(게임시작화면) 2: 국내성(메인화면) 3: 국내성 던전입구(성모드에서 던전 들어가기 전) 4: 국내던전(던전진행중))
	[SerializeField]
	private byte	_conditionDungeonchecktype;	// @던전 조건 상세타입(던전 노출지역일 때만 작동합니다!)
	[SerializeField]
	private int	_conditionDungeonId;	// @던전ID 노출 던전 설정(없으면 0, 0이 아니면 조건 체크함)
	[SerializeField]
	private int	_conditionTotalcash;	// @사용캐쉬 : 설정값보다 적으면 보이지 않음(0이면 전체보이기, 0이 아니면 조건체크)
	[SerializeField]
	private int	_conditionTotalcashMonth;	// @월 사용 캐쉬 : 설정값보다 적으면 보이지 않음(0이면 전체보이기, 0이 아니면 조건체크)
	[SerializeField]
	private int	_conditionLordLvOver;	// @영웅 레벨이 해당 수치 이하이면 노출(0이면 전체보이기)
	[SerializeField]
	private int	_conditionLordLvBelow;	// @영웅 레벨이 해당 수치 이상이면 노출(999면 전체보이기)
	[SerializeField]
	private int	_conditionCreatureId;	// @노출용 동료 아이디(0이면 전체보이기)
	[SerializeField]
	private int	_conditionCreatureLv;	// @노출용 동료 레벨
	[SerializeField]
	private byte	_conditionCreatureRank;	// @노출용 동료 등급(0이면 전체보이기)
	[SerializeField]
	private byte	_conditionEquipType;	// @노출용 장비 종류(0이면 전체보이기)
	[SerializeField]
	private byte	_conditionEquipQuality;	// @노출용 장비 등급(0이면 전체보이기)
	[SerializeField]
	private int	_conditionCountry;	// @노출용 국가 설정(0이면 전체)
	[SerializeField]
	private byte	_conditionPurchasecheckType;	// @유저 이력 조건 체크(0:사용안함 1:해당 상품ID를 구입한 적 없으면 표시 2:해당 상품ID를 구입한 적 있으면 표시)
	[SerializeField]
	private byte	_conditionPurchasecheckId;	// @지정된 이벤트 팝업을 이벤트 기간 중에 한 번이라도 확인했었는지 여부 조건(0:사용안함 1:설정된 상품 ID를 유저가 한번도 확인한 적이 없어야만 활성화 됩니다)
	[SerializeField]
	private byte	_conditionMonthlydelivery;	// @월간딜리버리 정기구독중인 유저 노출 조건(0: 사용안함, 1: 노출조건)


	public int		targetpopupId { get {return _targetpopupId; } set { _targetpopupId = value; } }
	public byte		showType { get {return _showType; } set { _showType = value; } }
	public int		showNum { get {return _showNum; } set { _showNum = value; } }
	public int		showDays { get {return _showDays; } set { _showDays = value; } }
	public int		showReshowrate { get {return _showReshowrate; } set { _showReshowrate = value; } }
	public byte		conditionArea { get {return _conditionArea; } set { _conditionArea = value; } }
	public byte		conditionDungeonchecktype { get {return _conditionDungeonchecktype; } set { _conditionDungeonchecktype = value; } }
	public int		conditionDungeonId { get {return _conditionDungeonId; } set { _conditionDungeonId = value; } }
	public int		conditionTotalcash { get {return _conditionTotalcash; } set { _conditionTotalcash = value; } }
	public int		conditionTotalcashMonth { get {return _conditionTotalcashMonth; } set { _conditionTotalcashMonth = value; } }
	public int		conditionLordLvOver { get {return _conditionLordLvOver; } set { _conditionLordLvOver = value; } }
	public int		conditionLordLvBelow { get {return _conditionLordLvBelow; } set { _conditionLordLvBelow = value; } }
	public int		conditionCreatureId { get {return _conditionCreatureId; } set { _conditionCreatureId = value; } }
	public int		conditionCreatureLv { get {return _conditionCreatureLv; } set { _conditionCreatureLv = value; } }
	public byte		conditionCreatureRank { get {return _conditionCreatureRank; } set { _conditionCreatureRank = value; } }
	public byte		conditionEquipType { get {return _conditionEquipType; } set { _conditionEquipType = value; } }
	public byte		conditionEquipQuality { get {return _conditionEquipQuality; } set { _conditionEquipQuality = value; } }
	public int		conditionCountry { get {return _conditionCountry; } set { _conditionCountry = value; } }
	public byte		conditionPurchasecheckType { get {return _conditionPurchasecheckType; } set { _conditionPurchasecheckType = value; } }
	public byte		conditionPurchasecheckId { get {return _conditionPurchasecheckId; } set { _conditionPurchasecheckId = value; } }
	public byte		conditionMonthlydelivery { get {return _conditionMonthlydelivery; } set { _conditionMonthlydelivery = value; } }


	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns with every field left as it was.
		if(reader==null||reader.IsRecordEmpty())return;
		targetpopupId	= reader.GetField<int>(0);
		// Byte columns such as this one must hold 0 to 255, because larger or negative values
		// cannot be converted to byte.
		showType	= reader.GetField<byte>(1);
		showNum	= reader.GetField<int>(2);
		showDays	= reader.GetField<int>(3);
		showReshowrate	= reader.GetField<int>(4);
		conditionArea	= reader.GetField<byte>(5);
		conditionDungeonchecktype	= reader.GetField<byte>(6);
		// The dungeon and companion ids go through DataFunc.ConvertHexU32 on the raw text, while
		// all other numeric columns use typed GetField.
		conditionDungeonId	= DataFunc.ConvertHexU32(reader.GetField(7));
		conditionTotalcash	= reader.GetField<int>(8);
		conditionTotalcashMonth	= reader.GetField<int>(9);
		conditionLordLvOver	= reader.GetField<int>(10);
		conditionLordLvBelow	= reader.GetField<int>(11);
		// This is the second of the two columns converted from raw text.
		conditionCreatureId	= DataFunc.ConvertHexU32(reader.GetField(12));
		conditionCreatureLv	= reader.GetField<int>(13);
		conditionCreatureRank	= reader.GetField<byte>(14);
		conditionEquipType	= reader.GetField<byte>(15);
		conditionEquipQuality	= reader.GetField<byte>(16);
		conditionCountry	= reader.GetField<int>(17);
		conditionPurchasecheckType	= reader.GetField<byte>(18);
		// Read as byte like the other flag columns, so only 0 to 255 fit.
		conditionPurchasecheckId	= reader.GetField<byte>(19);
		conditionMonthlydelivery	= reader.GetField<byte>(20);
	}

	/// <summary>
	/// Returns the field for a column number boxed as object; for example, 7 gives
	/// conditionDungeonId and 20 gives conditionMonthlydelivery. Numbers outside 0 to 20 return
	/// null, and boxed results should be compared with Equals or by ToString, not with ==.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return targetpopupId;
			case 1:	return showType;
			case 2:	return showNum;
			case 3:	return showDays;
			case 4:	return showReshowrate;
			case 5:	return conditionArea;
			case 6:	return conditionDungeonchecktype;
			case 7:	return conditionDungeonId;
			case 8:	return conditionTotalcash;
			case 9:	return conditionTotalcashMonth;
			case 10:	return conditionLordLvOver;
			case 11:	return conditionLordLvBelow;
			case 12:	return conditionCreatureId;
			case 13:	return conditionCreatureLv;
			case 14:	return conditionCreatureRank;
			case 15:	return conditionEquipType;
			case 16:	return conditionEquipQuality;
			case 17:	return conditionCountry;
			case 18:	return conditionPurchasecheckType;
			case 19:	return conditionPurchasecheckId;
			case 20:	return conditionMonthlydelivery;
		}
		return null;
	}

	/// <summary>
	/// Overwrites all 21 fields of other with this row's values, so other must not be null.
	/// </summary>
	public void CopyTo(PackageEventControl other)
	{
		other.targetpopupId	= targetpopupId;
		other.showType	= showType;
		other.showNum	= showNum;
		other.showDays	= showDays;
		other.showReshowrate	= showReshowrate;
		other.conditionArea	= conditionArea;
		other.conditionDungeonchecktype	= conditionDungeonchecktype;
		other.conditionDungeonId	= conditionDungeonId;
		other.conditionTotalcash	= conditionTotalcash;
		other.conditionTotalcashMonth	= conditionTotalcashMonth;
		other.conditionLordLvOver	= conditionLordLvOver;
		other.conditionLordLvBelow	= conditionLordLvBelow;
		other.conditionCreatureId	= conditionCreatureId;
		other.conditionCreatureLv	= conditionCreatureLv;
		other.conditionCreatureRank	= conditionCreatureRank;
		other.conditionEquipType	= conditionEquipType;
		other.conditionEquipQuality	= conditionEquipQuality;
		other.conditionCountry	= conditionCountry;
		other.conditionPurchasecheckType	= conditionPurchasecheckType;
		other.conditionPurchasecheckId	= conditionPurchasecheckId;
		other.conditionMonthlydelivery	= conditionMonthlydelivery;
	}
}
