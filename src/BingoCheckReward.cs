/*
 * Holds one row of the bingo check reward table. ReadData fills the six private fields from the
 * current CSV record by fixed column position, and the public properties expose them.
 * GetValueAtIndex returns a field by that same position, so a manager can search rows by column
 * number. CopyTo duplicates a row into another existing instance.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BingoCheckReward
{
    /// <summary>
    /// These are the column positions shared by ReadData and GetValueAtIndex. Changing one without
    /// changing both method bodies and the CSV layout breaks lookups by column number.
    /// </summary>
    public const byte iEventCode = 0;
    public const byte iEventLevel = 1;
    public const byte iWeightValue = 2;
    public const byte iRewardType = 3;
    public const byte iRewardValue01 = 4;
    public const byte iRewardValue02 = 5;

    [SerializeField]
    private int _eventCode;
    [SerializeField]
    private byte _eventLevel;
    [SerializeField]
    private int _weightValue;
    [SerializeField]
    private byte _rewardType;
    [SerializeField]
    private int _rewardValue01;
    [SerializeField]
    private int _rewardValue02;

    public int eventCode
    {
        get 
        {
            return _eventCode;
        }
        set
        {
            _eventCode = value;
        }
    }
    public byte eventLevel
    {
        get 
        {
            return _eventLevel;
        }
        set
        {
            _eventLevel = value;
        }
    }
    public int weightValue
    {
        get 
        {
            return _weightValue;
        }
        set
        {
            _weightValue = value;
        }
    }
    public byte rewardType
    {
        get 
        {
            return _rewardType;
        }
        set
        {
            _rewardType = value;
        }
    }
    public int rewardValue01
    {
        get 
        {
            return _rewardValue01;
        }
        set
        {
            _rewardValue01 = value;
        }
    }
    public int rewardValue02
    {
        get 
        {
            return _rewardValue02;
        }
        set
        {
            _rewardValue02 = value;
        }
    }
    /// <summary>
    /// A null reader or an empty record leaves every field untouched, so a reused instance keeps
    /// its previous row. Byte columns fail CsvHelper's conversion for values outside 0 to 255.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _eventCode = reader.GetField<int>(0);
        _eventLevel = reader.GetField<byte>(1);
        _weightValue = reader.GetField<int>(2);
        _rewardType = reader.GetField<byte>(3);
        // Column 4 is passed as raw text to DataFunc.ConvertHexU32 instead of being read with a
        // typed GetField<int>, so its CSV format is handled apart from the other int columns.
        _rewardValue01 = DataFunc.ConvertHexU32(reader.GetField(4));
        _rewardValue02 = reader.GetField<int>(5);
    }
    /// <summary>
    /// Values come back boxed, so the managers compare them through ToString. An index outside 0 to
    /// 5 yields null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return _eventCode;
            case 1:
                return _eventLevel;
            case 2:
                return _weightValue;
            case 3:
                return _rewardType;
            case 4:
                return _rewardValue01;
            case 5:
                return _rewardValue02;
            default:
                {
                    return null;
                }
        }
    }
    public void CopyTo(BingoCheckReward other)
    {
        other._eventCode = this._eventCode;
        other._eventLevel = this._eventLevel;
        other._weightValue = this._weightValue;
        other._rewardType = this._rewardType;
        other._rewardValue01 = this._rewardValue01;
        other._rewardValue02 = this._rewardValue02;
    }
}
