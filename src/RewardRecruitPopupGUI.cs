/*
 * Shows a newly recruited creature: illustration, name, title, job type and a line saying how it
 * was obtained, plus one of its voices. PlayReward fills the view before opening, then reports the
 * hero to the guide quest and advances repeat play. Closing by button, by popup input action or by
 * a repeat-play NextStep event all go through ProcessClose, which raises OnCloseRewardEvent so the
 * owner can show the next reward.
 */
using UnityEngine;
public class RewardRecruitPopupGUI : WindowGUI {
    [SerializeField]
    private UILabel titileLabel;
    [SerializeField]
    private UILabel explainRewardLabel;
    [SerializeField]
    private UISprite uiCreatureIllust;
    [SerializeField]
    private UILabel uiCreatureName;
    [SerializeField]
    private UILabel uiCreatureTitle;
    [SerializeField]
    private TypesOnOff uiJobType;
    [SerializeField]
    private UIButton closeButton;
    public delegate void OnCloseRewardHandler();
    public event OnCloseRewardHandler OnCloseRewardEvent;
    #region MonoBehaviour
    protected override void Awake(){
        this.closeButton.titleText = StringTableManager.GetString(UIText.OK);
        this.titileLabel.text = StringTableManager.GetString(UIText.GetHero);
        // Kept subscribed from Awake to OnDestroy, so OnRepeatPlay checks activeSelf before
        // closing.
        EventGenerator.instance.OnRepeatPlay += this.OnRepeatPlay;
    }
    protected override void OnEnable() {
        UIEventListener.Get(this.closeButton.gameObject).onClick += this.OnClickCloseButton;
        InputController.instance.PushPopup(this.OnClickCloseButton);
    }
    protected override void OnDisable(){
        if(this.closeButton != null) {
            UIEventListener.Get(this.closeButton.gameObject).onClick -= this.OnClickCloseButton;
        }
        if(InputController.instance != null){
            InputController.instance.RemoveAtPopupAction(this.OnClickCloseButton);
        }        
    }
    protected override void OnDestroy() {
        EventGenerator.instance.OnRepeatPlay -= this.OnRepeatPlay;
    }
    #endregion
    public void PlayReward(InventoryCreatureData invenCretureData, RecruitType type) {
        // Content is set before OpenWindow so the window does not appear with the previous
        // creature's data.
        this.SetRewardCreature(invenCretureData, type);
        this.OpenWindow();
        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, this.gameObject,true,true);
        GuideQuestManager.instance.SendGuideQuestHeroGet(invenCretureData);
        RepeatPlayManager.instance.ExcuteNextStep();
    }
    private void SetRewardCreature(InventoryCreatureData invenCreature, RecruitType type){
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // With a null creature only the explanation is cleared; the illustration, name, title and
        // job type keep the previous creature's values and no voice plays.
        this.explainRewardLabel.text = string.Empty;
        if(invenCreature == null) {
            return;
        }

        string illName = invenCreature.illustName;
        // The illustration name selects both the creature icon atlas and the sprite within it.
        UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illName);
        this.uiCreatureIllust.atlas = atlas;
        this.uiCreatureIllust.spriteName = illName;
        this.uiCreatureName.text = invenCreature.name;
        this.uiCreatureTitle.text = invenCreature.title;
        // Lights only the job-type indicator whose index equals the creature's job type.
        this.uiJobType.OnOnlyAtIndex((byte)invenCreature.jobType);

        // Expedition and any type other than DNA share the scenario text; only DNA recruits get
        // their own line.
        if (type == RecruitType.Expedition)
        {
            stringBuilder.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByScenario)));
        }
        else if (type == RecruitType.DNA)
        {
            stringBuilder.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByDNA)));
        }
        else
        {
            stringBuilder.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByScenario)));
        }
        this.explainRewardLabel.text = stringBuilder.ToString();
        // The voice is chosen by the creature's numbering from GameRule, not directly by its data
        // id.
        GameRule.CreatureNumberingInfo info = GameRule.GetCreatureNumbering(invenCreature.dataId);
        var voice = SpeakManager.GetRandomVoiceAtCreature(info.numbering);
        SoundManager.instance.PlayVoice(voice);
    }
    #region event
    private void ProcessClose(){
        this.CloseWindow();
        // Copying the event to a local keeps the invoke from failing if the last subscriber leaves
        // after the check.
        OnCloseRewardHandler handler = this.OnCloseRewardEvent;
        if (handler != null){
            handler();
        }
    }
    private void OnClickCloseButton(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.ProcessClose();
    }
    #endregion
    #region RepeatPlayEvent
    private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent) {
        switch(repeatPlayEvent) {
            case RepeatPlayEvent.NextStep: {
                    if(this.gameObject.activeSelf == false) {
                        return;
                    }
                    this.ProcessClose();
                }
                break;
        }
    }
    #endregion
}
