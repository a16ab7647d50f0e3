/*
 * Holds one row of a two-column table read from CSV. ReadData fills both byte fields by column
 * position, GetValueAtIndex returns a field by that same position for generic lookups, and CopyTo
 * duplicates a row into another instance.
 */
using System;

using UnityEngine;
using CsvHelper;

[Serializable]
public class DivertQuality
{
	public const byte iiDivertQuality = 0;
	public const byte iDivertResultQuality = 1;

	[SerializeField]
	private byte _divertQuality;
	[SerializeField]
	private byte _divertResultQuality;

	public DivertQuality(){
		
	}

	public byte divertQuality
	{
		get { return this._divertQuality; }
		set { this._divertQuality = value; }
	}

	public byte divertResultQuality
	{
		get { return this._divertResultQuality; }
		set { this._divertResultQuality = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		this.divertQuality = reader.GetField<byte>(0);
		this.divertResultQuality = reader.GetField<byte>(1);
	}

	/// <summary>
	/// Boxes the field whose column number is given, 0 or 1; any other index yields null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case (int)iiDivertQuality: return this.divertQuality;
			case (int)iDivertResultQuality: return this.divertResultQuality;
		}
		return null;
	}

	public void CopyTo(DivertQuality other)
	{
		other.divertQuality = this.divertQuality;
		other.divertResultQuality = this.divertResultQuality;
	}
}
