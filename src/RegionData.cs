/// <summary>
/// Holds one row of a region table read from CSV: an int id, byte-sized type, number and flag
/// columns, and three text columns. ReadData fills the properties by column position from the
/// current CsvHelper record. GetValueAtIndex returns them boxed by the same positions for
/// RegionDataManager's value searches, and CopyTo copies all ten onto another row.
/// </summary>
[System.Serializable]
public class RegionData
{
    /// <summary>
    /// Column positions 0 to 9. RegionDataManager.GetDataWithValue and GetIndexWithValue take one
    /// of these as fieldNo, and any other number makes GetValueAtIndex return null.
    /// </summary>
    public const byte iRegionId = 0;
    public const byte iRegionType = 1;
    public const byte iRegionNo = 2;
    public const byte iRegionName = 3;
    public const byte iUseNo = 4;
    public const byte iPossibleEnter = 5;
    public const byte iRgNumOnoff = 6;
    public const byte iRgTimeOnoff = 7;
    public const byte iRegionSprite = 8;
    public const byte iRegionEpisode = 9;

    [UnityEngine.SerializeField] private int _regionId;
    /// <summary>
    /// The byte columns hold only 0 to 255, the range that the byte parse in ReadData accepts.
    /// </summary>
    [UnityEngine.SerializeField] private byte _regionType;
    [UnityEngine.SerializeField] private byte _regionNo;
    [UnityEngine.SerializeField] private string _regionName;
    [UnityEngine.SerializeField] private byte _useNo;
    [UnityEngine.SerializeField] private byte _possibleEnter;
    [UnityEngine.SerializeField] private byte _rgNumOnoff;
    [UnityEngine.SerializeField] private byte _rgTimeOnoff;
    [UnityEngine.SerializeField] private string _regionSprite;
    [UnityEngine.SerializeField] private string _regionEpisode;

    public int regionId { get { return _regionId; } set { _regionId = value; } }
    public byte regionType { get { return _regionType; } set { _regionType = value; } }
    public byte regionNo { get { return _regionNo; } set { _regionNo = value; } }
    public string regionName { get { return _regionName; } set { _regionName = value; } }
    public byte useNo { get { return _useNo; } set { _useNo = value; } }
    public byte possibleEnter { get { return _possibleEnter; } set { _possibleEnter = value; } }
    public byte rgNumOnoff { get { return _rgNumOnoff; } set { _rgNumOnoff = value; } }
    public byte rgTimeOnoff { get { return _rgTimeOnoff; } set { _rgTimeOnoff = value; } }
    public string regionSprite { get { return _regionSprite; } set { _regionSprite = value; } }
    public string regionEpisode { get { return _regionEpisode; } set { _regionEpisode = value; } }

    public void ReadData(CsvHelper.CsvReader reader)
    {
        // Returns before any assignment on a null reader or an empty record, leaving the previous
        // values in place.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // Only the id is converted through DataFunc.ConvertHexU32; the remaining columns use
        // CsvHelper's typed parse, and the three string columns take the field text as it is.
        regionId = DataFunc.ConvertHexU32(reader.GetField(RegionData.iRegionId));
        regionType = reader.GetField<byte>(RegionData.iRegionType);
        regionNo = reader.GetField<byte>(RegionData.iRegionNo);
        regionName = reader.GetField<string>(RegionData.iRegionName);
        useNo = reader.GetField<byte>(RegionData.iUseNo);
        possibleEnter = reader.GetField<byte>(RegionData.iPossibleEnter);
        rgNumOnoff = reader.GetField<byte>(RegionData.iRgNumOnoff);
        rgTimeOnoff = reader.GetField<byte>(RegionData.iRgTimeOnoff);
        regionSprite = reader.GetField<string>(RegionData.iRegionSprite);
        regionEpisode = reader.GetField<string>(RegionData.iRegionEpisode);
    }

    /// <summary>
    /// Returns the property at the given column boxed as object, which lets RegionDataManager
    /// compare values of different types by their ToString text; for example, 3 yields regionName.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case RegionData.iRegionId: return this.regionId;
            case RegionData.iRegionType: return this.regionType;
            case RegionData.iRegionNo: return this.regionNo;
            case RegionData.iRegionName: return this.regionName;
            case RegionData.iUseNo: return this.useNo;
            case RegionData.iPossibleEnter: return this.possibleEnter;
            case RegionData.iRgNumOnoff: return this.rgNumOnoff;
            case RegionData.iRgTimeOnoff: return this.rgTimeOnoff;
            case RegionData.iRegionSprite: return this.regionSprite;
            case RegionData.iRegionEpisode: return this.regionEpisode;
            default: return null;
        }
    }

    /// <summary>
    /// Overwrites every property of other, sharing the three strings by reference; other must be
    /// non-null.
    /// </summary>
    public void CopyTo(RegionData other)
    {
        other.regionId = this.regionId;
        other.regionType = this.regionType;
        other.regionNo = this.regionNo;
        other.regionName = this.regionName;
        other.useNo = this.useNo;
        other.possibleEnter = this.possibleEnter;
        other.rgNumOnoff = this.rgNumOnoff;
        other.rgTimeOnoff = this.rgTimeOnoff;
        other.regionSprite = this.regionSprite;
        other.regionEpisode = this.regionEpisode;
    }
}
