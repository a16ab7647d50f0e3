/*
 * One row of a cost table keyed by a source type and a source id, giving the item spent and the
 * cost amount. ReadData fills it from a CSV record by column position, and GetValueAtIndex returns
 * a column by number. CopyTo copies every field onto another row.
 */
using UnityEngine;

[System.Serializable]
public class JPDivertCost
{
	public const byte iSourceType = 0; //PP_SourceTpe	
	[UnityEngine.SerializeField]
	private byte _sourceType = default(byte);	
	public byte sourceType
	{
		get
		{
			return _sourceType;
		}
		set
		{
			_sourceType = value;
		}
	}
	
	public const byte iSourceId = 1; //PP_SourceId	
	[UnityEngine.SerializeField]
	private int _sourceId = default(int);	
	public int sourceId
	{
		get
		{
			return _sourceId;
		}
		set
		{
			_sourceId = value;
		}
	}
	
	public const byte iDivertCostItem = 2; //Divert_Use_Item	
	[UnityEngine.SerializeField]
	private int _divertCostItem = default(int);	
	public int divertCostItem
	{
		get
		{
			return _divertCostItem;
		}
		set
		{
			_divertCostItem = value;
		}
	}
	
	public const byte iDivertCost = 3; //Divert or Blind Cost	
	[UnityEngine.SerializeField]
	private int _divertCost = default(int);	
	public int divertCost
	{
		get
		{
			return _divertCost;
		}
		set
		{
			_divertCost = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		// sourceType is a byte column, so CsvHelper fails the read for text outside 0–255.
		sourceType = reader.GetField<byte>(0);
		// The source id and the cost item are converted from raw text by DataFunc.ConvertHexU32,
		// while the cost itself is parsed as a plain int by CsvHelper.
		sourceId = DataFunc.ConvertHexU32(reader.GetField(1));
		divertCostItem = DataFunc.ConvertHexU32(reader.GetField(2));
		divertCost = reader.GetField<int>(3);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return sourceType;
		case 1 : return sourceId;
		case 2 : return divertCostItem;
		case 3 : return divertCost;
		default : return null;
		}
	}
	
	public void CopyTo(JPDivertCost other)
	{
		other.sourceType = this.sourceType;	
		other.sourceId = this.sourceId;	
		other.divertCostItem = this.divertCostItem;	
		other.divertCost = this.divertCost;	
	}
}
