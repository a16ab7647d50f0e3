/*
 * Holds one CSV row of thirteen columns: a faceillust string followed by four groups, each an emo
 * string with a float x and a float y value. ReadData fills the fields by column position,
 * GetValueAtIndex returns a field by that same position, and CopyTo transfers every field to
 * another instance. The constants are therefore both the CSV column numbers and the numbers used
 * for lookups.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class FaceData
{
	/// <summary>
	/// Each group takes three consecutive columns: its string sits at 1, 4, 7 or 10, with x and y
	/// right after. For example, emo3 is column 7, emo3x is 8 and emo3y is 9.
	/// </summary>
	public const byte  iFaceillust = 0;
	public const byte        iEmo1 = 1;
	public const byte       iEmo1x = 2;
	public const byte       iEmo1y = 3;
	public const byte        iEmo2 = 4;
	public const byte       iEmo2x = 5;
	public const byte       iEmo2y = 6;
	public const byte        iEmo3 = 7;
	public const byte       iEmo3x = 8;
	public const byte       iEmo3y = 9;
	public const byte        iEmo4 = 10;
	public const byte       iEmo4x = 11;
	public const byte       iEmo4y = 12;

	/// <summary>
	/// Private fields carry SerializeField so Unity stores them in the asset; the properties only
	/// wrap them.
	/// </summary>
	[SerializeField]
	private string _faceillust;

	[SerializeField]
	private string _emo1;

	[SerializeField]
	private float _emo1x;

	[SerializeField]
	private float _emo1y;

	[SerializeField]
	private string _emo2;

	[SerializeField]
	private float _emo2x;

	[SerializeField]
	private float _emo2y;

	[SerializeField]
	private string _emo3;

	[SerializeField]
	private float _emo3x;

	[SerializeField]
	private float _emo3y;

	[SerializeField]
	private string _emo4;

	[SerializeField]
	private float _emo4x;

	[SerializeField]
	private float _emo4y;

	public string faceillust
	{
		get { return _faceillust; }
		set { _faceillust = value; }
	}

	public string emo1
	{
		get { return _emo1; }
		set { _emo1 = value; }
	}

	public float emo1x
	{
		get { return _emo1x; }
		set { _emo1x = value; }
	}

	public float emo1y
	{
		get { return _emo1y; }
		set { _emo1y = value; }
	}

	public string emo2
	{
		get { return _emo2; }
		set { _emo2 = value; }
	}

	public float emo2x
	{
		get { return _emo2x; }
		set { _emo2x = value; }
	}

	public float emo2y
	{
		get { return _emo2y; }
		set { _emo2y = value; }
	}

	public string emo3
	{
		get { return _emo3; }
		set { _emo3 = value; }
	}

	public float emo3x
	{
		get { return _emo3x; }
		set { _emo3x = value; }
	}

	public float emo3y
	{
		get { return _emo3y; }
		set { _emo3y = value; }
	}

	public string emo4
	{
		get { return _emo4; }
		set { _emo4 = value; }
	}

	public float emo4x
	{
		get { return _emo4x; }
		set { _emo4x = value; }
	}

	public float emo4y
	{
		get { return _emo4y; }
		set { _emo4y = value; }
	}

	/// <summary>
	/// Does nothing for a null reader or an empty record, so the previous values stay in place.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		faceillust = reader.GetField<string>(iFaceillust);
		emo1 = reader.GetField<string>(iEmo1);
		// The x and y cells must parse as floats. A failing cell ends the read with the fields
		// before it already assigned.
		emo1x = reader.GetField<float>(iEmo1x);
		emo1y = reader.GetField<float>(iEmo1y);
		emo2 = reader.GetField<string>(iEmo2);
		emo2x = reader.GetField<float>(iEmo2x);
		emo2y = reader.GetField<float>(iEmo2y);
		emo3 = reader.GetField<string>(iEmo3);
		emo3x = reader.GetField<float>(iEmo3x);
		emo3y = reader.GetField<float>(iEmo3y);
		emo4 = reader.GetField<string>(iEmo4);
		emo4x = reader.GetField<float>(iEmo4x);
		emo4y = reader.GetField<float>(iEmo4y);
	}

	/// <summary>
	/// Returns a string or a boxed float for positions 0 to 12, and null for any other position.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case iFaceillust: return faceillust;
			case iEmo1: return emo1;
			case iEmo1x: return emo1x;
			case iEmo1y: return emo1y;
			case iEmo2: return emo2;
			case iEmo2x: return emo2x;
			case iEmo2y: return emo2y;
			case iEmo3: return emo3;
			case iEmo3x: return emo3x;
			case iEmo3y: return emo3y;
			case iEmo4: return emo4;
			case iEmo4x: return emo4x;
			case iEmo4y: return emo4y;
			default: return null;
		}
	}

	/// <summary>
	/// String fields end up shared by reference, which cannot cause changes to leak between
	/// instances because strings are immutable. other must not be null.
	/// </summary>
	public void CopyTo(FaceData other)
	{
		other.faceillust = faceillust;
		other.emo1 = emo1;
		other.emo1x = emo1x;
		other.emo1y = emo1y;
		other.emo2 = emo2;
		other.emo2x = emo2x;
		other.emo2y = emo2y;
		other.emo3 = emo3;
		other.emo3x = emo3x;
		other.emo3y = emo3y;
		other.emo4 = emo4;
		other.emo4x = emo4x;
		other.emo4y = emo4y;
	}
}
