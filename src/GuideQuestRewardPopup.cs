/*
 * Shows the reward for a guide quest sub-step in one of two modes. OpenPopup fills the labels and
 * the icon from the sub-step's reward table straight away. OpenPopupForFinalReward fills only the
 * text, hides the icon and swaps the OK button for the OFF button; a coroutine then plays a reward
 * effect, waits out its animation and reveals the same display. Opening pushes OnOkButtonPressed
 * onto InputController and closing removes it, so each open must be paired with a close, which the
 * OK handler performs.
 */
using UnityEngine;
using System.Collections;

public class GuideQuestRewardPopup : WindowGUI
{
    [SerializeField]
    private UIButton uiOkButton;
    [SerializeField]
    private UIButton uiOFFButton;
    [SerializeField]
    private UILabel uiGUITitle;
    [SerializeField]
    private UILabel uiRewardTitle;
    [SerializeField]
    private UILabel uiRewardMessage;

    [SerializeField]
    private RewardIcon uiRewardIcon;
    [SerializeField]
    private UILabel uiRewardValue;
    [SerializeField]
    private GameObject uiRewardBackground;

    protected override void Awake()
    {
        // Sets the OK caption and the window title once per instance; the reward texts are
        // refilled on every open by UpdateDistply.
        LocalizeDisplayText();
    }

