/*
 * Holds one row of a table keyed by grade and quality, with eleven int columns, upgrade0 to
 * upgrade10, and a float set column. ReadData fills all fourteen private fields from the current
 * CSV record by position. GetValueAtIndex returns any of them by the same position so a manager
 * can search by column, and CopyTo overwrites another instance. The i* constants give these
 * positions, 0 to 13.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class CombatPowerTable2
{
    public const byte iGrade = 0;
    public const byte iQuality = 1;
    /// <summary>
    /// upgradeN sits at position N + 2, so iUpgrade5 is 7 and iUpgrade10 is 12. Code that picks an
    /// upgrade column from a number n can use GetValueAtIndex(n + 2) for n from 0 to 10.
    /// </summary>
    public const byte iUpgrade0 = 2;
    public const byte iUpgrade1 = 3;
    public const byte iUpgrade2 = 4;
    public const byte iUpgrade3 = 5;
    public const byte iUpgrade4 = 6;
    public const byte iUpgrade5 = 7;
    public const byte iUpgrade6 = 8;
    public const byte iUpgrade7 = 9;
    public const byte iUpgrade8 = 10;
    public const byte iUpgrade9 = 11;
    public const byte iUpgrade10 = 12;
    /// <summary>
    /// set is the only float column and the last one, at position 13.
    /// </summary>
    public const byte iSet = 13;

    [SerializeField]
    private int _grade;
    [SerializeField]
    private int _quality;
    [SerializeField]
    private int _upgrade0;
    [SerializeField]
    private int _upgrade1;
    [SerializeField]
    private int _upgrade2;
    [SerializeField]
    private int _upgrade3;
    [SerializeField]
    private int _upgrade4;
    [SerializeField]
    private int _upgrade5;
    [SerializeField]
    private int _upgrade6;
    [SerializeField]
    private int _upgrade7;
    [SerializeField]
    private int _upgrade8;
    [SerializeField]
    private int _upgrade9;
    [SerializeField]
    private int _upgrade10;
    /// <summary>
    /// This is the only float field; every other field in the row is an int.
    /// </summary>
    [SerializeField]
    private float _set;

    /// <summary>
    /// grade and quality are the first two columns, so GetDataWithValue on iGrade alone returns the
    /// first row with that grade, whatever its quality.
    /// </summary>
    public int grade
    {
        get 
        {
            return _grade;
        }
        set
        {
            _grade = value;
        }
    }
    public int quality
    {
        get 
        {
            return _quality;
        }
        set
        {
            _quality = value;
        }
    }
    public int upgrade0
    {
        get 
        {
            return _upgrade0;
        }
        set
        {
            _upgrade0 = value;
        }
    }
    public int upgrade1
    {
        get 
        {
            return _upgrade1;
        }
        set
        {
            _upgrade1 = value;
        }
    }
    public int upgrade2
    {
        get 
        {
            return _upgrade2;
        }
        set
        {
            _upgrade2 = value;
        }
    }
    public int upgrade3
    {
        get 
        {
            return _upgrade3;
        }
        set
        {
            _upgrade3 = value;
        }
    }
    public int upgrade4
    {
        get 
        {
            return _upgrade4;
        }
        set
        {
            _upgrade4 = value;
        }
    }
    public int upgrade5
    {
        get 
        {
            return _upgrade5;
        }
        set
        {
            _upgrade5 = value;
        }
    }
    public int upgrade6
    {
        get 
        {
            return _upgrade6;
        }
        set
        {
            _upgrade6 = value;
        }
    }
    public int upgrade7
    {
        get 
        {
            return _upgrade7;
        }
        set
        {
            _upgrade7 = value;
        }
    }
    public int upgrade8
    {
        get 
        {
            return _upgrade8;
        }
        set
        {
            _upgrade8 = value;
        }
    }
    public int upgrade9
    {
        get 
        {
            return _upgrade9;
        }
        set
        {
            _upgrade9 = value;
        }
    }
    public int upgrade10
    {
        get 
        {
            return _upgrade10;
        }
        set
        {
            _upgrade10 = value;
        }
    }
    public float set
    {
        get 
        {
            return _set;
        }
        set
        {
            _set = value;
        }
    }
    /// <summary>
    /// A null reader or an empty record leaves all fields as they were. The reads run in column
    /// order, so a conversion that fails partway leaves the earlier fields holding the new row and
    /// the later ones holding the old.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _grade = reader.GetField<int>(0);
        _quality = reader.GetField<int>(1);
        _upgrade0 = reader.GetField<int>(2);
        _upgrade1 = reader.GetField<int>(3);
        _upgrade2 = reader.GetField<int>(4);
        _upgrade3 = reader.GetField<int>(5);
        _upgrade4 = reader.GetField<int>(6);
        _upgrade5 = reader.GetField<int>(7);
        _upgrade6 = reader.GetField<int>(8);
        _upgrade7 = reader.GetField<int>(9);
        _upgrade8 = reader.GetField<int>(10);
        _upgrade9 = reader.GetField<int>(11);
        _upgrade10 = reader.GetField<int>(12);
        // Column 13 uses a float conversion while columns 0 to 12 use int, so a decimal written in
        // an upgrade column fails to convert.
        _set = reader.GetField<float>(13);
    }
    /// <summary>
    /// Returns boxed ints for positions 0 to 12 and a boxed float for 13, so a search on set
    /// matches on the float's printed text. Any index outside 0 to 13 returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return _grade;
            case 1:
                return _quality;
            case 2:
                return _upgrade0;
            case 3:
                return _upgrade1;
            case 4:
                return _upgrade2;
            case 5:
                return _upgrade3;
            case 6:
                return _upgrade4;
            case 7:
                return _upgrade5;
            case 8:
                return _upgrade6;
            case 9:
                return _upgrade7;
            case 10:
                return _upgrade8;
            case 11:
                return _upgrade9;
            case 12:
                return _upgrade10;
            case 13:
                return _set;
            default:
                {
                    return null;
                }
        }
    }
    /// <summary>
    /// Copies all fourteen fields into other in column order. other must not be null.
    /// </summary>
    public void CopyTo(CombatPowerTable2 other)
    {
        other._grade = this._grade;
        other._quality = this._quality;
        other._upgrade0 = this._upgrade0;
        other._upgrade1 = this._upgrade1;
        other._upgrade2 = this._upgrade2;
        other._upgrade3 = this._upgrade3;
        other._upgrade4 = this._upgrade4;
        other._upgrade5 = this._upgrade5;
        other._upgrade6 = this._upgrade6;
        other._upgrade7 = this._upgrade7;
        other._upgrade8 = this._upgrade8;
        other._upgrade9 = this._upgrade9;
        other._upgrade10 = this._upgrade10;
        other._set = this._set;
    }
}
