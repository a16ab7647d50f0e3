/*
 * One row of a voice table: a creature number, a voice type and two voice strings. ReadData fills
 * it from a CSV record, and GetValueAtIndex returns a column by number, with null for any other
 * index. CopyTo copies all four fields.
 */
using UnityEngine;

[System.Serializable]
public class JPVoiceTable
{
	public const byte iCreatureNo = 0; //IT_CreatureID	
	[UnityEngine.SerializeField]
	private int _creatureNo = default(int);	
	public int creatureNo
	{
		get
		{
			return _creatureNo;
		}
		set
		{
			_creatureNo = value;
		}
	}
	
	public const byte iVoiceType = 1; //PP_Voice_Type	
	[UnityEngine.SerializeField]
	private byte _voiceType = default(byte);	
	public byte voiceType
	{
		get
		{
			return _voiceType;
		}
		set
		{
			_voiceType = value;
		}
	}
	
	public const byte iSpeakVoice1 = 2; //PP_SpeakVoice_1	
	[UnityEngine.SerializeField]
	private string _speakVoice1 = default(string);	
	public string speakVoice1
	{
		get
		{
			return _speakVoice1;
		}
		set
		{
			_speakVoice1 = value;
		}
	}
	
	public const byte iSpeakVoice2 = 3; //PP_SpeakVoice_2	
	[UnityEngine.SerializeField]
	private string _speakVoice2 = default(string);	
	public string speakVoice2
	{
		get
		{
			return _speakVoice2;
		}
		set
		{
			_speakVoice2 = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		// This column shares its label with the creature id in IntimacyData. Here the creature
		// number is parsed as a plain int by CsvHelper, not through DataFunc.ConvertHexU32.
		creatureNo = reader.GetField<int>(0);
		voiceType = reader.GetField<byte>(1);
		speakVoice1 = reader.GetField<string>(2);
		speakVoice2 = reader.GetField<string>(3);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return creatureNo;
		case 1 : return voiceType;
		case 2 : return speakVoice1;
		case 3 : return speakVoice2;
		default : return null;
		}
	}
	
	public void CopyTo(JPVoiceTable other)
	{
		other.creatureNo = this.creatureNo;	
		other.voiceType = this.voiceType;	
		other.speakVoice1 = this.speakVoice1;	
		other.speakVoice2 = this.speakVoice2;	
	}
}
