/*
 * Holds one row of a three-column table of int values, read from a CSV record. The byte constants
 * give each column's index in both ReadData and GetValueAtIndex.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialEquipSuccessProbability
{
    public const byte iMaterialEquipGrade = 0;
    public const byte iMaterialEquipQuality = 1;
    public const byte iNormalSuccess = 2;

    [SerializeField]
    private int _materialEquipGrade;
    [SerializeField]
    private int _materialEquipQuality;
    [SerializeField]
    private int _normalSuccess;
    
    public int materialEquipGrade
    {
        get
        {
            return _materialEquipGrade;
        }
        set
        {
            _materialEquipGrade = value;
        }
    }
    
    public int materialEquipQuality
    {
        get
        {
            return _materialEquipQuality;
        }
        set
        {
            _materialEquipQuality = value;
        }
    }
    
    public int normalSuccess
    {
        get
        {
            return _normalSuccess;
        }
        set
        {
            _normalSuccess = value;
        }
    }
    

    public void ReadData(CsvHelper.CsvReader reader)
    {
		// An empty record leaves every field at its current value, zero for a fresh row.
		if (null == reader || reader.IsRecordEmpty()) return;
		
		// Columns are read by position, so the CSV column order must match the constants.
		materialEquipGrade = reader.GetField<int>(0);
		materialEquipQuality = reader.GetField<int>(1);
		normalSuccess = reader.GetField<int>(2);
		
    }

    /// <summary>
    /// Boxes the field for the given column index, or returns null for any index outside 0 to 2.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
			    return materialEquipGrade;
            case 1:
			    return materialEquipQuality;
            case 2:
			    return normalSuccess;
            default:
                return null;
        }
    }

    public void CopyTo(MaterialEquipSuccessProbability other)
    {
		// Copies all three columns into other, which must not be null.
		other.materialEquipGrade = this.materialEquipGrade;
		other.materialEquipQuality = this.materialEquipQuality;
		other.normalSuccess = this.normalSuccess;
    }
}
