/*
 * Holds one CSV row of seventeen columns: a gene id, a gene name and fifteen integer weight
 * values. ReadData fills the fields by column position, and GetValueAtIndex returns a field by the
 * same position so a manager can search on any column. CopyTo transfers all fields to another
 * instance. The constants are the shared column numbers for both reading and lookup, so changing
 * one affects both.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GeneReward
{
	public const byte         iGeneId = 0;
	public const byte        iGeneName = 1;
	/// <summary>
	/// weightN sits at column N + 1, so weight1 is column 2 and weight15 is column 16.
	/// </summary>
	public const byte        iWeight1 = 2;
	public const byte        iWeight2 = 3;
	public const byte        iWeight3 = 4;
	public const byte        iWeight4 = 5;
	public const byte        iWeight5 = 6;
	public const byte        iWeight6 = 7;
	public const byte        iWeight7 = 8;
	public const byte        iWeight8 = 9;
	public const byte        iWeight9 = 10;
	public const byte       iWeight10 = 11;
	public const byte       iWeight11 = 12;
	public const byte       iWeight12 = 13;
	public const byte       iWeight13 = 14;
	public const byte       iWeight14 = 15;
	public const byte       iWeight15 = 16;
	
	/// <summary>
	/// Private fields carry SerializeField so Unity stores them in the asset; the properties below
	/// are plain wrappers.
	/// </summary>
	[SerializeField]
	private int _geneId;
	
	[SerializeField]
	private string _geneName;
	
	[SerializeField]
	private int _weight1;
	
	[SerializeField]
	private int _weight2;
	
	[SerializeField]
	private int _weight3;
	
	[SerializeField]
	private int _weight4;
	
	[SerializeField]
	private int _weight5;
	
	[SerializeField]
	private int _weight6;
	
	[SerializeField]
	private int _weight7;
	
	[SerializeField]
	private int _weight8;
	
	[SerializeField]
	private int _weight9;
	
	[SerializeField]
	private int _weight10;
	
	[SerializeField]
	private int _weight11;
	
	[SerializeField]
	private int _weight12;
	
	[SerializeField]
	private int _weight13;
	
	[SerializeField]
	private int _weight14;
	
	[SerializeField]
	private int _weight15;
	
	public int geneId
	{
		get { return _geneId; }
		set { _geneId = value; }
	}
	
	public string geneName
	{
		get { return _geneName; }
		set { _geneName = value; }
	}
	
	public int weight1
	{
		get { return _weight1; }
		set { _weight1 = value; }
	}
	
	public int weight2
	{
		get { return _weight2; }
		set { _weight2 = value; }
	}
	
	public int weight3
	{
		get { return _weight3; }
		set { _weight3 = value; }
	}
	
	public int weight4
	{
		get { return _weight4; }
		set { _weight4 = value; }
	}
	
	public int weight5
	{
		get { return _weight5; }
		set { _weight5 = value; }
	}
	
	public int weight6
	{
		get { return _weight6; }
		set { _weight6 = value; }
	}
	
	public int weight7
	{
		get { return _weight7; }
		set { _weight7 = value; }
	}
	
	public int weight8
	{
		get { return _weight8; }
		set { _weight8 = value; }
	}
	
	public int weight9
	{
		get { return _weight9; }
		set { _weight9 = value; }
	}
	
	public int weight10
	{
		get { return _weight10; }
		set { _weight10 = value; }
	}
	
	public int weight11
	{
		get { return _weight11; }
		set { _weight11 = value; }
	}
	
	public int weight12
	{
		get { return _weight12; }
		set { _weight12 = value; }
	}
	
	public int weight13
	{
		get { return _weight13; }
		set { _weight13 = value; }
	}
	
	public int weight14
	{
		get { return _weight14; }
		set { _weight14 = value; }
	}
	
	public int weight15
	{
		get { return _weight15; }
		set { _weight15 = value; }
	}
	
	/// <summary>
	/// Does nothing for a null reader or an empty record, leaving the earlier values untouched.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		
		// The gene id is fetched as raw text and converted by DataFunc.ConvertHexU32, while the
		// name is taken as a plain string.
		geneId = DataFunc.ConvertHexU32(reader.GetField(iGeneId));
		geneName = reader.GetField<string>(iGeneName);
		// Each weight cell must parse as an int. A failing cell ends the read with the fields
		// before it already set, and the fields after it keep their old values.
		weight1 = reader.GetField<int>(iWeight1);
		weight2 = reader.GetField<int>(iWeight2);
		weight3 = reader.GetField<int>(iWeight3);
		weight4 = reader.GetField<int>(iWeight4);
		weight5 = reader.GetField<int>(iWeight5);
		weight6 = reader.GetField<int>(iWeight6);
		weight7 = reader.GetField<int>(iWeight7);
		weight8 = reader.GetField<int>(iWeight8);
		weight9 = reader.GetField<int>(iWeight9);
		weight10 = reader.GetField<int>(iWeight10);
		weight11 = reader.GetField<int>(iWeight11);
		weight12 = reader.GetField<int>(iWeight12);
		weight13 = reader.GetField<int>(iWeight13);
		weight14 = reader.GetField<int>(iWeight14);
		weight15 = reader.GetField<int>(iWeight15);
	}
	
	/// <summary>
	/// Returns the name string or a boxed int for positions 0 to 16, and null for anything else.
	/// Callers that call ToString on the result must handle that null case and a null name.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case iGeneId: return geneId;
			case iGeneName: return geneName;
			case iWeight1: return weight1;
			case iWeight2: return weight2;
			case iWeight3: return weight3;
			case iWeight4: return weight4;
			case iWeight5: return weight5;
			case iWeight6: return weight6;
			case iWeight7: return weight7;
			case iWeight8: return weight8;
			case iWeight9: return weight9;
			case iWeight10: return weight10;
			case iWeight11: return weight11;
			case iWeight12: return weight12;
			case iWeight13: return weight13;
			case iWeight14: return weight14;
			case iWeight15: return weight15;
			default: return null;
		}
	}
	
	/// <summary>
	/// Copies all seventeen fields into other, which must not be null; the name string is shared by
	/// reference.
	/// </summary>
	public void CopyTo(GeneReward other)
	{
		other.geneId = geneId;
		other.geneName = geneName;
		other.weight1 = weight1;
		other.weight2 = weight2;
		other.weight3 = weight3;
		other.weight4 = weight4;
		other.weight5 = weight5;
		other.weight6 = weight6;
		other.weight7 = weight7;
		other.weight8 = weight8;
		other.weight9 = weight9;
		other.weight10 = weight10;
		other.weight11 = weight11;
		other.weight12 = weight12;
		other.weight13 = weight13;
		other.weight14 = weight14;
		other.weight15 = weight15;
	}
}
