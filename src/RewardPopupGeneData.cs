/*
 * Queue entry holding a gene reward, its count and a recruit flag.
 */
using UnityEngine;

public class RewardPopupGeneData : RewardPopupData {
    public GeneData geneData;
    public int count;
    public bool withRecruit;

    public RewardType GetRewardType() {
        return RewardType.Gene;
    }
}
