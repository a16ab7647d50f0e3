/*
 * Holds one row of the event table. ReadData fills it from a CSV record by column position,
 * GetValueAtIndex returns the same columns by number for the manager's generic lookups, and CopyTo
 * copies a row into another instance. The i-constants give each field's column number. ReadData,
 * GetValueAtIndex and the constants all use one order, so adding or moving a column means changing
 * all three together.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class EventData
{
	/// <summary>
	/// These private fields carry SerializeField so Unity stores them with the manager asset; the
	/// public properties below only wrap them.
	/// </summary>
	[SerializeField] private int _eventCode;
	[SerializeField] private int _eventType;
	[SerializeField] private int _eventUsetype;
	[SerializeField] private string _startDate;
	[SerializeField] private string _endDate;
	[SerializeField] private string _coinImg;
	[SerializeField] private string _coocooImg;
	[SerializeField] private string _eventTitle;
	[SerializeField] private string _coinName;
	
	/// <summary>
	/// Column numbers for GetValueAtIndex and the manager lookups:
	/// EventDataManager.GetDataWithValue(EventData.iEventCode, 7) asks for the first row whose
	/// eventCode is 7.
	/// </summary>
	public const byte iEventCode = 0;
	public const byte iEventType = 1;
	public const byte iEventUsetype = 2;
	public const byte iStartDate = 3;
	public const byte iEndDate = 4;
	public const byte iCoinImg = 5;
	public const byte iCoocooImg = 6;
	public const byte iEventTitle = 7;
	public const byte iCoinName = 8;
	
	public int eventCode { get { return _eventCode; } set { _eventCode = value; } }
	public int eventType { get { return _eventType; } set { _eventType = value; } }
	public int eventUsetype { get { return _eventUsetype; } set { _eventUsetype = value; } }
	public string startDate { get { return _startDate; } set { _startDate = value; } }
	public string endDate { get { return _endDate; } set { _endDate = value; } }
	public string coinImg { get { return _coinImg; } set { _coinImg = value; } }
	public string coocooImg { get { return _coocooImg; } set { _coocooImg = value; } }
	public string eventTitle { get { return _eventTitle; } set { _eventTitle = value; } }
	public string coinName { get { return _coinName; } set { _coinName = value; } }
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves every field at its previous
		// value.
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		eventCode = reader.GetField<int>(0);
		eventType = reader.GetField<int>(1);
		eventUsetype = reader.GetField<int>(2);
		startDate = reader.GetField<string>(3);
		endDate = reader.GetField<string>(4);
		coinImg = reader.GetField<string>(5);
		coocooImg = reader.GetField<string>(6);
		eventTitle = reader.GetField<string>(7);
		coinName = reader.GetField<string>(8);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return eventCode;
		case 1:
			return eventType;
		case 2:
			return eventUsetype;
		case 3:
			return startDate;
		case 4:
			return endDate;
		case 5:
			return coinImg;
		case 6:
			return coocooImg;
		case 7:
			return eventTitle;
		case 8:
			return coinName;
		}
		
		return null;
	}
	
	public void CopyTo(EventData other)
	{
		other.eventCode = eventCode;
		other.eventType = eventType;
		other.eventUsetype = eventUsetype;
		other.startDate = startDate;
		other.endDate = endDate;
		other.coinImg = coinImg;
		other.coocooImg = coocooImg;
		other.eventTitle = eventTitle;
		other.coinName = coinName;
	}
}
