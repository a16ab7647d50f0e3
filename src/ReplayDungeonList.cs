/// <summary>
/// Holds one row of a two-column table: a dungeon id in column 0, converted by
/// DataFunc.ConvertHexU32, and a float rate in column 1, parsed by CsvHelper. GetValueAtIndex
/// returns either value by its column position, or null for any other position, and CopyTo copies
/// both onto another row.
/// </summary>
[System.Serializable]
public class ReplayDungeonList
{
    public const byte iDgId = 0;
    public const byte iRate = 1;

    [UnityEngine.SerializeField] private int _dgId;
    [UnityEngine.SerializeField] private float _rate;

    public int dgId { get { return _dgId; } set { _dgId = value; } }
    public float rate { get { return _rate; } set { _rate = value; } }

    public void ReadData(CsvHelper.CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
            return;

        dgId = DataFunc.ConvertHexU32(reader.GetField(ReplayDungeonList.iDgId));
        rate = reader.GetField<float>(ReplayDungeonList.iRate);
    }


    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case ReplayDungeonList.iDgId: return this.dgId;
            case ReplayDungeonList.iRate: return this.rate;
            default: return null;
        }
    }

    public void CopyTo(ReplayDungeonList other)
    {
        other.dgId = this.dgId;
        other.rate = this.rate;
    }
}
