/*
 * Holds one row of the expedition creature string table: a creatureId, four text columns and their
 * four Voice counterparts. ReadData fills the row from a CSV record by column position,
 * GetValueAtIndex exposes the same columns by number for the manager's lookups, and CopyTo copies
 * a row into another instance. The i-constants, ReadData and GetValueAtIndex share one order.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class ExpeditionCreatureString
{
	[SerializeField] private int _creatureId;
	[SerializeField] private string _herolevelup;
	[SerializeField] private string _lordlevelup;
	[SerializeField] private string _getitem;
	[SerializeField] private string _fail;
	/// <summary>
	/// The Voice columns follow the text columns in the same order, so each sits four columns after
	/// its text: herolevelup is column 1 and herolevelupVoice is column 5.
	/// </summary>
	[SerializeField] private string _herolevelupVoice;
	[SerializeField] private string _lordlevelupVoice;
	[SerializeField] private string _getitemVoice;
	[SerializeField] private string _failVoice;
	
	public const byte iCreatureId = 0;
	public const byte iHerolevelup = 1;
	public const byte iLordlevelup = 2;
	public const byte iGetitem = 3;
	public const byte iFail = 4;
	public const byte iHerolevelupVoice = 5;
	public const byte iLordlevelupVoice = 6;
	public const byte iGetitemVoice = 7;
	public const byte iFailVoice = 8;
	
	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public string herolevelup { get { return _herolevelup; } set { _herolevelup = value; } }
	public string lordlevelup { get { return _lordlevelup; } set { _lordlevelup = value; } }
	public string getitem { get { return _getitem; } set { _getitem = value; } }
	public string fail { get { return _fail; } set { _fail = value; } }
	public string herolevelupVoice { get { return _herolevelupVoice; } set { _herolevelupVoice = value; } }
	public string lordlevelupVoice { get { return _lordlevelupVoice; } set { _lordlevelupVoice = value; } }
	public string getitemVoice { get { return _getitemVoice; } set { _getitemVoice = value; } }
	public string failVoice { get { return _failVoice; } set { _failVoice = value; } }
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field as it was.
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		// creatureId is read as raw text and converted by DataFunc.ConvertHexU32; the string
		// columns are taken as they are.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		herolevelup = reader.GetField<string>(1);
		lordlevelup = reader.GetField<string>(2);
		getitem = reader.GetField<string>(3);
		fail = reader.GetField<string>(4);
		herolevelupVoice = reader.GetField<string>(5);
		lordlevelupVoice = reader.GetField<string>(6);
		getitemVoice = reader.GetField<string>(7);
		failVoice = reader.GetField<string>(8);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return creatureId;
		case 1:
			return herolevelup;
		case 2:
			return lordlevelup;
		case 3:
			return getitem;
		case 4:
			return fail;
		case 5:
			return herolevelupVoice;
		case 6:
			return lordlevelupVoice;
		case 7:
			return getitemVoice;
		case 8:
			return failVoice;
		}
		
		// Indices outside 0 to 8 give null. String columns can also return null, and the manager's
		// lookups skip those.
		return null;
	}
	
	public void CopyTo(ExpeditionCreatureString other)
	{
		other.creatureId = creatureId;
		other.herolevelup = herolevelup;
		other.lordlevelup = lordlevelup;
		other.getitem = getitem;
		other.fail = fail;
		other.herolevelupVoice = herolevelupVoice;
		other.lordlevelupVoice = lordlevelupVoice;
		other.getitemVoice = getitemVoice;
		other.failVoice = failVoice;
	}
}
