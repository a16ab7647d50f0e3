/*
 * One row of a weight table: a byte key, an integer weight and a float multiplier. ReadData fills
 * it from a CSV record, and GetValueAtIndex returns a column by number.
 * LaboratoryCountWeightManager keeps all rows and finds one by weightIdx.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryCountWeight
{
	public const byte iWeightIdx = 0; //PP_CntRate_ID	
	[UnityEngine.SerializeField]
	private byte _weightIdx = default(byte);	
	public byte weightIdx
	{
		get
		{
			return _weightIdx;
		}
		set
		{
			_weightIdx = value;
		}
	}
	
	public const byte iWeight = 1; //PP_Weight	
	[UnityEngine.SerializeField]
	private int _weight = default(int);	
	public int weight
	{
		get
		{
			return _weight;
		}
		set
		{
			_weight = value;
		}
	}
	
	public const byte iMultiple = 2; //PP_Multiple	
	[UnityEngine.SerializeField]
	private float _multiple = default(float);	
	public float multiple
	{
		get
		{
			return _multiple;
		}
		set
		{
			_multiple = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		weightIdx = reader.GetField<byte>(0);
		weight = reader.GetField<int>(1);
		// The multiplier is parsed as a float by CsvHelper. GetValueAtIndex boxes it as a float,
		// so string matching on it depends on its ToString text.
		multiple = reader.GetField<float>(2);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return weightIdx;
		case 1 : return weight;
		case 2 : return multiple;
		default : return null;
		}
	}
	
	public void CopyTo(LaboratoryCountWeight other)
	{
		other.weightIdx = this.weightIdx;	
		other.weight = this.weight;	
		other.multiple = this.multiple;	
	}
}
