/*
 * Holds one gene's ID and required count, both fixed at construction, with a mutable owned count
 * and a server index that stays -1 until an update assigns it.
 */
using UnityEngine;

public class GeneData
{
    private int _geneID;
    public int geneID
    {
        get { return _geneID; }
    }

    private int _haveCount;
    public int haveCount
    {
        get { return _haveCount; }
        set { _haveCount = value; }
    }

    private int _needCount;
    public int needCount
    {
        get { return _needCount; }
    }

    public long _index = -1;
    public long index
    {
        get { return _index; }
        set { _index = value; }
    }

    public GeneData(int geneID, int needCount)
    {
        _geneID = geneID;
        _needCount = needCount;
    }
}
