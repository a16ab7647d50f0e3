/*
 * Defines a serializable banned-string row for the English table with the columns id, text and
 * chat, read in that order from a CSV record. The i* constants, ReadData and GetValueAtIndex share
 * the column order 0 to 2, which the English manager's lookups use as field numbers.
 */
using UnityEngine;

[System.Serializable]
public class BannedStringTableEnglish 
{
	#region Const_Member

	public const byte iId = 0;
	public const byte iText = 1;
	public const byte iChat = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_id;
	[SerializeField]
	private string				_text;
	[SerializeField]
	private byte					_chat;
	#endregion // Variable_Member

	#region Property

	
	public int id 
	{
		get
		{
			return _id;
		}
		
		set
		{
			_id = value;
		}
	}
	
	public string text 
	{
		get
		{
			return _text;
		}
		
		set
		{
			_text = value;
		}
	}
	
	public byte chat 
	{
		get
		{
			return _chat;
		}
		
		set
		{
			_chat = value;
		}
	}
	#endregion // Property

	public  void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early and keeps the fields' previous values.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		id = reader.GetField<int>(0);
		text = reader.GetField<string>(1);
		chat = reader.GetField<byte>(2);
		
	}
	
	public object GetValueAtIndex(int index)
	{
		
		// Returns id and chat boxed as int and byte, the text as is, and null for any column
		// outside 0 to 2.
		switch(index)
		{
		case 0:
			return id;
		case 1:
			return text;
		case 2:
			return chat;
		default:
			return null;
		}
	}
	
	public void CopyTo(BannedStringTableEnglish other)
	{
		other.id = id;
		other.text = text;
		other.chat = chat;
	}
}
