/*
 * One row of an intimacy table for a creature, with three pairs of an intimacy value and a
 * dialogue string. ReadData fills it from a CSV record, GetValueAtIndex returns a column by
 * number, and CopyTo copies every field onto another row. All three use the same column order,
 * which alternates value and text after the creature id.
 */
using UnityEngine;

[System.Serializable]
public class IntimacyData
{
	public const byte iCreatureId = 0; //IT_CreatureID	
	[UnityEngine.SerializeField]
	private int _creatureId = default(int);	
	public int creatureId
	{
		get
		{
			return _creatureId;
		}
		set
		{
			_creatureId = value;
		}
	}
	
	public const byte iLoveC1 = 1; //친밀도_1	
	[UnityEngine.SerializeField]
	private int _loveC1 = default(int);	
	public int loveC1
	{
		get
		{
			return _loveC1;
		}
		set
		{
			_loveC1 = value;
		}
	}
	
	public const byte iDialogueC1 = 2; //IT_대화_성우_1	
	[UnityEngine.SerializeField]
	private string _dialogueC1 = default(string);	
	public string dialogueC1
	{
		get
		{
			return _dialogueC1;
		}
		set
		{
			_dialogueC1 = value;
		}
	}
	
	public const byte iLoveC2 = 3; //친밀도_2	
	[UnityEngine.SerializeField]
	private int _loveC2 = default(int);	
	public int loveC2
	{
		get
		{
			return _loveC2;
		}
		set
		{
			_loveC2 = value;
		}
	}
	
	public const byte iDialogueC2 = 4; //IT_대화_성우_2	
	[UnityEngine.SerializeField]
	private string _dialogueC2 = default(string);	
	public string dialogueC2
	{
		get
		{
			return _dialogueC2;
		}
		set
		{
			_dialogueC2 = value;
		}
	}
	
	public const byte iLoveC3 = 5; //친밀도_3	
	[UnityEngine.SerializeField]
	private int _loveC3 = default(int);	
	public int loveC3
	{
		get
		{
			return _loveC3;
		}
		set
		{
			_loveC3 = value;
		}
	}
	
	public const byte iDialogueC3 = 6; //IT_대화_성우_3	
	[UnityEngine.SerializeField]
	private string _dialogueC3 = default(string);	
	public string dialogueC3
	{
		get
		{
			return _dialogueC3;
		}
		set
		{
			_dialogueC3 = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		// The three intimacy values pass the raw field text through DataFunc.ConvertHexU32, like
		// the creature id, instead of a typed GetField call, so they follow that conversion's
		// rules.
		loveC1 = DataFunc.ConvertHexU32(reader.GetField(1));
		dialogueC1 = reader.GetField<string>(2);
		loveC2 = DataFunc.ConvertHexU32(reader.GetField(3));
		dialogueC2 = reader.GetField<string>(4);
		loveC3 = DataFunc.ConvertHexU32(reader.GetField(5));
		dialogueC3 = reader.GetField<string>(6);
	}
	
	/// <summary>
	/// Index 0 is the id, and the odd indexes 1, 3 and 5 are the intimacy values. The even indexes
	/// 2, 4 and 6 are the dialogue strings, and any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return creatureId;
		case 1 : return loveC1;
		case 2 : return dialogueC1;
		case 3 : return loveC2;
		case 4 : return dialogueC2;
		case 5 : return loveC3;
		case 6 : return dialogueC3;
		default : return null;
		}
	}
	
	/// <summary>
	/// other must not be null. Strings are assigned by reference, so both rows point at the same
	/// string objects.
	/// </summary>
	public void CopyTo(IntimacyData other)
	{
		other.creatureId = this.creatureId;	
		other.loveC1 = this.loveC1;	
		other.dialogueC1 = this.dialogueC1;	
		other.loveC2 = this.loveC2;	
		other.dialogueC2 = this.dialogueC2;	
		other.loveC3 = this.loveC3;	
		other.dialogueC3 = this.dialogueC3;	
	}
}
