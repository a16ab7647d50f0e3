/*
 * Stores one CSV row of nine byte columns: an id followed by one byte per language. The iXXX
 * constants give each column's position. ReadData uses them to fill the fields from a CsvReader
 * record, and GetIntValueAtIndex and GetValueAtIndex use them to read a field back by position.
 * CopyTo copies every field onto another instance.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class VoicePatch {

    /// <summary>
    /// Column positions in the CSV record. ReadData reads column N into the field whose constant is
    /// N, and both index lookups switch on the same constants, so changing a value here changes
    /// reading and lookup together.
    /// </summary>
    public const byte iId = 0;
    public const byte iKorean = 1;
    public const byte iEnglish = 2;
    public const byte iJapanese = 3;
    public const byte iChinese = 4;
    public const byte iThai = 5;
    public const byte iGerman = 6;
    public const byte iSpanish = 7;
    public const byte iChineseCn = 8;

    
    
    /// <summary>
    /// Unity serializes these private backing fields, not the properties, so the fields are what
    /// gets stored in the asset.
    /// </summary>
    [SerializeField]
    private byte _id;
    public byte id {
        get { return _id; }
        set { _id = value; }
    }
    
    [SerializeField]
    private byte _korean;
    public byte korean {
        get { return _korean; }
        set { _korean = value; }
    }
    
    [SerializeField]
    private byte _english;
    public byte english {
        get { return _english; }
        set { _english = value; }
    }
    
    [SerializeField]
    private byte _japanese;
    public byte japanese {
        get { return _japanese; }
        set { _japanese = value; }
    }
    
    [SerializeField]
    private byte _chinese;
    public byte chinese {
        get { return _chinese; }
        set { _chinese = value; }
    }
    
    [SerializeField]
    private byte _thai;
    public byte thai {
        get { return _thai; }
        set { _thai = value; }
    }
    
    [SerializeField]
    private byte _german;
    public byte german {
        get { return _german; }
        set { _german = value; }
    }
    
    [SerializeField]
    private byte _spanish;
    public byte spanish {
        get { return _spanish; }
        set { _spanish = value; }
    }
    
    [SerializeField]
    private byte _chineseCn;
    public byte chineseCn {
        get { return _chineseCn; }
        set { _chineseCn = value; }
    }
    
    /// <summary>
    /// Get Integer field.
    /// </summary>
    /// <param name="index">See constants iXXX</param>
    /// <returns>Return -1 if index is invalid</returns>
    public int GetIntValueAtIndex(int index)
    {
        switch (index)
        {
            case iId: return id;
            case iKorean: return korean;
            case iEnglish: return english;
            case iJapanese: return japanese;
            case iChinese: return chinese;
            case iThai: return thai;
            case iGerman: return german;
            case iSpanish: return spanish;
            case iChineseCn: return chineseCn;
            default:
                break;
        }
        // Each field is a byte, so a valid result is always 0 to 255 and -1 can't be confused with
        // a real value. For example, GetIntValueAtIndex(3) returns japanese and
        // GetIntValueAtIndex(9) returns -1.
        return -1;
    }

    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any assignment, so every field keeps its
        // earlier value; on a new instance those values are 0.
        if (reader == null || reader.IsRecordEmpty())
            return;

        id = reader.GetField<byte>(iId);
        korean = reader.GetField<byte>(iKorean);
        english = reader.GetField<byte>(iEnglish);
        japanese = reader.GetField<byte>(iJapanese);
        chinese = reader.GetField<byte>(iChinese);
        thai = reader.GetField<byte>(iThai);
        german = reader.GetField<byte>(iGerman);
        spanish = reader.GetField<byte>(iSpanish);
        chineseCn = reader.GetField<byte>(iChineseCn);
    }

    /// <summary>
    /// Returns the matching field boxed as a byte; an unknown index gives null here, unlike the -1
    /// from GetIntValueAtIndex.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case iId:
                return id;
            case iKorean:
                return korean;
            case iEnglish:
                return english;
            case iJapanese:
                return japanese;
            case iChinese:
                return chinese;
            case iThai:
                return thai;
            case iGerman:
                return german;
            case iSpanish:
                return spanish;
            case iChineseCn:
                return chineseCn;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Overwrites all nine fields of other with this row's values, so other must not be null.
    /// </summary>
    public void CopyTo(VoicePatch other) {
        other.id = id;
        
        other.korean = korean;
        
        other.english = english;
        
        other.japanese = japanese;
        
        other.chinese = chinese;
        
        other.thai = thai;
        
        other.german = german;
        
        other.spanish = spanish;
        
        other.chineseCn = chineseCn;
        
    }
}
