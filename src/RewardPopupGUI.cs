/*
 * Runs the reward queue held by RewardPopupManager, one popup at a time. Awake creates two child
 * windows, the icon popup for genes and the recruit popup for creatures, and subscribes to their
 * close events. PlayReward pops the next entry and hands it to the matching child; each child's
 * close calls OnCloseReward, which plays the next entry or finishes once the queue is empty.
 * Finishing clears the queue, notifies the manager's listeners and destroys this window. OnDisable
 * tears the child windows down and unsubscribes from them.
 */
using System;
using UnityEngine;

public class RewardPopupGUI : WindowGUI {
    private RewardIconPopupGUI uiGeneUI;
    private RewardRecruitPopupGUI uiRecruitUI;
    /// <summary>
    /// Remembers whether the tutorial had locked input when this window opened, so OnDisable
    /// restores the lock only in that case.
    /// </summary>
    private bool isRecoveryTutorialState = false;

    #region WindowGUI override
    protected override void Awake() {
        // Each child window is created through the GUI event before being fetched, so GetWindow
        // finds an instance to subscribe to.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardIconPopup);
        this.uiGeneUI = GUIManager.instance.GetWindow(WindowType.RewardIconPopup) as RewardIconPopupGUI;
        this.uiGeneUI.OnCloseRewardEvent += this.OnCloseReward;

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardRecruitPopup);
        this.uiRecruitUI = GUIManager.instance.GetWindow(WindowType.RewardRecruitPopup) as RewardRecruitPopupGUI;
        this.uiRecruitUI.OnCloseRewardEvent += this.OnCloseReward;
    }
    protected override void OnEnable() {
        // The popup input action advances the queue the same way a child's close does, via Close.
        InputController.instance.PushPopup(this.Close);
        this.isRecoveryTutorialState = TutorialManager.instance.IsLockPushButton;
        // Input is unlocked while rewards show so the player can dismiss them, and relocked in
        // OnDisable.
        if(this.isRecoveryTutorialState){
            TutorialManager.instance.SetStopPushButton(false);
        }        
    }
    protected override void OnDisable() {
        if(InputController.instance != null) {
            InputController.instance.RemoveAtPopupAction(this.Close);
        }
        if(EventGenerator.instance != null) {
            EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.RewardIconPopup);
            EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.RewardRecruitPopup);
        }

        if(this.uiGeneUI != null) {
            this.uiGeneUI.CloseWindow();
            this.uiGeneUI.OnCloseRewardEvent -= this.OnCloseReward;
        }
        if(this.uiRecruitUI != null) {
            this.uiRecruitUI.CloseWindow();
            this.uiRecruitUI.OnCloseRewardEvent -= this.OnCloseReward;
        }
        if(this.isRecoveryTutorialState){
            this.isRecoveryTutorialState = false;
            TutorialManager.instance.SetStopPushButton(true);
        }
    }
    #endregion
    public void PlayReward() {
        // An empty queue ends the sequence immediately instead of showing anything.
        RewardPopupData data = RewardPopupManager.instance.PopRewardData();
        if(data == null) {
            this.FinishRewardDirection();
            return;
        }

        RewardType type = data.GetRewardType();
        switch(type) {
            case RewardType.Creature:{
                    RewardPopupHeroData realData = data as RewardPopupHeroData;
                    this.uiRecruitUI.PlayReward(realData.invenCreature, realData.recruitType);
                }
                break;
            case RewardType.Gene:{
                    RewardPopupGeneData realData = data as RewardPopupGeneData;
                    // A gene entry without data is skipped by recursing to the next entry; a queue
                    // of only such entries ends in FinishRewardDirection.
                    if(realData.geneData == null) {
                        this.PlayReward();
                        return;
                    }
                    // Gene rewards are shown with the special effect hidden (isHideSpecial true).
                    this.uiGeneUI.PlayReward(RewardType.Gene, realData.geneData.geneID, realData.count, true);
                    // Must follow PlayReward, which sets its own gene explanation; this replaces
                    // it with text naming both the recruited creature and the gene count.
                    if(realData.withRecruit){
                        string creatureName = null;
                        if (realData.geneData == null) {
                            creatureName = string.Empty;
                        } else {
                            CreatureData creatureData = CreatureDataManager.GetData(realData.geneData.geneID);
                            if(creatureData == null){
                                creatureName = String.Empty;
                            } else {
                                creatureName = creatureData.name;
                            }
                        }
                        this.uiGeneUI.SetExplainRewardLabel(String.Format(StringTableManager.GetString(UIText.LaboratoryAcquiredCreatureAndGenes), creatureName, realData.count));
                    }
                }
                break;
        }
        SoundManager.PlaySFX(UISoundType.ResultPopup, this.gameObject);
    }
    private void FinishRewardDirection() {
        // Clearing before notifying means listeners see an empty queue; the window then closes and
        // asks for its own destruction.
        RewardPopupManager.instance.Clear();
        RewardPopupManager.instance.NotifyDirectionFinish();
        this.CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.RewardPopup);
    }
    private void Close(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.OnCloseReward();
    }
    /// <summary>
    /// Shared continuation for child closes and the input action: an empty queue finishes,
    /// otherwise the next entry plays.
    /// </summary>
    private void OnCloseReward() {        
        if(RewardPopupManager.instance.GetRewardCount() == 0) {
            this.FinishRewardDirection();
            return;
        }
        this.PlayReward();
    }    
}
