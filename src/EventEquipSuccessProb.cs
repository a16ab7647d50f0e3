/*
 * Holds one row of the event equipment success table: a base enchant level, an event code, five
 * probabilities and five coin costs. ReadData fills the row from a CSV record by column position,
 * GetValueAtIndex returns the same columns by number for the manager's lookups, and CopyTo copies
 * the row into another instance. The i-constants, ReadData and GetValueAtIndex share one column
 * order, so a column change has to be made in all three.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class EventEquipSuccessProb
{
	/// <summary>
	/// Stored as a byte, so this column holds only 0 to 255.
	/// </summary>
	[SerializeField] private byte _baseEquipEnchant;
	[SerializeField] private int _eventCode;
	/// <summary>
	/// Probabilities fill columns 2 to 6 and coin costs fill columns 7 to 11, both in suffix order,
	/// so eventProb3 is column 4 and coinCost3 is column 9.
	/// </summary>
	[SerializeField] private float _eventProb1;
	[SerializeField] private float _eventProb2;
	[SerializeField] private float _eventProb3;
	[SerializeField] private float _eventProb4;
	[SerializeField] private float _eventProb5;
	[SerializeField] private int _coinCost1;
	[SerializeField] private int _coinCost2;
	[SerializeField] private int _coinCost3;
	[SerializeField] private int _coinCost4;
	[SerializeField] private int _coinCost5;
	
	public const byte iBaseEquipEnchant = 0;
	public const byte iEventCode = 1;
	public const byte iEventProb1 = 2;
	public const byte iEventProb2 = 3;
	public const byte iEventProb3 = 4;
	public const byte iEventProb4 = 5;
	public const byte iEventProb5 = 6;
	public const byte iCoinCost1 = 7;
	public const byte iCoinCost2 = 8;
	public const byte iCoinCost3 = 9;
	public const byte iCoinCost4 = 10;
	public const byte iCoinCost5 = 11;
	
	public byte baseEquipEnchant { get { return _baseEquipEnchant; } set { _baseEquipEnchant = value; } }
	public int eventCode { get { return _eventCode; } set { _eventCode = value; } }
	public float eventProb1 { get { return _eventProb1; } set { _eventProb1 = value; } }
	public float eventProb2 { get { return _eventProb2; } set { _eventProb2 = value; } }
	public float eventProb3 { get { return _eventProb3; } set { _eventProb3 = value; } }
	public float eventProb4 { get { return _eventProb4; } set { _eventProb4 = value; } }
	public float eventProb5 { get { return _eventProb5; } set { _eventProb5 = value; } }
	public int coinCost1 { get { return _coinCost1; } set { _coinCost1 = value; } }
	public int coinCost2 { get { return _coinCost2; } set { _coinCost2 = value; } }
	public int coinCost3 { get { return _coinCost3; } set { _coinCost3 = value; } }
	public int coinCost4 { get { return _coinCost4; } set { _coinCost4 = value; } }
	public int coinCost5 { get { return _coinCost5; } set { _coinCost5 = value; } }
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves the fields as they were.
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		baseEquipEnchant = reader.GetField<byte>(0);
		eventCode = reader.GetField<int>(1);
		eventProb1 = reader.GetField<float>(2);
		eventProb2 = reader.GetField<float>(3);
		eventProb3 = reader.GetField<float>(4);
		eventProb4 = reader.GetField<float>(5);
		eventProb5 = reader.GetField<float>(6);
		coinCost1 = reader.GetField<int>(7);
		coinCost2 = reader.GetField<int>(8);
		coinCost3 = reader.GetField<int>(9);
		coinCost4 = reader.GetField<int>(10);
		coinCost5 = reader.GetField<int>(11);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			// Returned boxed as a byte. The manager compares by text, so a lookup with the int 3
			// still matches a row whose byte is 3, because both print as "3".
			return baseEquipEnchant;
		case 1:
			return eventCode;
		case 2:
			return eventProb1;
		case 3:
			return eventProb2;
		case 4:
			return eventProb3;
		case 5:
			return eventProb4;
		case 6:
			return eventProb5;
		case 7:
			return coinCost1;
		case 8:
			return coinCost2;
		case 9:
			return coinCost3;
		case 10:
			return coinCost4;
		case 11:
			return coinCost5;
		}
		
		// Indices outside 0 to 11 give null.
		return null;
	}
	
	public void CopyTo(EventEquipSuccessProb other)
	{
		other.baseEquipEnchant = baseEquipEnchant;
		other.eventCode = eventCode;
		other.eventProb1 = eventProb1;
		other.eventProb2 = eventProb2;
		other.eventProb3 = eventProb3;
		other.eventProb4 = eventProb4;
		other.eventProb5 = eventProb5;
		other.coinCost1 = coinCost1;
		other.coinCost2 = coinCost2;
		other.coinCost3 = coinCost3;
		other.coinCost4 = coinCost4;
		other.coinCost5 = coinCost5;
	}
}
