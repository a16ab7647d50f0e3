/// <summary>
/// Holds rows of two CSV-backed data tables, with one class per row. RandomRewardTable holds a
/// category, a weight table, a reward id, a weight and a count range. RebirthcreatureReward holds
/// an id and fifteen integer weights. In both classes the byte constants are zero-based column
/// positions: ReadData fills the properties from those columns of the current CsvHelper record,
/// GetValueAtIndex returns a property boxed by the same position, and CopyTo copies every property
/// onto another instance. Values live in SerializeField private fields so Unity serializes them,
/// and the public properties pass straight through to those fields.
/// </summary>
[System.Serializable]
public class RandomRewardTable
{
    /// <summary>
    /// Column positions in the CSV record. ReadData reads and GetValueAtIndex answers by the same
    /// numbers, so changing one constant moves both the parsed column and the lookup key.
    /// </summary>
    public const byte iCategory = 0;
    public const byte iWeightTable = 1;
    public const byte iRewardId = 2;
    public const byte iWeightValue = 3;
    public const byte iCountMin = 4;
    public const byte iCountMax = 5;

    /// <summary>
    /// Unity-serialized backing storage. category and weightTable are bytes, so only CSV values
    /// from 0 to 255 fit the typed parse in ReadData.
    /// </summary>
    [UnityEngine.SerializeField] private byte _category;
    [UnityEngine.SerializeField] private byte _weightTable;
    [UnityEngine.SerializeField] private int _rewardId;
    [UnityEngine.SerializeField] private int _weightValue;
    [UnityEngine.SerializeField] private int _countMin;
    [UnityEngine.SerializeField] private int _countMax;

    public byte category { get { return _category; } set { _category = value; } }
    public byte weightTable { get { return _weightTable; } set { _weightTable = value; } }
    public int rewardId { get { return _rewardId; } set { _rewardId = value; } }
    public int weightValue { get { return _weightValue; } set { _weightValue = value; } }
    public int countMin { get { return _countMin; } set { _countMin = value; } }
    public int countMax { get { return _countMax; } set { _countMax = value; } }

    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record leaves every property untouched, so a reused instance
        // keeps the values of its previous row.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // The two byte columns use CsvHelper's typed parse, while the four int columns below are
        // read as raw text and converted by DataFunc.ConvertHexU32 instead.
        category = reader.GetField<byte>(RandomRewardTable.iCategory);
        weightTable = reader.GetField<byte>(RandomRewardTable.iWeightTable);
        rewardId = DataFunc.ConvertHexU32(reader.GetField(RandomRewardTable.iRewardId));
        weightValue = DataFunc.ConvertHexU32(reader.GetField(RandomRewardTable.iWeightValue));
        countMin = DataFunc.ConvertHexU32(reader.GetField(RandomRewardTable.iCountMin));
        countMax = DataFunc.ConvertHexU32(reader.GetField(RandomRewardTable.iCountMax));
    }

    /// <summary>
    /// Returns the property at a column position boxed as object; for example, 2 gives rewardId as
    /// a boxed int. Any position outside 0 to 5 gives null, so callers that call ToString on the
    /// result must pass a known position.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case RandomRewardTable.iCategory: return this.category;
            case RandomRewardTable.iWeightTable: return this.weightTable;
            case RandomRewardTable.iRewardId: return this.rewardId;
            case RandomRewardTable.iWeightValue: return this.weightValue;
            case RandomRewardTable.iCountMin: return this.countMin;
            case RandomRewardTable.iCountMax: return this.countMax;
            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all six properties of other with this row's values and leaves this instance
    /// unchanged; other must be non-null.
    /// </summary>
    public void CopyTo(RandomRewardTable other)
    {
        other.category = this.category;
        other.weightTable = this.weightTable;
        other.rewardId = this.rewardId;
        other.weightValue = this.weightValue;
        other.countMin = this.countMin;
        other.countMax = this.countMax;
    }
}
/// <summary>
/// Row holding a creature id in column 0 followed by fifteen weight columns, 1 to 15, each parsed
/// as a plain int.
/// </summary>
[System.Serializable]
public class RebirthcreatureReward
{
    public const byte iRebirthcreatureId = 0;
    public const byte iWeight1 = 1;
    public const byte iWeight2 = 2;
    public const byte iWeight3 = 3;
    public const byte iWeight4 = 4;
    public const byte iWeight5 = 5;
    public const byte iWeight6 = 6;
    public const byte iWeight7 = 7;
    public const byte iWeight8 = 8;
    public const byte iWeight9 = 9;
    public const byte iWeight10 = 10;
    /// <summary>
    /// From here a property's number no longer matches its position: columns 11 to 15 hold weight18
    /// to weight22, and no weight11 to weight17 exist.
    /// </summary>
    public const byte iWeight18 = 11;
    public const byte iWeight19 = 12;
    public const byte iWeight20 = 13;
    public const byte iWeight21 = 14;
    public const byte iWeight22 = 15;

    [UnityEngine.SerializeField] private int _rebirthcreatureId;
    [UnityEngine.SerializeField] private int _weight1;
    [UnityEngine.SerializeField] private int _weight2;
    [UnityEngine.SerializeField] private int _weight3;
    [UnityEngine.SerializeField] private int _weight4;
    [UnityEngine.SerializeField] private int _weight5;
    [UnityEngine.SerializeField] private int _weight6;
    [UnityEngine.SerializeField] private int _weight7;
    [UnityEngine.SerializeField] private int _weight8;
    [UnityEngine.SerializeField] private int _weight9;
    [UnityEngine.SerializeField] private int _weight10;
    [UnityEngine.SerializeField] private int _weight18;
    [UnityEngine.SerializeField] private int _weight19;
    [UnityEngine.SerializeField] private int _weight20;
    [UnityEngine.SerializeField] private int _weight21;
    [UnityEngine.SerializeField] private int _weight22;

