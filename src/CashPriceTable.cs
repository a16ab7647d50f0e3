/*
 * Holds one row of a price table: a byte cashPrice in column 0 followed by eight price columns.
 * The krw, jpy, cny and twd columns are ints, and usd, usd2, thb and eur are floats. ReadData
 * fills the private fields from the current CSV record by fixed position. GetValueAtIndex returns
 * a field by that position so CashPriceTableManager can search on any column, and CopyTo
 * overwrites another instance.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class CashPriceTable
{
    /// <summary>
    /// Positions 0 to 8 here match both ReadData's column reads and the GetValueAtIndex switch.
    /// </summary>
    public const byte iCashPrice = 0;
    public const byte iKrw = 1;
    public const byte iUsd = 2;
    public const byte iUsd2 = 3;
    public const byte iJpy = 4;
    public const byte iCny = 5;
    public const byte iThb = 6;
    public const byte iEur = 7;
    public const byte iTwd = 8;

    [SerializeField]
    private byte _cashPrice;
    [SerializeField]
    private int _krw;
    [SerializeField]
    private float _usd;
    [SerializeField]
    private float _usd2;
    [SerializeField]
    private int _jpy;
    [SerializeField]
    private int _cny;
    [SerializeField]
    private float _thb;
    [SerializeField]
    private float _eur;
    [SerializeField]
    private int _twd;

    public byte cashPrice
    {
        get 
        {
            return _cashPrice;
        }
        set
        {
            _cashPrice = value;
        }
    }
    public int krw
    {
        get 
        {
            return _krw;
        }
        set
        {
            _krw = value;
        }
    }
    public float usd
    {
        get 
        {
            return _usd;
        }
        set
        {
            _usd = value;
        }
    }
    public float usd2
    {
        get 
        {
            return _usd2;
        }
        set
        {
            _usd2 = value;
        }
    }
    public int jpy
    {
        get 
        {
            return _jpy;
        }
        set
        {
            _jpy = value;
        }
    }
    public int cny
    {
        get 
        {
            return _cny;
        }
        set
        {
            _cny = value;
        }
    }
    public float thb
    {
        get 
        {
            return _thb;
        }
        set
        {
            _thb = value;
        }
    }
    public float eur
    {
        get 
        {
            return _eur;
        }
        set
        {
            _eur = value;
        }
    }
    public int twd
    {
        get 
        {
            return _twd;
        }
        set
        {
            _twd = value;
        }
    }
    /// <summary>
    /// A null reader or an empty record returns before any field is set. A cashPrice above 255
    /// fails the byte conversion and throws before later columns are read.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _cashPrice = reader.GetField<byte>(0);
        _krw = reader.GetField<int>(1);
        _usd = reader.GetField<float>(2);
        _usd2 = reader.GetField<float>(3);
        _jpy = reader.GetField<int>(4);
        _cny = reader.GetField<int>(5);
        _thb = reader.GetField<float>(6);
        _eur = reader.GetField<float>(7);
        _twd = reader.GetField<int>(8);
    }
    /// <summary>
    /// Floats come back boxed as float, so a search on a float column compares ToString text. For
    /// example, searching usd with 0.99f matches a row whose usd prints as 0.99.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return _cashPrice;
            case 1:
                return _krw;
            case 2:
                return _usd;
            case 3:
                return _usd2;
            case 4:
                return _jpy;
            case 5:
                return _cny;
            case 6:
                return _thb;
            case 7:
                return _eur;
            case 8:
                return _twd;
            default:
                {
                    return null;
                }
        }
    }
    /// <summary>
    /// Copies all nine fields into other, which must not be null.
    /// </summary>
    public void CopyTo(CashPriceTable other)
    {
        other._cashPrice = this._cashPrice;
        other._krw = this._krw;
        other._usd = this._usd;
        other._usd2 = this._usd2;
        other._jpy = this._jpy;
        other._cny = this._cny;
        other._thb = this._thb;
        other._eur = this._eur;
        other._twd = this._twd;
    }
}
