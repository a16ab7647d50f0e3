/*
 * Keeps a singleton list of GeneData, one per entry of CreatureGeneManager data, and updates each
 * entry from server GeneInfo by matching gene IDs.
 */
using System.Collections.Generic;

public class GeneDataManager
{
    GeneDataManager()
    {
        Clear();
    }

    private static readonly GeneDataManager _instance = new GeneDataManager();

    List<GeneData> _geneContainer = new List<GeneData>();
    public List<GeneData> geneContainer
    {
        get { return _geneContainer; }
    }

    public static GeneDataManager instance
    {
        get { return _instance; }
    }

    public void Clear()
    {
        _geneContainer.Clear();
    }

    public void Create()
    {
        // Appends without clearing, so Clear must run before calling this again, or the list gets
        // a second copy of every gene.
        foreach(CreatureGene temp in CreatureGeneManager.instance.data)
        {
            GeneData data = new GeneData(temp.geneId, temp.needGene);
            _geneContainer.Add(data);
        }
    }

    public GeneData UpdateGene(GeneInfo geneInfo)
    {
        // The hex gene code becomes the ID. The first matching entry gets the server index and
        // count, and null is returned when Create produced no entry with that ID.
        int geneID = DataFunc.ConvertHexU32(geneInfo.gene_code);
        foreach (GeneData temp in _geneContainer)
        {
            if (temp.geneID != geneID) continue;

            temp.index = geneInfo.gene_idx;
            temp.haveCount = geneInfo.gene_count;
            return temp;
        }

        return null;
    }

    public GeneData GetGeneData(int geneID)
    {
        foreach (GeneData value in _geneContainer)
        {
            if (value.geneID != geneID) continue;

            return value;
        }

        return null;
    }
}
