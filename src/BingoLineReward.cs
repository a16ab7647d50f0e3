/*
 * Holds one row of the bingo line reward table, keyed by a rewardId in column 0 and tied to an
 * event code, level and line number. ReadData fills the seven private fields from the current CSV
 * record by fixed position. GetValueAtIndex returns them by the same position for column searches,
 * and CopyTo overwrites another instance. BingoLineRewardManager.GetData looks rows up by
 * rewardId.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BingoLineReward
{
    /// <summary>
    /// rewardId takes column 0 here, which shifts every later column one place compared with
    /// BingoCheckReward, so iEventCode is 1 rather than 0.
    /// </summary>
    public const byte iRewardId = 0;
    public const byte iEventCode = 1;
    public const byte iEventLevel = 2;
    public const byte iLineNo = 3;
    public const byte iRewardType = 4;
    public const byte iRewardValue01 = 5;
    public const byte iRewardValue02 = 6;

    [SerializeField]
    private int _rewardId;
    [SerializeField]
    private int _eventCode;
    [SerializeField]
    private byte _eventLevel;
    [SerializeField]
    private byte _lineNo;
    [SerializeField]
    private byte _rewardType;
    [SerializeField]
    private int _rewardValue01;
    [SerializeField]
    private int _rewardValue02;

    public int rewardId
    {
        get 
        {
            return _rewardId;
        }
        set
        {
            _rewardId = value;
        }
    }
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
    public byte lineNo
    {
        get 
        {
            return _lineNo;
        }
        set
        {
            _lineNo = value;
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
    /// Nothing is assigned for a null reader or an empty record. Columns 0 and 5 are passed as raw
    /// text to DataFunc.ConvertHexU32. The rest use typed CsvHelper reads, and eventLevel, lineNo
    /// and rewardType are limited to the byte range.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _rewardId = DataFunc.ConvertHexU32(reader.GetField(0));
        _eventCode = reader.GetField<int>(1);
        _eventLevel = reader.GetField<byte>(2);
        _lineNo = reader.GetField<byte>(3);
        _rewardType = reader.GetField<byte>(4);
        _rewardValue01 = DataFunc.ConvertHexU32(reader.GetField(5));
        _rewardValue02 = reader.GetField<int>(6);
    }
    /// <summary>
    /// For example, GetValueAtIndex(iLineNo) returns the byte lineNo boxed. An index outside 0 to 6
    /// returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return _rewardId;
            case 1:
                return _eventCode;
            case 2:
                return _eventLevel;
            case 3:
                return _lineNo;
            case 4:
                return _rewardType;
            case 5:
                return _rewardValue01;
            case 6:
                return _rewardValue02;
            default:
                {
                    return null;
                }
        }
    }
    /// <summary>
    /// other must be an existing instance. Every field, rewardId included, is overwritten.
    /// </summary>
    public void CopyTo(BingoLineReward other)
    {
        other._rewardId = this._rewardId;
        other._eventCode = this._eventCode;
        other._eventLevel = this._eventLevel;
        other._lineNo = this._lineNo;
        other._rewardType = this._rewardType;
        other._rewardValue01 = this._rewardValue01;
        other._rewardValue02 = this._rewardValue02;
    }
}
