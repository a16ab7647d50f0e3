/*
 * Process-wide singleton that queues reward popups in arrival order. Callers enqueue heroes and
 * genes, then PlayReward opens RewardPopupGUI, which drains the queue through PopRewardData and
 * GetRewardCount. When the GUI finishes it calls NotifyDirectionFinish, which raises
 * OnCompleteRewardDirection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardPopupManager {
    public delegate void OnCompleteRewardDirectionHandler();
    public event OnCompleteRewardDirectionHandler OnCompleteRewardDirection;

    /// <summary>
    /// Created eagerly once; the private constructor keeps other code from making a second queue.
    /// </summary>
    private static readonly RewardPopupManager _instance = new RewardPopupManager();
    public static RewardPopupManager instance {
        get {
            return RewardPopupManager._instance;
        }
    }
    private Queue<RewardPopupData> rewardContainer = new Queue<RewardPopupData>();
    private RewardPopupManager() {
    }
    public void Clear() {
        this.rewardContainer.Clear();
    }
    public void AddRewardHero(InventoryCreatureData invenCreature, RecruitType recruitType) {
        RewardPopupHeroData newData = new RewardPopupHeroData();
        newData.invenCreature = invenCreature;
        newData.recruitType = recruitType;
        this.rewardContainer.Enqueue(newData);
    }
    public void AddRewardGene(GeneData geneData, int count, bool withRecruit = false) {
        RewardPopupGeneData newData = new RewardPopupGeneData();
        newData.geneData = geneData;
        newData.count = count;
        newData.withRecruit = withRecruit;
        this.rewardContainer.Enqueue(newData);
    }

    /// <summary>
    /// With an empty queue no window opens and OnCompleteRewardDirection is not raised.
    /// </summary>
    public void PlayReward() {
        if(this.rewardContainer.Count == 0) {
            return;
        }
        GUIManager.instance.OpenWindow(WindowType.RewardPopup);
        RewardPopupGUI uiWindow = GUIManager.instance.GetWindow(WindowType.RewardPopup) as RewardPopupGUI;
        uiWindow.PlayReward();
    }
    public RewardPopupData PopRewardData() {
        // Returns null instead of letting Dequeue throw on an empty queue; RewardPopupGUI treats
        // null as the end.
        if(this.rewardContainer.Count == 0) {
            return null;
        }
        return this.rewardContainer.Dequeue();
    }
    public int GetRewardCount() {
        return this.rewardContainer.Count;
    }
    public void NotifyDirectionFinish() {
        OnCompleteRewardDirectionHandler handler = this.OnCompleteRewardDirection;
        if(handler != null) {
            handler();
        }
    }
    
}
