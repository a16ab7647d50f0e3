/*
 * Holds one row of a cooperation grade table: a byte grade with float attack and defence values.
 * ReadData fills them from CSV by position, and GetValueAtIndex returns them by the same
 * positions.
 */
using UnityEngine;
using System;

[Serializable]
public class CooperationGrade
{
	public const byte iiCooperationGrade = 0;
	public const byte iCooperationGradeAttack = 1;
	public const byte iCooperationGradeDefence = 2;
	
	[SerializeField]	private byte _cooperationGrade;
	[SerializeField]	private float _cooperationGradeAttack;
	[SerializeField]	private float _cooperationGradeDefence;
	
	public byte cooperationGrade { get { return _cooperationGrade; } set { _cooperationGrade = value; } }
	public float cooperationGradeAttack { get { return _cooperationGradeAttack; } set { _cooperationGradeAttack = value; } }
	public float cooperationGradeDefence { get { return _cooperationGradeDefence; } set { _cooperationGradeDefence = value; } }

	
	/// <summary>
	/// Column 0 is read as byte and columns 1 and 2 as float, so a grade above 255 or a non-numeric
	/// value fails conversion. A null reader or an empty record leaves the row as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader){
		if(reader == null || reader.IsRecordEmpty()) return;

		cooperationGrade = reader.GetField<byte>(0);
		cooperationGradeAttack = reader.GetField<float>(1);
		cooperationGradeDefence = reader.GetField<float>(2);
	}

	public object GetValueAtIndex(int index){
		switch(index){
			case 0: return cooperationGrade;
			case 1: return cooperationGradeAttack;
			case 2: return cooperationGradeDefence;
		}
		return null;
	}
	
	public void CopyTo(CooperationGrade other){
		other.cooperationGrade = cooperationGrade;
		other.cooperationGradeAttack = cooperationGradeAttack;
		other.cooperationGradeDefence = cooperationGradeDefence;
	}
	
}
