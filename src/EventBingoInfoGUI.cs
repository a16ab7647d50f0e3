// file:EventBingoInfoGUI.cs
using UnityEngine;

/// <summary>
/// Help window for the bingo coin event. It fills its labels from the string table, and it closes
/// through the OK button or through the popup action it registers with InputController.
/// </summary>
public class EventBingoInfoGUI : WindowGUI
{
    [SerializeField] private UIButton showRewardButton          = null;
    [SerializeField] private UIButton OkButton                  = null;

    [SerializeField] private UILabel popupTileLabel             = null;
    [SerializeField] private UILabel infoNameLabel              = null;
    [SerializeField] private UILabel infoDescLabel              = null;
    [SerializeField] private UILabel rewardItemNameLabel        = null;
    [SerializeField] private UILabel rewardConditionLabel       = null;

    [SerializeField] private UIPanel rewardDetailPopup          = null;
    [SerializeField] private UILabel popupRewardItemNameLabel   = null;
    [SerializeField] private UILabel popupRewardDescriptionLabel= null;

    /// <summary>
    /// Only the OK caption is set once here; every other label is filled again on each enable, so
    /// its text follows the current coin event data.
    /// </summary>
    protected override void Awake()
    {
        if (OkButton != null)
            OkButton.titleText = StringTableManager.GetString(UIText.OK);
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so each enable cycle holds exactly one
    /// subscription per button.
    /// </summary>
    protected override void OnEnable()
    {
        //Touch Input Setting
        InputController.instance.PushPopup(OnClickOKButton, false);

        //Event Listener
        if (showRewardButton != null)
            UIEventListener.Get(showRewardButton.gameObject).onClick += OnClickRewardButton;

        if (OkButton != null)
            UIEventListener.Get(OkButton.gameObject).onClick += OnClickOKButton;

        EventCoinEventInfo coinInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
        // With no bingo coin event, the method stops after input is wired, so the labels keep
        // whatever text they held before.
        if (coinInfo == null) return;

        popupTileLabel.text = StringTableManager.GetString(UIText.BingoHelpTitle);
        infoNameLabel.text = StringTableManager.GetString(UIText.BingoHelpSubTitle);
        // The coin name list is indexed by the language value cast to byte, so it needs an entry
        // at that position for the current language.
        infoDescLabel.text = string.Format(StringTableManager.GetString(UIText.BingoHelpDesc), coinInfo.coinName[(byte)GameConfig.instance.language]);
        rewardItemNameLabel.text = StringTableManager.GetString(UIText.BingoHelpRewardTitle);
        rewardConditionLabel.text = StringTableManager.GetString(UIText.BingoHelpRewardDesc);

        popupRewardItemNameLabel.text = StringTableManager.GetString(UIText.BingoHelpRewardTitle);
        popupRewardDescriptionLabel.text = StringTableManager.GetString(UIText.BingoHelpRewardPopupDesc);
    }

    protected override void OnDisable()
    {
        // Checked for null here, unlike in OnEnable, so the button cleanup below still runs when
        // no InputController instance exists.
        if (InputController.instance != null)
            InputController.instance.RemoveAtPopupAction(OnClickOKButton);

        if (showRewardButton != null)
            UIEventListener.Get(showRewardButton.gameObject).onClick -= OnClickRewardButton;

        if (OkButton != null)
            UIEventListener.Get(OkButton.gameObject).onClick -= OnClickOKButton;
    }

    void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }

    protected virtual void OnClickRewardButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Only shows the detail panel; nothing in this class hides it again.
        rewardDetailPopup.gameObject.SetActive(true);
    }
}
