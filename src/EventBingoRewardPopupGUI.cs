/*
 * Shows the rewards the bingo event has just granted, either one at a time or as a line-reward
 * animation. ShowCheckRewards must run first: it stores the reward list and turns each entry into
 * a type-and-values record in rewardIcons, then shows the first one through PlayReward.
 * ShowLineRewards reuses that list. It lays the rewards after the first into odd or even slot
 * groups and plays a box effect. When the box reports its icons have settled,
 * OnBoxDirectionIconSettle tweens them into those slots, and the first finished tween starts the
 * closing effect. Clicking the main icon or a slot opens a detail window for the matching
 * rewardIcons entry. Closing destroys the box effect and raises OnCloseRewardEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventBingoRewardPopupGUI : WindowGUI
{
    public delegate void OnCloseRewardHandler();
    /// <summary>
    /// Raised after the window has been closed by OnClickCloseButton.
    /// </summary>
    public event OnCloseRewardHandler OnCloseRewardEvent;
    
    [SerializeField] private UILabel titileLabel = null;
    [SerializeField] private UILabel explainRewardLabel = null;
    [SerializeField] private UILabel gachaLabel = null;

    [SerializeField] public RewardIcon rewardIcon = null;
    [SerializeField] GameObject rewardIconParents = null;
    [SerializeField] private UIButton closeButton = null;
    [SerializeField] GameObject[] lineRewardIconParents = null;
    [SerializeField] GameObject[] oddIconParents = null;
    [SerializeField] GameObject[] oddItemParents = null;
    [SerializeField] GameObject[] evenIconParents = null;
    [SerializeField] GameObject[] evenItemParents = null;

    private RewardType rewardType;
    private int rewardValue;
    /// <summary>
    /// Icons moved into the slots during the line animation. OnDisable destroys them and clears the
    /// list.
    /// </summary>
    List<RewardIcon> rewardEquipIcons = new List<RewardIcon>();
    List<BingoReward> rewards;
    List<BingoRewardIcon> rewardIcons;
    /// <summary>
    /// True when the reward count is even. That leaves an odd number of slots for the rewards after
    /// index 0, so the odd slot groups are used.
    /// </summary>
    bool isOddNumber = false;
    /// <summary>
    /// Makes sure the closing effect runs only once, even though every icon's tween reports
    /// completion. OnDisable resets it.
    /// </summary>
    bool isFinishingDirection = false;

    private void Awake()
    {
        closeButton.titleText = StringTableManager.GetString(UIText.OK);
        titileLabel.text = StringTableManager.GetStringAtValue(135175);
        gachaLabel.text = StringTableManager.GetString(UIText.GachaRewardCheckMail);
    }

    private void OnEnable()
    {
        // Back input is routed to OnClickCloseButton while the popup is enabled, and OnDisable
        // removes it again.
        InputController.instance.PushPopup(OnClickCloseButton);
        UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
        // The main icon's parent and every slot parent share OnClickRewardIcon, which works out
        // which reward was clicked from the sender.
        UIEventListener.Get(rewardIcon.transform.parent.gameObject).onClick += OnClickRewardIcon;
        for (int i = 0; i < oddItemParents.Length; ++i)
        {
            UIEventListener.Get(oddItemParents[i].gameObject).onClick += OnClickRewardIcon;
        }
        for (int i = 0; i < evenItemParents.Length; ++i)
        {
            UIEventListener.Get(evenItemParents[i].gameObject).onClick += OnClickRewardIcon;
        }
    }

    private void OnDisable()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
        }

        if (closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
        }
        if (rewardIcon != null)
        {
            UIEventListener.Get(rewardIcon.transform.parent.gameObject).onClick -= OnClickRewardIcon;
        }
        if(oddItemParents != null)
        {
            for (int i = 0; i < oddItemParents.Length; ++i)
            {
                UIEventListener.Get(oddItemParents[i].gameObject).onClick -= OnClickRewardIcon;
            }
        }
        if(evenItemParents != null)
        {
            for (int i = 0; i < evenItemParents.Length; ++i)
            {
                UIEventListener.Get(evenItemParents[i].gameObject).onClick -= OnClickRewardIcon;
            }
        }

        // Removes icons the line animation reparented into the slots, so a later showing starts
        // with empty slots.
        for (int i = 0; i < rewardEquipIcons.Count; ++i)
        {
            UtilFunc.Destroy(rewardEquipIcons[i].gameObject);
        }
        rewardEquipIcons.Clear();
        isFinishingDirection = false;
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// rewards[0] is the one reward shown on the single main icon. When it also carries a creature,
    /// that creature is queued in RewardPopupManager and played.
    /// </summary>
    public void ShowCheckRewards(List<BingoReward> rewards)
    {
        this.rewards = rewards;
        this.SetRewardIconStruct();
        this.PlayReward(rewardIcons[0].rewardType, rewardIcons[0].value1, rewardIcons[0].value2);

        if(rewards[0].reward_creature != null)
        {
            InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(rewards[0].reward_creature.crs_idx);
            RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
            // The popup back-button lock is released before the hero reward plays.
            InputController.instance.isPopupBackButtonLock = false;
            RewardPopupManager.instance.PlayReward();
            SystemNotificationManager.instance.Notify();
        }
    }

    /// <summary>
    /// Needs rewards to be set by an earlier ShowCheckRewards. The single-icon layout is hidden in
    /// favour of the slot groups.
    /// </summary>
    public void ShowLineRewards(bool isClear)
    {
        OpenWindow();

        rewardIcon.gameObject.SetActive(false);
        rewardIconParents.SetActive(false);
        gachaLabel.gameObject.SetActive(false);

        isOddNumber = rewards.Count % 2 == 0 ? true : false;
        this.SetLineRewardIconParents(rewards.Count);

        // The check starts at index 1, matching the slots, which hold the rewards after the first
        // one. The gacha mail note shows if any of those is a gacha or gacha set.
        for (int i = 1; i < rewards.Count; ++i)
        {
            if (rewards[i].reward_gacha != null || rewards[i].reward_gacha_set != null)
            {
                gachaLabel.gameObject.SetActive(true);
                break;
            }
        }

        int effectID = -1;
        // Scans the whole effect table. effectID ends as the position of the last entry whose
        // index field matches, or -1 if none does, and that position is then cast to EffectId.
        for(int i=0; i < ETCFXManager.instance.data.Length; ++i)
        {
            if (ETCFXManager.instance.data[i].index == 901) effectID = i;
        }

        GameObject go = EffectManager.PlayUIEffect((EffectId)effectID, this.gameObject, true);
        if (go != null)
        {
            go.SetActive(true);
        }
        NGUISetRenderQueue effectNGUIRQ = go.GetComponent<NGUISetRenderQueue>();
        effectNGUIRQ.SetRenderQueueAllRenderer(this.gameObject.GetComponent<UIPanel>());
        EventBingoLineRewardBox lineRewardBox = go.GetComponent<EventBingoLineRewardBox>();
        // The box gets the full list and the clear flag, and raises OnIconSettleEvent with the
        // icons to place into the slots.
        lineRewardBox.SetReward(rewards, isClear);
        lineRewardBox.OnIconSettleEvent += new EventBingoLineRewardBox.OnIconSettleHandler(this.OnBoxDirectionIconSettle);
    }

    /// <summary>
    /// Shows one reward on the main icon. Currency types show their amount from value1. The other
    /// types look up their data through the helper methods, using value2 as a count or level where
    /// it applies.
    /// </summary>
    public void PlayReward(RewardType type, int value1, int value2)
    {
        this.OpenWindow();

        rewardIcon.gameObject.SetActive(true);
        rewardIconParents.SetActive(true);
        gachaLabel.gameObject.SetActive(false);
        // The line-reward slot groups are hidden so only the single icon is visible.
        for (int i = 0; i < lineRewardIconParents.Length; ++i)
        {
            lineRewardIconParents[i].SetActive(false);
        }

        string name = string.Empty;
        switch (type)
        {
            case RewardType.Gold:
                name = StringTableManager.GetString(UIText.CommonGold);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            case RewardType.RedRuby:
                name = StringTableManager.GetString(UIText.CommonCash);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            // 마나스톤
            case RewardType.ManaStone:
                name = StringTableManager.GetString(UIText.CommonManaStone);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            // 우호포인트
            case RewardType.FriendshipPoint:
                name = StringTableManager.GetString(UIText.CommonMailFriendshipBox);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            // 스태미나
            case RewardType.Stamina:
                name = StringTableManager.GetString(UIText.CommonEnergy);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            case RewardType.Coin:
                name = StringTableManager.GetString(UIText.CommonCoin);
                rewardIcon.ShowIconAsCost(type, value1, true);
                break;

            case RewardType.Equipment:
                this.GetEquipment(value1);
                break;

            case RewardType.Monster:
                this.GetMonster(value1, value2);
                break;

            case RewardType.Gene:
                this.GetGene(value1, value2);
                break;

            case RewardType.Item:
                this.GetItem(value1, value2);
                break;

            case RewardType.Costume:
                // value1 is passed through DataFunc.ConvertDecToHex before the costume lookup, the
                // same way OnClickRewardIcon does for costumes.
                this.GetCostume(DataFunc.ConvertDecToHex(value1));
                break;

            case RewardType.Gacha:
            case RewardType.GachaSet:
                // Gacha sets use the same path as gachas, and the mail note is shown for both.
                GetGacha(value1, value2);
                gachaLabel.gameObject.SetActive(true);
                break;

            default:
                // Any type not handled above closes the popup at once. The null sender skips the
                // touch sound, and returning early skips the effect and sound below.
                OnClickCloseButton(null);
                return;
        }
        rewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true);


        SoundManager.PlaySFX(UISoundType.Reward, this.gameObject);
        // Removed before adding, so repeated rewards keep a single handler on the icon.
        UIEventListener.Get(rewardIcon.uiRewardIcon.gameObject).onClick -= OnClickRewardIcon;
        UIEventListener.Get(rewardIcon.uiRewardIcon.gameObject).onClick += OnClickRewardIcon;
    }

    public void SetExplainRewardLabel(string message)
    {
        if(explainRewardLabel != null)
        {
            explainRewardLabel.text = message;
        }
    }

    private void GetEquipment(int equipID)
    {
        EquipTable equipTable = EquipTableManager.GetData(equipID);
        rewardIcon.ShowIconAsEquipment(equipID, true, -1, false, false);
    }

    private void GetMonster(int instanceID, int count)
    {
        CreatureData creatureData = CreatureDataManager.GetData(instanceID);
        rewardIcon.ShowIconAsMonster(instanceID, true, -1, count, false);
    }

    private void GetItem(int instanceID, int count)
    {
        Item item = ItemManager.GetItem(instanceID);
        rewardIcon.ShowIconAsItem(item, count, true);
    }

    private void GetGacha(int shopID, int count)
    {
        ShopData shopData = ShopDataManager.GetData(shopID);
        string name = shopData != null ? shopData.name : string.Empty;
        // The icon is always shown as RewardType.Gacha, whatever the shop entry's type.
        rewardIcon.ShowIconAsGacha(RewardType.Gacha, shopID, count, true);
    }

    private void GetGene(int geneID, int count)
    {
        GeneData geneData = GeneDataManager.instance.GetGeneData(geneID);
        rewardIcon.ShowIconAsGene(geneData, count, true);
    }

    private void GetCostume(int costumeId)
    {
        CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, costumeId);
        rewardIcon.ShowIconAsCostume(costumeData);
    }

    /// <summary>
    /// count is the total number of rewards. Only count - 1 slots are activated in the chosen
    /// group, because index 0 is not placed in a slot. Example: 5 rewards gives isOddNumber false
    /// and the first 4 even slots active.
    /// </summary>
    void SetLineRewardIconParents(int count)
    {
        lineRewardIconParents[0].SetActive(isOddNumber);
        lineRewardIconParents[1].SetActive(!isOddNumber);

        if(isOddNumber)
        {
            for(int i = 0; i < oddItemParents.Length; ++i)
            {
                if(i < count - 1)
                {
                    oddItemParents[i].SetActive(true);
                }
                else
                {
                    oddItemParents[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < evenItemParents.Length; ++i)
            {
                if (i < count - 1)
                {
                    evenItemParents[i].SetActive(true);
                }
                else
                {
                    evenItemParents[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Builds one record per reward in list order. The first field that is positive or non-null
    /// wins, checked in the order below, so a reward holding both gold and an item is recorded as
    /// gold.
    /// </summary>
    void SetRewardIconStruct()
    {
        if(rewardIcons == null)
        {
            rewardIcons = new List<BingoRewardIcon>();
        }
        else
        {
            rewardIcons.Clear();
        }

        BingoRewardIcon rewardIcon;
        // A reward with none of these fields still adds a record with BingoRewardIcon's default
        // values, so indexes keep lining up with rewards.
        foreach (BingoReward reward in rewards)
        {
            rewardIcon = new BingoRewardIcon();
            if (reward.reward_gold > 0)
            {
                rewardIcon.rewardType = RewardType.Gold;
                rewardIcon.value1 = reward.reward_gold;
                // Currency records use -1 for value2, since only an amount is needed.
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_jewelry > 0)
            {
                rewardIcon.rewardType = RewardType.RedRuby;
                rewardIcon.value1 = reward.reward_jewelry;
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_manastone > 0)
            {
                rewardIcon.rewardType = RewardType.ManaStone;
                rewardIcon.value1 = reward.reward_manastone;
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_friendship_point > 0)
            {
                rewardIcon.rewardType = RewardType.FriendshipPoint;
                rewardIcon.value1 = reward.reward_friendship_point;
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_stamina > 0)
            {
                rewardIcon.rewardType = RewardType.Stamina;
                rewardIcon.value1 = reward.reward_stamina;
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_coin > 0)
            {
                rewardIcon.rewardType = RewardType.Coin;
                rewardIcon.value1 = reward.reward_coin;
                rewardIcon.value2 = -1;
            }
            else if (reward.reward_equipment != null)
            {
                rewardIcon.rewardType = RewardType.Equipment;
                // Item-like codes are turned into integers with DataFunc.ConvertHexU32. value2
                // carries the count, or the monster level for monsters.
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_equipment.equip_code);
                rewardIcon.value2 = 1;
            }
            else if (reward.reward_monster != null)
            {
                rewardIcon.rewardType = RewardType.Monster;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_monster.mon_code);
                rewardIcon.value2 = reward.reward_monster.mon_level;
            }
            else if (reward.reward_gene != null)
            {
                rewardIcon.rewardType = RewardType.Gene;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_gene.gene_code);
                rewardIcon.value2 = reward.reward_gene.gene_count;
            }
            else if (reward.reward_item != null)
            {
                rewardIcon.rewardType = RewardType.Item;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_item.item_code);
                rewardIcon.value2 = reward.reward_item.item_count;
            }
            else if (reward.reward_gacha != null)
            {
                rewardIcon.rewardType = RewardType.Gacha;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_gacha.gacha_code);
                rewardIcon.value2 = reward.reward_gacha.gacha_count;
            }
            else if (reward.reward_gacha_set != null)
            {
                // Gacha sets are recorded as RewardType.Gacha, so the GachaSet case of PlayReward
                // is not reached from these records.
                rewardIcon.rewardType = RewardType.Gacha;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_gacha_set.gacha_set_code);
                rewardIcon.value2 = reward.reward_gacha_set.gacha_set_count;
            }
            else if(reward.reward_costume != null)
            {
                rewardIcon.rewardType = RewardType.Costume;
                rewardIcon.value1 = DataFunc.ConvertHexU32(reward.reward_costume.costume_code);
                rewardIcon.value2 = 1;
            }
            rewardIcons.Add(rewardIcon);
        }
    }

    /// <summary>
    /// go is null when called from PlayReward for an unsupported type, and then no touch sound
    /// plays.
    /// </summary>
    private void OnClickCloseButton(GameObject go)
    {
        if(go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        // Destroys the line-reward box effect if one was spawned under this window, so it does not
        // stay behind after closing.
        EventBingoLineRewardBox boxReward = this.gameObject.GetComponentInChildren<EventBingoLineRewardBox>();
        if(boxReward != null)
        {
            UtilFunc.Destroy(boxReward.gameObject);
        }
        
        this.CloseWindow();

        // The event is copied to a local before the null check and raised only after the window
        // has closed.
        OnCloseRewardHandler handler = OnCloseRewardEvent;
        if (handler != null)
        {
            handler.Invoke();
        }
    }

    private void OnClickRewardIcon(GameObject go)
    {
        int index = -1;
        // Index 0 is the main icon, matched by either its parent or its inner widget. Slot i in
        // the current parity group maps to reward i + 1.
        if (go.gameObject.Equals(rewardIcon.transform.parent.gameObject) || (rewardIcon.uiRewardIcon != null && go.gameObject.Equals(rewardIcon.uiRewardIcon.gameObject))) index = 0;
        else
        {
            GameObject[] items;
            if (isOddNumber) items = oddItemParents;
            else items = evenItemParents;
            for(int i = 0; i < items.Length; ++i)
            {
                if (go.gameObject.Equals(items[i]))
                {
                    index = i + 1;
                    break;
                }
            }
        }

        // Records with an invalid value1 or no type do nothing, not even a sound.
        if (Global.IsInvalidValue(rewardIcons[index].value1) || rewardIcons[index].rewardType == RewardType.None)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        switch (rewardIcons[index].rewardType)
        {
            // 골드, 보석, 마나석, 우호포인트, 스테미나, 가챠, 코인, 유전자, 아이템
            case RewardType.Gold:
            case RewardType.RedRuby:
            case RewardType.ManaStone:
            case RewardType.FriendshipPoint:
            case RewardType.Stamina:
            case RewardType.Gacha:
            case RewardType.Coin:
            case RewardType.Gene:
            case RewardType.Item:
            case RewardType.GachaSet:
                // All currency, gacha, gene and item types share one detail popup, which receives
                // only the type and value1.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
                RewardDetailPopup rewardDetailPopup = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
                rewardDetailPopup.UpdateDisplay(rewardIcons[index].rewardType, rewardIcons[index].value1);
                break;

            // 몬스터
            case RewardType.Monster:
                MonsterDetailPopup monsterDetailPopup = GUIManager.instance.OpenAndReturnWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
                monsterDetailPopup.UpdateDisplayAsCreatureDataID(InventorySelectModeType.Ingredient, rewardIcons[index].value1, rewardIcons[index].value2);
                break;

            // 장비
            case RewardType.Equipment:
                EquipmentInfoPopupGUI equipmentPopup = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
                EquipTable equipTable = EquipTableManager.GetData(rewardIcons[index].value1);
                if (equipTable != null)
                {
                    equipmentPopup.UpdateDisplay(equipTable);
                }
                break;

            // Opening the costume screen closes this popup, the reward list and the bingo window
            // first.
            case RewardType.Costume:
                CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, DataFunc.ConvertDecToHex(rewardIcons[index].value1));
                InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(costumeData.creatureId);
                GUIManager.instance.CloseWindow(WindowType.EventBingoRewardPopupGUI);
                GUIManager.instance.CloseWindow(WindowType.EventBingoReward);
                GUIManager.instance.CloseWindow(WindowType.EventBingo);
                GUIManager.instance.OpenWindow(WindowType.CostumeGUI);
                CostumeGUI costumeGUI = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;
                // If the player has no creature using this costume, the creature's table data is
                // used instead. For a lord table ID, the lord's current costume replaces the
                // looked-up one.
                if (creatureData == null)
                {
                    CreatureData cData = CreatureDataManager.GetData(costumeData.creatureId);
                    if(GameRule.instance.IsLordTableID(cData.creatureId))
                    {
                        costumeData = LordUserManager.instance.lordData.costumeData;
                    }
                    costumeGUI.SetCreatureCostume(cData, costumeData);
                }
                else
                {
                    costumeGUI.SetCreatureCostume(creatureData);
                }
                break;
        }
    }

    /// <summary>
    /// Each icon is parented to the slot with the same index in the current parity group, then
    /// tweened over 0.25 seconds to the slot's origin at unit scale. Only the position tween
    /// reports back, through OnCompleteTween.
    /// </summary>
    private void OnBoxDirectionIconSettle(List<RewardIcon> rewardIcons)
    {
        GameObject[] items;
        if (isOddNumber) items = oddIconParents;
        else items = evenIconParents;
        for (int i = 0; i < rewardIcons.Count; ++i)
        {
            EventBingoRewardPopupGUI window = GUIManager.instance.GetWindow<EventBingoRewardPopupGUI>(WindowType.EventBingoRewardPopupGUI);
            rewardIcons[i].gameObject.transform.parent = items[i].transform;
            rewardEquipIcons.Add(rewardIcons[i]);

            float tweenDuration = 0.25f;

            TweenPosition Pos = rewardIcons[i].gameObject.AddComponent<TweenPosition>();
            Pos.from = rewardIcons[i].gameObject.transform.localPosition;
            Pos.to = Vector3.zero;
            Pos.duration = tweenDuration;
            Pos.ResetToBeginning();
            Pos.OnCompleteEvent += OnCompleteTween;
            Pos.enabled = true;

            TweenScale Scale = rewardIcons[i].gameObject.AddComponent<TweenScale>();
            Scale.from = rewardIcons[i].gameObject.transform.localScale;
            Scale.to = Vector3.one;
            Scale.duration = tweenDuration;
            Scale.ResetToBeginning();
            Scale.enabled = true;
        }
    }

    public void OnCompleteTween()
    {
        if (isFinishingDirection)
        {
            return;
        }

        // The first tween to finish starts the closing effect, and isFinishingDirection blocks the
        // later ones.
        StartCoroutine(OnFinishDirection());
    }

    IEnumerator OnFinishDirection()
    {
        isFinishingDirection = true;
        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, this.gameObject, true);
        SoundManager.PlaySFX(UISoundType.LaboratoryGetManaStoneJackpot, this.gameObject);

        // Creature rewards are queued starting from index 1, so the creature on rewards[0],
        // already handled by ShowCheckRewards, is not queued again here.
        for (int i = 1; i < rewards.Count; ++i)
        {
            if (rewards[i].reward_creature != null)
            {
                InventoryCreatureData newCreatureData = InventoryCreatureManager.instance.GetItem(rewards[i].reward_creature.crs_idx);
                RewardPopupManager.instance.AddRewardHero(newCreatureData, RecruitType.DNA);
                InputController.instance.isPopupBackButtonLock = false;
                RewardPopupManager.instance.PlayReward();
                SystemNotificationManager.instance.Notify();
            }
        }

        // The coroutine ends after this two-second wait, and the popup stays open until it is
        // closed.
        yield return new WaitForSeconds(2f);
    }
}
