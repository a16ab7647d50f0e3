/*
 * Holds one row of the bingo event table, which has four numeric columns and seven text columns
 * for images and titles. ReadData copies the current CSV record into private fields by fixed
 * position. GetValueAtIndex hands any field back by the same position for column-based searches,
 * and CopyTo overwrites another instance field by field. The i* constants give the eleven
 * positions, 0 to 10, that these methods share.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BingoEventData
{
    /// <summary>
    /// The order here must match both the CSV column order and the switch in GetValueAtIndex. For
    /// example, GetValueAtIndex(iPopupImg) returns _popupImg because both use 8.
    /// </summary>
    public const byte iEventCode = 0;
    public const byte iEventLevel = 1;
    public const byte iCoinCount = 2;
    public const byte iTitleReward = 3;
    public const byte iBgImg = 4;
    public const byte iBannerImg = 5;
    public const byte iBannerTitle = 6;
    public const byte iBannerSubTitle = 7;
    public const byte iPopupImg = 8;
    public const byte iPopupTitle = 9;
    public const byte iPopupSubTitle = 10;

    [SerializeField]
    private int _eventCode;
    [SerializeField]
    private byte _eventLevel;
    [SerializeField]
    private int _coinCount;
    [SerializeField]
    private int _titleReward;
    [SerializeField]
    private string _bgImg;
    [SerializeField]
    private string _bannerImg;
    [SerializeField]
    private string _bannerTitle;
    [SerializeField]
    private string _bannerSubTitle;
    [SerializeField]
    private string _popupImg;
    [SerializeField]
    private string _popupTitle;
    [SerializeField]
    private string _popupSubTitle;

    /// <summary>
    /// BingoCheckReward and BingoLineReward have eventCode and eventLevel columns with the same
    /// names, and their managers can search those columns by value.
    /// </summary>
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
    public int coinCount
    {
        get 
        {
            return _coinCount;
        }
        set
        {
            _coinCount = value;
        }
    }
    public int titleReward
    {
        get 
        {
            return _titleReward;
        }
        set
        {
            _titleReward = value;
        }
    }
    public string bgImg
    {
        get 
        {
            return _bgImg;
        }
        set
        {
            _bgImg = value;
        }
    }
    public string bannerImg
    {
        get 
        {
            return _bannerImg;
        }
        set
        {
            _bannerImg = value;
        }
    }
    public string bannerTitle
    {
        get 
        {
            return _bannerTitle;
        }
        set
        {
            _bannerTitle = value;
        }
    }
    public string bannerSubTitle
    {
        get 
        {
            return _bannerSubTitle;
        }
        set
        {
            _bannerSubTitle = value;
        }
    }
    public string popupImg
    {
        get 
        {
            return _popupImg;
        }
        set
        {
            _popupImg = value;
        }
    }
    public string popupTitle
    {
        get 
        {
            return _popupTitle;
        }
        set
        {
            _popupTitle = value;
        }
    }
    public string popupSubTitle
    {
        get 
        {
            return _popupSubTitle;
        }
        set
        {
            _popupSubTitle = value;
        }
    }
    /// <summary>
    /// Returns early for a null reader or an empty record, leaving the fields as they were,
    /// including null strings on a new instance. A conversion failure in a numeric column throws
    /// from CsvHelper after the earlier fields have already been set.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;

        _eventCode = reader.GetField<int>(0);
        _eventLevel = reader.GetField<byte>(1);
        _coinCount = reader.GetField<int>(2);
        // Column 3 is the only column here that goes through DataFunc.ConvertHexU32 on the raw
        // text instead of a typed int read.
        _titleReward = DataFunc.ConvertHexU32(reader.GetField(3));
        _bgImg = reader.GetField<string>(4);
        _bannerImg = reader.GetField<string>(5);
        _bannerTitle = reader.GetField<string>(6);
        _bannerSubTitle = reader.GetField<string>(7);
        _popupImg = reader.GetField<string>(8);
        _popupTitle = reader.GetField<string>(9);
        _popupSubTitle = reader.GetField<string>(10);
    }
    /// <summary>
    /// Numbers come back boxed as int or byte, and the text columns come back as strings. Any index
    /// below 0 or above 10 gives null.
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
                return _coinCount;
            case 3:
                return _titleReward;
            case 4:
                return _bgImg;
            case 5:
                return _bannerImg;
            case 6:
                return _bannerTitle;
            case 7:
                return _bannerSubTitle;
            case 8:
                return _popupImg;
            case 9:
                return _popupTitle;
            case 10:
                return _popupSubTitle;
            default:
                {
                    return null;
                }
        }
    }
    /// <summary>
    /// Strings are copied as references, which does no harm because strings are immutable. other
    /// must not be null.
    /// </summary>
    public void CopyTo(BingoEventData other)
    {
        other._eventCode = this._eventCode;
        other._eventLevel = this._eventLevel;
        other._coinCount = this._coinCount;
        other._titleReward = this._titleReward;
        other._bgImg = this._bgImg;
        other._bannerImg = this._bannerImg;
        other._bannerTitle = this._bannerTitle;
        other._bannerSubTitle = this._bannerSubTitle;
        other._popupImg = this._popupImg;
        other._popupTitle = this._popupTitle;
        other._popupSubTitle = this._popupSubTitle;
    }
}