    public int rebirthcreatureId { get { return _rebirthcreatureId; } set { _rebirthcreatureId = value; } }
    public int weight1 { get { return _weight1; } set { _weight1 = value; } }
    public int weight2 { get { return _weight2; } set { _weight2 = value; } }
    public int weight3 { get { return _weight3; } set { _weight3 = value; } }
    public int weight4 { get { return _weight4; } set { _weight4 = value; } }
    public int weight5 { get { return _weight5; } set { _weight5 = value; } }
    public int weight6 { get { return _weight6; } set { _weight6 = value; } }
    public int weight7 { get { return _weight7; } set { _weight7 = value; } }
    public int weight8 { get { return _weight8; } set { _weight8 = value; } }
    public int weight9 { get { return _weight9; } set { _weight9 = value; } }
    public int weight10 { get { return _weight10; } set { _weight10 = value; } }
    public int weight18 { get { return _weight18; } set { _weight18 = value; } }
    public int weight19 { get { return _weight19; } set { _weight19 = value; } }
    public int weight20 { get { return _weight20; } set { _weight20 = value; } }
    public int weight21 { get { return _weight21; } set { _weight21 = value; } }
    public int weight22 { get { return _weight22; } set { _weight22 = value; } }

    public void ReadData(CsvHelper.CsvReader reader)
    {
        // Same guard as in RandomRewardTable.ReadData: with no reader or an empty record, no
        // property is assigned.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // Only the id goes through DataFunc.ConvertHexU32; all fifteen weights are parsed as ints
        // by CsvHelper.
        rebirthcreatureId = DataFunc.ConvertHexU32(reader.GetField(RebirthcreatureReward.iRebirthcreatureId));
        weight1 = reader.GetField<int>(RebirthcreatureReward.iWeight1);
        weight2 = reader.GetField<int>(RebirthcreatureReward.iWeight2);
        weight3 = reader.GetField<int>(RebirthcreatureReward.iWeight3);
        weight4 = reader.GetField<int>(RebirthcreatureReward.iWeight4);
        weight5 = reader.GetField<int>(RebirthcreatureReward.iWeight5);
        weight6 = reader.GetField<int>(RebirthcreatureReward.iWeight6);
        weight7 = reader.GetField<int>(RebirthcreatureReward.iWeight7);
        weight8 = reader.GetField<int>(RebirthcreatureReward.iWeight8);
        weight9 = reader.GetField<int>(RebirthcreatureReward.iWeight9);
        weight10 = reader.GetField<int>(RebirthcreatureReward.iWeight10);
        weight18 = reader.GetField<int>(RebirthcreatureReward.iWeight18);
        weight19 = reader.GetField<int>(RebirthcreatureReward.iWeight19);
        weight20 = reader.GetField<int>(RebirthcreatureReward.iWeight20);
        weight21 = reader.GetField<int>(RebirthcreatureReward.iWeight21);
        weight22 = reader.GetField<int>(RebirthcreatureReward.iWeight22);
    }

    /// <summary>
    /// Looks up by the same positions that ReadData uses, so 11 returns weight18 boxed as an int,
    /// and any position outside 0 to 15 returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case RebirthcreatureReward.iRebirthcreatureId: return this.rebirthcreatureId;
            case RebirthcreatureReward.iWeight1: return this.weight1;
            case RebirthcreatureReward.iWeight2: return this.weight2;
            case RebirthcreatureReward.iWeight3: return this.weight3;
            case RebirthcreatureReward.iWeight4: return this.weight4;
            case RebirthcreatureReward.iWeight5: return this.weight5;
            case RebirthcreatureReward.iWeight6: return this.weight6;
            case RebirthcreatureReward.iWeight7: return this.weight7;
            case RebirthcreatureReward.iWeight8: return this.weight8;
            case RebirthcreatureReward.iWeight9: return this.weight9;
            case RebirthcreatureReward.iWeight10: return this.weight10;
            case RebirthcreatureReward.iWeight18: return this.weight18;
            case RebirthcreatureReward.iWeight19: return this.weight19;
            case RebirthcreatureReward.iWeight20: return this.weight20;
            case RebirthcreatureReward.iWeight21: return this.weight21;
            case RebirthcreatureReward.iWeight22: return this.weight22;
            default: return null;
        }
    }

    /// <summary>
    /// Copies the id and all fifteen weights onto other, which must be non-null.
    /// </summary>
    public void CopyTo(RebirthcreatureReward other)
    {
        other.rebirthcreatureId = this.rebirthcreatureId;
        other.weight1 = this.weight1;
        other.weight2 = this.weight2;
        other.weight3 = this.weight3;
        other.weight4 = this.weight4;
        other.weight5 = this.weight5;
        other.weight6 = this.weight6;
        other.weight7 = this.weight7;
        other.weight8 = this.weight8;
        other.weight9 = this.weight9;
        other.weight10 = this.weight10;
        other.weight18 = this.weight18;
        other.weight19 = this.weight19;
        other.weight20 = this.weight20;
        other.weight21 = this.weight21;
        other.weight22 = this.weight22;
    }
}
