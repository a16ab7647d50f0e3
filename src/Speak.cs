/*
 * Holds one speech row for a creature: its number, a speak text and a voice name, read from a CSV
 * record by column positions 0 to 2. GetValueAtIndex returns the same fields by those positions,
 * and CopyTo copies all three onto another instance.
 */
using UnityEngine;

[System.Serializable]
public class Speak
{
	public	const	byte	iCreatureNo	= 0		;
	public	const	byte	iCreatureSpeak	= 1		;
	public	const	byte	iSpeakVoice	= 2		;

	[UnityEngine.SerializeField] private int _creatureNo;
	[UnityEngine.SerializeField] private string _creatureSpeak;
	[UnityEngine.SerializeField] private string _speakVoice;

	public int creatureNo
	{
		get { return _creatureNo; }
		set { _creatureNo = value; }
	}

	public string creatureSpeak
	{
		get { return _creatureSpeak; }
		set { _creatureSpeak = value; }
	}

	public string speakVoice
	{
		get { return _speakVoice; }
		set { _speakVoice = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns early on a null reader or empty record, which leaves the strings null on a new
		// instance.
		if(reader == null || reader.IsRecordEmpty())
			return;

		creatureNo = reader.GetField<int>(iCreatureNo);
		creatureSpeak = reader.GetField<string>(iCreatureSpeak);
		speakVoice = reader.GetField<string>(iSpeakVoice);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case	iCreatureNo:		return(creatureNo);
			case	iCreatureSpeak:		return(creatureSpeak);
			case	iSpeakVoice:		return(speakVoice);
		}

		return(null);
	}

	public void CopyTo (Speak other)
	{
		other.creatureNo = creatureNo;
		other.creatureSpeak = creatureSpeak;
		other.speakVoice = speakVoice;
	}
}