    protected override void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so enable/disable cycles do not add the click
        // handler twice.
        UIEventListener.Get(uiOkButton.gameObject).onClick += OnOkButtonPressed;
    }

    protected override void OnDisable()
    {
        // Unity's overloaded null test also catches a button that was already destroyed during
        // teardown.
        if (uiOkButton != null)
        {
            UIEventListener.Get(uiOkButton.gameObject).onClick -= OnOkButtonPressed;
        }
    }

    protected override void OnDestroy()
    {

    }

    public override bool OpenWindow()
    {
        // Registers the OK handler with InputController as this popup's action. CloseWindow
        // removes the same delegate, so opens and closes must stay paired.
        InputController.instance.PushPopup(OnOkButtonPressed);

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnOkButtonPressed);
        return base.CloseWindow();
    }

    private void LocalizeDisplayText()
    {
        string text = StringTableManager.GetString(UIText.OK);
        uiOkButton.titleText = text;

        text = StringTableManager.GetString(UIText.GuideQuestRewardTitle);
        uiGUITitle.text = text;
    }

    /// <summary>
    /// Fills the title, message, icon and value label from the sub-step's reward table. The
    /// final-reward coroutine calls it again for the delayed reveal.
    /// </summary>
    private void UpdateDistply(GuideQuestSubDataNoTable rewardQuestSub)
    {
        uiRewardTitle.text = StringTableManager.GetStringAtValue(rewardQuestSub.currentQuestSubTable.questTitle);
        uiRewardMessage.text = StringTableManager.GetStringAtValue(102544);
        LobbyQuestReward questSubRewardTable = rewardQuestSub.currentQuestRewardTable;
        RewardType type = GuideQuestManager.GetRewardType(questSubRewardTable.rewardType);

        int value = 0;
        int value2 = 0;
        // Rewards shown as specific objects take rewardValue and rewardValue2 unchanged. Every
        // other type passes rewardValue through DataFunc.ConvertDecToHex and drops rewardValue2.
        // IEStartRewardAnimation repeats this split, so both copies must change together.
        switch (type)
        {
            case RewardType.Equipment:
            case RewardType.Monster:
            case RewardType.Gacha:
            case RewardType.Gene:
            case RewardType.Item:
            case RewardType.GachaSet:
                value = questSubRewardTable.rewardValue;
                value2 = questSubRewardTable.rewardValue2;
                break;
            default:
                value = DataFunc.ConvertDecToHex(questSubRewardTable.rewardValue);
                value2 = 0;
                break;
        }

        // None hides the icon and the value label and returns early; the background keeps whatever
        // state it already had.
        if (type == RewardType.None)
        {
            uiRewardIcon.gameObject.SetActive(false);
            uiRewardValue.text = string.Empty;
            uiRewardValue.gameObject.SetActive(false);
            return;
        }
        else
        {
            uiRewardIcon.gameObject.SetActive(true);
            uiRewardBackground.SetActive(true);
            // The value label starts hidden and is shown again only by the cost-type branch below.
            uiRewardValue.text = string.Empty;
            uiRewardValue.gameObject.SetActive(false);
            switch (type)
            {
                case RewardType.Equipment:
                    uiRewardIcon.ShowIconAsEquipment(value, true, -1L, true, true);
                    // Equipment icons are shown without the shared background.
                    uiRewardBackground.SetActive(false);
                    break;

                case RewardType.Monster:
                    uiRewardIcon.ShowIconAsMonster(value, true, -1L, value2, true);
                    break;

                case RewardType.Gene:
                    uiRewardIcon.ShowIconAsGene(GeneDataManager.instance.GetGeneData(value), value2, true);
                    break;

                case RewardType.Item:
                    uiRewardIcon.ShowIconAsItem(ItemManager.GetItem(value), value2, true, true, false, false, false);
                    break;

                case RewardType.Gacha:
                case RewardType.GachaSet:
                    // GachaSet is drawn with the Gacha icon type but keeps its own table values.
                    uiRewardIcon.ShowIconAsGacha(RewardType.Gacha, value, value2, true, true, true);
                    break;

                default:
                    // Any remaining type is treated as a cost reward: the icon shows the converted
                    // value, and the label prints that same number with default integer
                    // formatting.
                    uiRewardIcon.ShowIconAsCost(type, value, false, true, true, false, false, false);
                    uiRewardValue.text = string.Format("{0}", value);
                    uiRewardValue.gameObject.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the final-reward reveal. It plays the sound and the box effect and hands the reward to
    /// the effect component. It then waits for the animation plus the effect's delay, shows the
    /// full display and restores the OK button.
    /// </summary>
    private IEnumerator IEStartRewardAnimation(GuideQuestSubDataNoTable rewardQuestSub)
    {
        SoundManager.PlaySFX(UISoundType.GuideQuestFinalReward, gameObject);

        GameObject effect = EffectManager.PlayUIEffect(EffectId.RewardCoocooBox, gameObject, true, true);
        GuideQuestFinalRewardEffect effectComp = effect.GetComponent<GuideQuestFinalRewardEffect>();

        // Without the effect component there is no timing to follow, so the coroutine ends here
        // without revealing the reward.
        if (effectComp == null)
        {
            yield break;
        }

        LobbyQuestReward questSubRewardTable = rewardQuestSub.currentQuestRewardTable;
        RewardType type = GuideQuestManager.GetRewardType(questSubRewardTable.rewardType);
        int value = 0;
        int value2 = 0;
        switch (type)
        {
            case RewardType.Equipment:
            case RewardType.Monster:
            case RewardType.Gacha:
            case RewardType.Gene:
            case RewardType.Item:
            case RewardType.GachaSet:
                value = questSubRewardTable.rewardValue;
                value2 = questSubRewardTable.rewardValue2;
                break;
            default:
                value = DataFunc.ConvertDecToHex(questSubRewardTable.rewardValue);
                value2 = 0;
                break;
        }

        effectComp.SetRewardIcon(type, value, value2);

        float animaitionTime = effectComp.effectAnimation.clip.length;
        float untilIconSet = animaitionTime - effectComp.iconSetTiming;
        // The two waits add up to the clip length plus showRewardEffectDelay. For example, with a
        // 3 s clip, iconSetTiming 1 and delay 0.5, it waits 2 s and then 1.5 s, so the reveal
        // comes at 3.5 s.
        float unitlEffectEnd = animaitionTime - untilIconSet + effectComp.showRewardEffectDelay;

        yield return new WaitForSeconds(untilIconSet);
        yield return new WaitForSeconds(unitlEffectEnd);

        UpdateDistply(rewardQuestSub);

        uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true);

        SoundManager.PlaySFX(UISoundType.Reward, gameObject);

        // Only now does the OK button replace the OFF button, undoing the swap made in
        // OpenPopupForFinalReward.
        uiOkButton.gameObject.SetActive(true);
        uiOFFButton.gameObject.SetActive(false);
    }

    public void OpenPopupForFinalReward(GuideQuestSubDataNoTable rewardQuestSub)
    {
        OpenWindow();

        // Fills the text labels now; the icon, value and background this turns on are hidden again
        // until the coroutine reveals them.
        UpdateDistply(rewardQuestSub);

        uiRewardIcon.gameObject.SetActive(false);
        uiRewardValue.gameObject.SetActive(false);
        uiRewardBackground.SetActive(false);

        uiOkButton.gameObject.SetActive(false);
        uiOFFButton.gameObject.SetActive(true);

        // Started by name with the sub-step as its single argument, so it can also be stopped by
        // name.
        StartCoroutine("IEStartRewardAnimation", rewardQuestSub);
    }

    public void OpenPopup(GuideQuestSubDataNoTable rewardQuestSub)
    {
        OpenWindow();

        UpdateDistply(rewardQuestSub);

        uiOkButton.gameObject.SetActive(true);
        uiOFFButton.gameObject.SetActive(false);

        // Unlike the final-reward path, the icon effect and the sound play at once.
        uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true);

        SoundManager.PlaySFX(UISoundType.Reward, gameObject);
    }

    void OnOkButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();

        // When GuideQuestManager has no current sub-step, the guide quest UI is hidden along with
        // the popup.
        if (GuideQuestManager.instance.CurruntQuestSub == null)
        {
            EventGenerator.instance.HideGuideQuestUI();
        }
    }
}
