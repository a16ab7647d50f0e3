/*
 * Shows a single earned reward with a title, an explanation and an icon effect, then reports its
 * closing through OnCloseRewardEvent. Two PlayReward overloads split by payload: an int amount for
 * lord skill, gold, ruby, mana stone and PVP stamina, or an id plus count for equipment, monster,
 * gene and item. Each sets the title and effect state first, then a per-type helper fills the icon
 * and text and may override both. Closing comes from the button, from a repeat-play NextStep
 * event, or immediately for an unsupported type, and always raises the close event so a caller can
 * advance its queue.
 */
using UnityEngine;
using System;

public class RewardIconPopupGUI : WindowGUI {
    public delegate void OnCloseRewardHandler();
    /// <summary>
    /// Raised after every close, including programmatic ones, so a queue owner such as
    /// RewardPopupGUI can show the next reward.
    /// </summary>
    public event OnCloseRewardHandler OnCloseRewardEvent;

    [SerializeField]
    private UILabel titileLabel;
    [SerializeField]
    private UILabel explainRewardLabel;
    [SerializeField]
    private RewardIcon rewardIcon;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private SpriteOnOff uiIconEffect;

    #region MonoBehaviour
    void Awake() {
        this.closeButton.titleText = StringTableManager.GetString(UIText.OK);
        this.titileLabel.text = StringTableManager.GetString(UIText.GeneName);
        this.uiIconEffect.SetOffLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleNormal));
        this.uiIconEffect.SetOnLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleSpecial));
        // Subscribed in Awake and removed in OnDestroy, so the handler stays attached while the
        // window is disabled; OnRepeatPlay therefore checks activeSelf itself.
        EventGenerator.instance.OnRepeatPlay += this.OnRepeatPlay;
    }
    void OnEnable() {
        // Each time the window is shown, repeat play is told to move to its next step.
        RepeatPlayManager.instance.ExcuteNextStep();
        UIEventListener.Get(this.closeButton.gameObject).onClick += this.OnClickCloseButton;
    }
    void OnDisable() {
        if(this.closeButton != null) {
            UIEventListener.Get(this.closeButton.gameObject).onClick -= this.OnClickCloseButton;
        }
    }
    private void Start() {
    }
    void OnDestroy() {
        EventGenerator.instance.OnRepeatPlay -= this.OnRepeatPlay;
    }
    #endregion

    /// <summary>
    /// Amount-based overload; param is the quantity shown, ignored for LordSkill, whose skill comes
    /// from the current dungeon.
    /// </summary>
    public void PlayReward(RewardType type, int param, bool isHideSpecial, bool isSpecialEffect = false) {
        this.OpenWindow();

        this.rewardIcon.gameObject.SetActive(true);

        // SetTitle runs before the type switch so helpers such as GetPVPStamina can replace the
        // title afterwards.
        this.SetTitle();
        // isHideSpecial takes precedence: when true the effect is hidden whatever isSpecialEffect
        // says; otherwise On or Off follows isSpecialEffect.
        if(isHideSpecial) {
            this.uiIconEffect.state = ButtonState.None;
        } else if(isSpecialEffect == true) {
            this.uiIconEffect.state = ButtonState.On;
        } else {
            this.uiIconEffect.state = ButtonState.Off;
        }

        switch(type) {
            case RewardType.LordSkill:
                this.GetLordSkill();
                break;
            case RewardType.Gold:
                this.GetGold(param);
                break;
            case RewardType.RedRuby:
                this.GetCash(param);
                break;
            case RewardType.ManaStone:
                this.GetMansStone(param);
                break;
            case RewardType.PVPStamina:
                this.GetPVPStamina(param);
                break;
            // For unsupported types the window, already opened above, closes at once without a
            // sound and still raises OnCloseRewardEvent, so a caller's sequence keeps moving.
            default:
                this.OnClickCloseButton(null);
                return;
        }
        this.rewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true);
        //아나콘다 가이드 퀘스트
        GuideQuestManager.instance.SendQuideQuestDungeonClear(DungeonManager.instance.curDungeon);//던전 클리어 보상
    }

    /// <summary>
    /// Id-based overload; id is an inventory instance id for equipment, monster and item, and a
    /// gene id for Gene.
    /// </summary>
    public void PlayReward(RewardType type, long id, int count, bool isHideSpecial, bool isSpecialEffect = false) {
        this.OpenWindow();

        this.rewardIcon.gameObject.SetActive(true);

        this.SetTitle();
        if(isHideSpecial) {
            this.uiIconEffect.state = ButtonState.None;
        } else if(isSpecialEffect == true) {
            this.uiIconEffect.state = ButtonState.On;
        } else {
            this.uiIconEffect.state = ButtonState.Off;
        }

        switch(type) {
            case RewardType.Equipment:
                this.GetEquipment(id);
                break;
            case RewardType.Monster:
                this.GetMonster(id);
                break;
            case RewardType.Gene:
                this.GetGene(id, count);
                break;
            case RewardType.Item:
                this.GetItem(id, count);
                break;
            default:
                this.OnClickCloseButton(null);
                return;
        }
        this.rewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true);
        //아나콘다 가이드 퀘스트
        GuideQuestManager.instance.SendQuideQuestDungeonClear(DungeonManager.instance.curDungeon);//던전 클리어 보상
    }

    /// <summary>
    /// A live GameStage means the reward comes from clearing a dungeon; the title then depends on
    /// whether the current dungeon is a normal dungeon or a challenge, and outside a stage it is
    /// blank.
    /// </summary>
    private void SetTitle() {
        // 던전 클리어 보상이면 gameStage가 살아 있으니까 체크해서 처리.
        if(GameStage.instance != null) {
            string title = String.Empty;
            if(DungeonManager.instance.GetDungoenMissionType(DungeonManager.instance.curDungeonId) == DungeonStageType.NormalDungeon) {
                title = StringTableManager.GetString(UIText.FirstRewardTitleAtDungeon);
            } else {
                title = StringTableManager.GetString(UIText.FirstRewardTitleAsChallenge);
            }
            this.titileLabel.text = title;
        } else {
            this.titileLabel.text = String.Empty;
        }
    }

    /// <summary>
    /// Lets a caller replace the explanation after PlayReward has set it; the null check tolerates
    /// a prefab without this label.
    /// </summary>
    public void SetExplainRewardLabel(string message){
        if(this.explainRewardLabel != null){
            this.explainRewardLabel.text = message;
        }        
    }

    /// <summary>
    /// Looks up which lord skill the current dungeon grants, sets the same dungeon or challenge
    /// title SetTitle uses, and formats the skill name into the explanation; the return value is
    /// always true.
    /// </summary>
    private bool GetLordSkill() {
        int takeLoardSkillId = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(DungeonManager.instance.curDungeonId);
        string title = String.Empty;
        if(DungeonManager.instance.GetDungoenMissionType(DungeonManager.instance.curDungeonId) == DungeonStageType.NormalDungeon) {
            title = StringTableManager.GetString(UIText.FirstRewardTitleAtDungeon);
        } else {
            title = StringTableManager.GetString(UIText.FirstRewardTitleAsChallenge);
        }
        titileLabel.text = title;
        this.rewardIcon.UpdateDisplayAtLordSkill(takeLoardSkillId);
        ActiveData skillData = ActiveDataManager.GetData(takeLoardSkillId);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append(string.Format(StringTableManager.GetString(UIText.GetRewardLordSkill), skillData.name));
        explainRewardLabel.text = stringBuilder.ToString();

        return true;
    }

    private void GetGold(int gold) {
        // Gold, cash and mana stone share this pattern: a cost-style icon with the amount, and the
        // amount formatted into the localized explanation.
        this.rewardIcon.ShowIconAsCost(RewardType.Gold, gold);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardGold), gold);
    }

    private void GetCash(int cash) {
        this.rewardIcon.ShowIconAsCost(RewardType.RedRuby, cash);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardCash), cash);
    }

    private void GetMansStone(int stone) {
        this.rewardIcon.ShowIconAsCost(RewardType.ManaStone, stone);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardManastone), stone);
    }

    private void GetEquipment(long equipID) {
        // Equipment, monster and item rewards read the already granted instance from the inventory
        // managers, so the instance must exist before PlayReward is called.
        InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipID);
        this.rewardIcon.ShowIconAsEquipment(equipData.dataId, true, equipData.instanceId);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardEquipment), equipData.name);
    }

    private void GetMonster(long instanceID) {
        InventoryMonsterData monsterData = InventoryMonsterManager.instance.GetItem(instanceID);
        this.rewardIcon.ShowIconAsMonster(monsterData.dataId, true, instanceID);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardMonster), monsterData.name);
    }

    private void GetItem(long instanceID, int count) {
        InventoryItemData itemData = InventoryItemManager.instance.GetItem(instanceID);
        this.rewardIcon.ShowIconAsItem(itemData.data, count);
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardItem), itemData.name);
    }

    /// <summary>
    /// An empty or missing shop name produces an empty explanation rather than a format with an
    /// empty name.
    /// </summary>
    private void GetGacha(int shopID, int count) {
        ShopData shopData = ShopDataManager.GetData(shopID);
        string dataName = shopData != null ? shopData.name : string.Empty;
        this.rewardIcon.ShowIconAsGacha(RewardType.Gacha, shopID, count);
        if(string.IsNullOrEmpty(dataName)) {
            this.explainRewardLabel.text = string.Empty;
        } else {
            this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardItem), dataName);
        }        
    }

    private void GetGene(long geneID, int count) {
        // The long id is narrowed to int for the gene lookup; the creature name falls back to
        // empty when either the gene or its creature data is missing.
        GeneData geneData = GeneDataManager.instance.GetGeneData((int)geneID);
        this.rewardIcon.ShowIconAsGene(geneData, count, true);
        string creatureName = null;
        if (geneData == null) {
            creatureName = string.Empty;
        } else {
            CreatureData data = CreatureDataManager.GetData(geneData.geneID);
            if (data == null) {
                creatureName = string.Empty;
            } else {
                creatureName = data.name;
            }
        }
        this.explainRewardLabel.text = string.Format(StringTableManager.GetString(UIText.GetRewardGene), creatureName);
        // Overrides the dungeon title set earlier in PlayReward.
        this.titileLabel.text = StringTableManager.GetString(UIText.AchievementGetReward);
    }
    private void GetPVPStamina(int pvpStamina) {
        this.rewardIcon.ShowIconAsCost(RewardType.PVPStamina, pvpStamina, true);
        // Runs after PlayReward chose the effect state, so PVP stamina always hides the special
        // effect regardless of the flags passed.
        this.uiIconEffect.state = ButtonState.None;
        this.explainRewardLabel.text = StringTableManager.GetString(UIText.PVPQuestRewardDesc);
        this.titileLabel.text = StringTableManager.GetString(UIText.PVPQuestRewardTitle);
    }

    #region event
    private void OnClickCloseButton(GameObject go) {
        // A null sender marks a programmatic close from PlayReward or repeat play, which skips the
        // touch sound.
        if(go != null) {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }        

        this.CloseWindow();

        // Copying the event to a local before the null check keeps the invoke from failing if the
        // last subscriber leaves in between.
        OnCloseRewardHandler handler = this.OnCloseRewardEvent;
        if(handler != null) {
            handler();
        }
    }
    #endregion

    #region RepeatPlayEvent
    private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent) {
        switch(repeatPlayEvent) {
            case RepeatPlayEvent.NextStep:{
                    // Because this handler stays subscribed while hidden, a NextStep event
                    // arriving when the window is inactive must not fire a second close.
                    if(this.gameObject.activeSelf == false) {
                        return;
                    }
                    this.OnClickCloseButton(null);
                }
                break;
        }
    }
    #endregion
}
