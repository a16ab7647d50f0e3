/*
 * Holds one row of popup settings read from CSV, readable again by column number through
 * GetValueAtIndex and copyable field by field into another OpenPopup. The i* constants give the
 * column numbers that ReadData and GetValueAtIndex both use.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class OpenPopup
{
	public const byte iPopupCondition = 0;
	public const byte iPopupTag = 1;
	public const byte iPopupTitle = 2;
	public const byte iPopupIcon = 3;
	public const byte iPopupDisc = 4;
	public const byte iPopupMove = 5;
	public const byte iPlace = 6;
	[SerializeField]
	private int	_popupCondition;	// @팝업 조건
	[SerializeField]
	private byte	_popupTag;	// @팝업 정보(0:일반 1:카드뽑기 2:탑승요원 3:일반(기간X))
	[SerializeField]
	private int	_popupTitle;	// @팝업 제목
	[SerializeField]
	private string	_popupIcon;	// @팝업 아이콘
	[SerializeField]
	private int	_popupDisc;	// @팝업 설명문
	[SerializeField]
	private int	_popupMove;	// @팝업 평가
	[SerializeField]
	private int	_place;	// @노출 위치


	public int		popupCondition { get {return _popupCondition; } set { _popupCondition = value; } }
	public byte		popupTag { get {return _popupTag; } set { _popupTag = value; } }
	public int		popupTitle { get {return _popupTitle; } set { _popupTitle = value; } }
	public string		popupIcon { get {return _popupIcon; } set { _popupIcon = value; } }
	public int		popupDisc { get {return _popupDisc; } set { _popupDisc = value; } }
	public int		popupMove { get {return _popupMove; } set { _popupMove = value; } }
	public int		place { get {return _place; } set { _place = value; } }


	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field unchanged.
		if(reader==null||reader.IsRecordEmpty())return;
		popupCondition	= reader.GetField<int>(0);
		popupTag	= reader.GetField<byte>(1);
		popupTitle	= reader.GetField<int>(2);
		popupIcon	= reader.GetField<string>(3);
		popupDisc	= reader.GetField<int>(4);
		popupMove	= reader.GetField<int>(5);
		// Only place, the last column, is read as text and converted with DataFunc.ConvertHexU32;
		// the other numbers use typed GetField.
		place	= DataFunc.ConvertHexU32(reader.GetField(6));
	}

	/// <summary>
	/// Column numbers 0 to 6 map in the same order as ReadData, and any other number returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return popupCondition;
			case 1:	return popupTag;
			case 2:	return popupTitle;
			case 3:	return popupIcon;
			case 4:	return popupDisc;
			case 5:	return popupMove;
			case 6:	return place;
		}
		return null;
	}

	/// <summary>
	/// other must not be null, since all seven fields are overwritten.
	/// </summary>
	public void CopyTo(OpenPopup other)
	{
		other.popupCondition	= popupCondition;
		other.popupTag	= popupTag;
		other.popupTitle	= popupTitle;
		other.popupIcon	= popupIcon;
		other.popupDisc	= popupDisc;
		other.popupMove	= popupMove;
		other.place	= place;
	}
}
