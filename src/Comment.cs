/*
 * Holds one row of a comment table with four columns: an int number, a comment string, an int face
 * number and a voice string. ReadData fills them from a CsvHelper record by position, and
 * GetValueAtIndex returns them by the same positions.
 */
using UnityEngine;
using System;

[Serializable]
public class Comment
{
	public const byte iCreatureNo = 0;
	public const byte iCreatureComment = 1;
	public const byte iCreatureFace = 2;
	public const byte iCommentVoice = 3;
	
	[SerializeField]	private int _creatureNo;
	[SerializeField]	private string _creatureComment;
	[SerializeField]	private int _creatureFace;
	[SerializeField]	private string _commentVoice;
	
	public int creatureNo { get { return _creatureNo; } set { _creatureNo = value; } }
	public string creatureComment { get { return _creatureComment; } set { _creatureComment = value; } }
	public int creatureFace { get { return _creatureFace; } set { _creatureFace = value; } }
	public string commentVoice { get { return _commentVoice; } set { _commentVoice = value; } }

	
	/// <summary>
	/// Columns 1 and 3 are read as strings without conversion. A null reader or an empty record
	/// leaves all four values unchanged.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader){
		if(reader == null || reader.IsRecordEmpty()) return;

		creatureNo = reader.GetField<int>(0);
		creatureComment = reader.GetField<string>(1);
		creatureFace = reader.GetField<int>(2);
		commentVoice = reader.GetField<string>(3);
	}

	public object GetValueAtIndex(int index){
		switch(index){
			case 0: return creatureNo;
			case 1: return creatureComment;
			case 2: return creatureFace;
			case 3: return commentVoice;
		}
		return null;
	}
	
	/// <summary>
	/// other ends up holding the same string instances, which cannot be modified in place.
	/// </summary>
	public void CopyTo(Comment other){
		other.creatureNo = creatureNo;
		other.creatureComment = creatureComment;
		other.creatureFace = creatureFace;
		other.commentVoice = commentVoice;
	}
	
}
