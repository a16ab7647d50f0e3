/*
 * Holds one mission row built from a nine-column CSV record. ReadData fills the fields by column
 * position, and GetValueAtIndex returns them by the same index for the manager's value searches.
 * CopyTo copies every column into another row. The byte constants name each column's index.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionData
{
    /// <summary>
    /// These indexes must stay in step with the column order in ReadData and the cases in
    /// GetValueAtIndex.
    /// </summary>
    public const byte iMissionId = 0;
    public const byte iMissionType = 1;
    public const byte iMissionTarget = 2;
    public const byte iTargetNo = 3;
    public const byte iTurnlimit = 4;
    public const byte iMissionLevel = 5;
    public const byte iMissionDisc1 = 6;
    public const byte iMissionDisc2 = 7;
    public const byte iMissionDisc3 = 8;

    [SerializeField]
    private int _missionId;
    [SerializeField]
    private string _missionType;
    [SerializeField]
    private string _missionTarget;
    [SerializeField]
    private byte _targetNo;
    [SerializeField]
    private byte _turnlimit;
    [SerializeField]
    private int _missionLevel;
    [SerializeField]
    private int _missionDisc1;
    [SerializeField]
    private int _missionDisc2;
    [SerializeField]
    private int _missionDisc3;
    
    public int missionId
    {
        get
        {
            return _missionId;
        }
        set
        {
            _missionId = value;
        }
    }
    
    public string missionType
    {
        get
        {
            return _missionType;
        }
        set
        {
            _missionType = value;
        }
    }
    
    public string missionTarget
    {
        get
        {
            return _missionTarget;
        }
        set
        {
            _missionTarget = value;
        }
    }
    
    public byte targetNo
    {
        get
        {
            return _targetNo;
        }
        set
        {
            _targetNo = value;
        }
    }
    
    public byte turnlimit
    {
        get
        {
            return _turnlimit;
        }
        set
        {
            _turnlimit = value;
        }
    }
    
    public int missionLevel
    {
        get
        {
            return _missionLevel;
        }
        set
        {
            _missionLevel = value;
        }
    }
    
    public int missionDisc1
    {
        get
        {
            return _missionDisc1;
        }
        set
        {
            _missionDisc1 = value;
        }
    }
    
    public int missionDisc2
    {
        get
        {
            return _missionDisc2;
        }
        set
        {
            _missionDisc2 = value;
        }
    }
    
    public int missionDisc3
    {
        get
        {
            return _missionDisc3;
        }
        set
        {
            _missionDisc3 = value;
        }
    }

    public void ReadData(CsvHelper.CsvReader reader)
    {
		// An empty record returns early, so the row keeps its current values, zeros and nulls for
		// a fresh row.
		if (null == reader || reader.IsRecordEmpty()) return;
		
		// The id column is read as a raw string and converted by DataFunc.ConvertHexU32, not by a
		// typed GetField like the other columns.
		missionId = DataFunc.ConvertHexU32(reader.GetField(0));
		missionType = reader.GetField<string>(1);
		missionTarget = reader.GetField<string>(2);
		// Typed as byte to match the field, so values outside 0 to 255 cannot be stored.
		targetNo = reader.GetField<byte>(3);
		turnlimit = reader.GetField<byte>(4);
		missionLevel = reader.GetField<int>(5);
		missionDisc1 = reader.GetField<int>(6);
		missionDisc2 = reader.GetField<int>(7);
		missionDisc3 = reader.GetField<int>(8);
		
    }

    public object GetValueAtIndex(int index)
    {
        // Each field is boxed with its own type, byte for targetNo and turnlimit. Matching in the
        // manager uses ToString, so a byte 3 still matches an int 3 or "3".
        switch (index)
        {
            case 0:
                return missionId;
            case 1:
                return missionType;
            case 2:
                return missionTarget;
            case 3:
                return targetNo;
            case 4:
                return turnlimit;
            case 5:
                return missionLevel;
            case 6:
                return missionDisc1;
            case 7:
                return missionDisc2;
            case 8:
                return missionDisc3;
            default:
                // Any index outside 0 to 8 yields null.
                return null;
        }
    }

    public void CopyTo(MissionData other)
    {
		// Copies all nine columns; the string fields end up shared with this row, which is
		// harmless because strings are immutable.
		other.missionId = this.missionId;
		other.missionType = this.missionType;
		other.missionTarget = this.missionTarget;
		other.targetNo = this.targetNo;
		other.turnlimit = this.turnlimit;
		other.missionLevel = this.missionLevel;
		other.missionDisc1 = this.missionDisc1;
		other.missionDisc2 = this.missionDisc2;
		other.missionDisc3 = this.missionDisc3;
    }
}
