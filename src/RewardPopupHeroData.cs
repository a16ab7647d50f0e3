/*
 * Queue entry holding a recruited creature and how it was recruited.
 */
using UnityEngine;
public class RewardPopupHeroData : RewardPopupData {
    public InventoryCreatureData invenCreature;
    public RecruitType recruitType;

    public RewardType GetRewardType() {
        return RewardType.Creature;
    }
}
