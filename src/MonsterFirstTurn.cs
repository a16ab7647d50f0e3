/*
 * Holds a one-column row whose only field, dgId, is read from a CSV record and exposed by index 0.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterFirstTurn
{
    public const byte iDgId = 0;

    [SerializeField]
    private int _dgId;
    
    public int dgId
    {
        get
        {
            return _dgId;
        }
        set
        {
            _dgId = value;
        }
    }

    public void ReadData(CsvHelper.CsvReader reader)
    {
		if (null == reader || reader.IsRecordEmpty()) return;
		
		// The id is converted from the raw field string by DataFunc.ConvertHexU32; an empty record
		// leaves dgId unchanged.
		dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
			    return dgId;
            default:
                return null;
        }
    }

    public void CopyTo(MonsterFirstTurn other)
    {
		other.dgId = this.dgId;
    }
}
