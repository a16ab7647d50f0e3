/*
 * Holds one row of combat parameters: six float values read from fixed CSV columns 0 to 5.
 * ReadData fills the private fields from the current record, and GetValueAtIndex returns a field
 * boxed as float by the same position. CopyTo overwrites another instance, and the i* constants
 * name the positions these methods share.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class CombatParam
{
    /// <summary>
    /// Each constant is both the CSV column and the GetValueAtIndex case for the field of the
    /// matching name. For example, iTurnendAdddr is 4, so column 4 feeds _turnendAdddr.
    /// </summary>
    public const byte iDirectionFactor = 0;
    public const byte iMovetypeFactor = 1;
    public const byte iCriticaldmgFactor = 2;
    public const byte iPvpCooperationRate = 3;
    public const byte iTurnendAdddr = 4;
    public const byte iIntimacyCooperationRate = 5;

    /// <summary>
    /// The fields are marked SerializeField so Unity stores them inside the manager asset even
    /// though they are private.
    /// </summary>
    [SerializeField]
    private float _directionFactor;
    [SerializeField]
    private float _movetypeFactor;
    [SerializeField]
    private float _criticaldmgFactor;
    [SerializeField]
    private float _pvpCooperationRate;
    [SerializeField]
    private float _turnendAdddr;
    [SerializeField]
    private float _intimacyCooperationRate;

    public float directionFactor
    {
        get 
        {
            return _directionFactor;
        }
        set
        {
            _directionFactor = value;
        }
    }
    public float movetypeFactor
    {
        get 
        {
            return _movetypeFactor;
        }
        set
        {
            _movetypeFactor = value;
        }
    }
    public float criticaldmgFactor
    {
        get 
        {
            return _criticaldmgFactor;
        }
        set
        {
            _criticaldmgFactor = value;
        }
    }
    public float pvpCooperationRate
    {
        get 
        {
            return _pvpCooperationRate;
        }
        set
        {
            _pvpCooperationRate = value;
        }
    }
    public float turnendAdddr
    {
        get 
        {
            return _turnendAdddr;
        }
        set
        {
            _turnendAdddr = value;
        }
    }
    public float intimacyCooperationRate
    {
        get 
        {
            return _intimacyCooperationRate;
        }
        set
        {
            _intimacyCooperationRate = value;
        }
    }
    /// <summary>
    /// Returns without change for a null reader or an empty record. Any non-numeric cell makes
    /// CsvHelper's float conversion throw, leaving the fields before it already updated.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _directionFactor = reader.GetField<float>(0);
        _movetypeFactor = reader.GetField<float>(1);
        _criticaldmgFactor = reader.GetField<float>(2);
        _pvpCooperationRate = reader.GetField<float>(3);
        _turnendAdddr = reader.GetField<float>(4);
        _intimacyCooperationRate = reader.GetField<float>(5);
    }
    /// <summary>
    /// Every case returns a boxed float. Indexes other than 0 to 5 return null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return _directionFactor;
            case 1:
                return _movetypeFactor;
            case 2:
                return _criticaldmgFactor;
            case 3:
                return _pvpCooperationRate;
            case 4:
                return _turnendAdddr;
            case 5:
                return _intimacyCooperationRate;
            default:
                {
                    return null;
                }
        }
    }
    /// <summary>
    /// Writes all six floats into other, which must be an existing instance.
    /// </summary>
    public void CopyTo(CombatParam other)
    {
        other._directionFactor = this._directionFactor;
        other._movetypeFactor = this._movetypeFactor;
        other._criticaldmgFactor = this._criticaldmgFactor;
        other._pvpCooperationRate = this._pvpCooperationRate;
        other._turnendAdddr = this._turnendAdddr;
        other._intimacyCooperationRate = this._intimacyCooperationRate;
    }
}
