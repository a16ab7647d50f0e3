/*
 * Fills the detail panel for one mastery upgrade entry and turns the player's button presses into
 * requests on the mastery upgrade controller. UpdateMasteryInfo stores the entry, writes the name,
 * the current and next level labels and the effect text, then sets each button On or Off from the
 * controller's reserved and spent points. Each press handler checks its button's state first, so
 * an Off button only plays a cancel sound. Plus and minus reserve or unreserve a level, Cancel and
 * Init go straight to the controller, and Apply asks for confirmation before requesting the
 * upgrade. Every controller event re-runs the button-state pass so the buttons follow reserved
 * points.
 */
using System.Text;
using UnityEngine;

public class LordInfoMasteryInfoGUI : MonoBehaviour
{
    [SerializeField]
    private UILabel uiName;
    [SerializeField]
    private UILabel uiLevelCur;
    [SerializeField]
    private UILabel uiLevelCurInfo;
    [SerializeField]
    private UILabel uiLevelNext;
    [SerializeField]
    private UILabel uiLevelNextInfo;

    [SerializeField]
    private SpriteOnOff uiUpgradeButton;
    [SerializeField]
    private SpriteOnOff uiUpgradeSubtractionButton;
    [SerializeField]
    private SpriteOnOff uiApplyButton;
    [SerializeField]
    private SpriteOnOff uiCancelButton;
    [SerializeField]
    private SpriteOnOff uiInitButton;

    /// <summary>
    /// Entry last passed to UpdateMasteryInfo; the button handlers act on it and UpdateButtons
    /// reads it, so UpdateMasteryInfo must run before a controller event reaches UpdateButtons.
    /// </summary>
    private LordMasteryUpgrade data;

    public delegate void OnUpdateHandler(LordMasteryUpgrade data);

    public event OnUpdateHandler OnUpdateEvent;

    /// <summary>
    /// Both button objects are exposed so other GUI code can reach them; LordInfoMasteryGUI
    /// forwards them as decideButtonObj and leranMasteryButtonObj.
    /// </summary>
    public GameObject uiDecideButtonObj
    {
        get { return uiApplyButton.gameObject; }
    }

    public GameObject uiUpgradeButtonObj
    {
        get { return uiUpgradeButton.gameObject; }
    }

    private void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void Start()
    {
        uiUpgradeButton.SetLabel(StringTableManager.GetString(UIText.LordMenuUpgradePlus));
        uiUpgradeSubtractionButton.SetLabel(StringTableManager.GetString(UIText.LordMenuUpgradeMinus));
        uiInitButton.SetLabel(StringTableManager.GetString(UIText.Init));
        uiApplyButton.SetLabel(StringTableManager.GetString(UIText.CommonApply));
        uiCancelButton.SetLabel(StringTableManager.GetString(UIText.Cancel));

        // OnDestroy removes each handler again, with a check that the button still exists.
        UIEventListener.Get(uiUpgradeButton.gameObject).onClick += OnUpgradeButtonsPressed;
        UIEventListener.Get(uiUpgradeSubtractionButton.gameObject).onClick += OnUpgradeSubtracntionButtonsPressed;
        UIEventListener.Get(uiInitButton.gameObject).onClick += OnInitButtonsPressed;
        UIEventListener.Get(uiApplyButton.gameObject).onClick += OnApplyButtonsPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonsPressed;

        EventGenerator.instance.OnUpdateMasteryController += OnUpdateMastery;
    }

    void OnDestroy()
    {
        if (uiUpgradeButton != null)
        {
            UIEventListener.Get(uiUpgradeButton.gameObject).onClick -= OnUpgradeButtonsPressed;
        }
        if (uiUpgradeSubtractionButton != null)
        {
            UIEventListener.Get(uiUpgradeSubtractionButton.gameObject).onClick -= OnUpgradeSubtracntionButtonsPressed;
        }
        if (uiInitButton != null)
        {
            UIEventListener.Get(uiInitButton.gameObject).onClick -= OnInitButtonsPressed;
        }

        if (uiApplyButton != null)
        {
            UIEventListener.Get(uiApplyButton.gameObject).onClick -= OnApplyButtonsPressed;
        }

        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonsPressed;
        }

        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnUpdateMasteryController -= OnUpdateMastery;
        }
    }

    public void UpdateMasteryInfo(LordMasteryUpgrade lordMastery)
    {
        data = lordMastery;

        SetMasteryInfo(lordMastery);
        UpdateButtons();
    }


    private void SetMasteryInfo(LordMasteryUpgrade lordMastery)
    {
        LordMastery originalMastery = lordMastery.originalMastery;
        MasteryData masteryData = originalMastery.masteryData;

        
        byte MaxNo = (byte)originalMastery.maxNo;
        // Values use reservedLevel, the level including reserved but not yet applied points; for
        // example, reservedLevel 3 with factor 0.02 gives 0.06 now and 0.08 at level 4.
        float curValue = (lordMastery.reservedLevel * originalMastery.masteryFactor);

        int newMasteryLevel = lordMastery.reservedLevel + 1;

        // Clamped so the next-level text never goes past the maximum; at the maximum both levels
        // are equal and the next panel is hidden below.
        if (newMasteryLevel > MaxNo)
        {
            newMasteryLevel = MaxNo;
        }

        float newValue = (newMasteryLevel * originalMastery.masteryFactor);


        uiName.text = string.Format("{0}", originalMastery.name);


        // A reserved level of 0 means nothing is learned or reserved, so the current line shows
        // the learning conditions instead of an effect.
        if (0 < lordMastery.reservedLevel)
        {
            //current
            int lv = lordMastery.reservedLevel;
            string curLvText = string.Format(StringTableManager.GetString(UIText.LvPlusValue), lv);
            uiLevelCur.text = string.Format("{0}/{1}", curLvText, MaxNo);
            uiLevelCurInfo.text = string.Format(masteryData.desc, GetMasteryDisplayValue(masteryData.showType, curValue).ToString());

            //next
            int nlv = Mathf.Min(lordMastery.reservedLevel + 1, (int)MaxNo);
            // When lv is MaxNo, nlv is clamped to MaxNo as well, so this branch is the at-maximum
            // case and hides the next panel's parent.
            if (lv == MaxNo && nlv == MaxNo)
            {
                uiLevelNext.transform.parent.gameObject.SetActive(false);
                uiLevelNext.text = string.Empty;
                uiLevelNextInfo.text = string.Empty;
            }
            else
            {
                uiLevelNext.transform.parent.gameObject.SetActive(true);
                string nLvText = string.Format(StringTableManager.GetString(UIText.LvPlusValue), nlv);
                uiLevelNext.text = string.Format("{0}/{1}", nLvText, MaxNo.ToString());
                uiLevelNextInfo.text = string.Format(masteryData.desc, GetMasteryDisplayValue(masteryData.showType, newValue).ToString());
            }
        }
        else
        {
            // NeedConditionString also sets uiLevelCur's caption, so this branch does not write
            // the current level label itself.
            uiLevelCurInfo.text = NeedConditionString(masteryData);
            uiLevelNext.transform.parent.gameObject.SetActive(true);
            string nLvText = string.Format(StringTableManager.GetString(UIText.LvPlusValue), Mathf.Min(lordMastery.reservedLevel + 1, (int)MaxNo));
            uiLevelNext.text = string.Format("{0}/{1}", nLvText, (int)MaxNo);
            uiLevelNextInfo.text = string.Format(masteryData.desc, GetMasteryDisplayValue(masteryData.showType, newValue).ToString());
        }
    }

    /// <summary>
    /// Builds the text for an unlearned mastery and, as a side effect, sets uiLevelCur to either
    /// the effect caption or the need-condition caption. Spent points come from the controller for
    /// the mastery's category, and any category other than battle is treated as support.
    /// </summary>
    private string NeedConditionString(MasteryData data)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string typeName = string.Empty;
        int myMasteryTotalPoint =0 ;
        if (data.category == (int)LordMasteryType.BattleMastery)
        {
            typeName = StringTableManager.GetString(UIText.LordMenuBattleMastery);
            myMasteryTotalPoint = LordMasteryUpgradeController.instance.GetTotalSpendPoint(LordMasteryType.BattleMastery);
        }
        else
        {
            typeName = StringTableManager.GetString(UIText.LordMenuSupportMastery);
            myMasteryTotalPoint = LordMasteryUpgradeController.instance.GetTotalSpendPoint(LordMasteryType.SupportMastery);
        }

        // point
        if (data.lordpointRequire == 0)
        {
            // A mastery with no point requirement shows its not-learned description and skips the
            // required-mastery check.
            stringBuilder.Append(data.noLearnDesc);
            uiLevelCur.text = StringTableManager.GetString(UIText.LordMenuMasteryEffect);
        }
        else
        {
            if (data.lordpointRequire > myMasteryTotalPoint)
            {
                // Added when the points spent in this category are below the requirement; for
                // example, a requirement of 10 with 6 spent adds this line.
                string point = string.Format(StringTableManager.GetString(UIText.LordMenuLackMasteryTotalPoint), typeName, data.lordpointRequire);
                stringBuilder.Append(point);
                uiLevelCur.text = StringTableManager.GetString(UIText.CommonNeedCondition);
            }

            //require
            if (!LordMasteryUpgradeController.instance.CanLearnMasteryAtRequireMastery(data))
            {
                // The required mastery's name is looked up by masteryidRequire; a newline
                // separates it from a points line added above.
                MasteryData requireData = MasteryDataManager.GetData(data.masteryidRequire);
                string masteryName = requireData.name;
                string require = string.Format(StringTableManager.GetString(UIText.LordMenuNeedMasterRequireMastery), masteryName);
                if (!string.IsNullOrEmpty(stringBuilder.ToString()))
                {
                    stringBuilder.Append("\n");
                }
                stringBuilder.Append(require);
                uiLevelCur.text = StringTableManager.GetString(UIText.CommonNeedCondition);
            }

            //blank
            if (string.IsNullOrEmpty(stringBuilder.ToString()))
            {
                // Both conditions are met, so the panel falls back to the plain not-learned
                // description and the effect caption.
                stringBuilder.Append(data.noLearnDesc);
                uiLevelCur.text = StringTableManager.GetString(UIText.LordMenuMasteryEffect);
            }
        }

        return stringBuilder.ToString();
    }


    /// <summary>
    /// Turns a raw effect value into the text placed in the description format. Per1 multiplies by
    /// 100 and keeps two significant digits (0.123 gives "12"). Per2 and Per3 multiply by 1000 and
    /// 10000 and round to a whole number (0.012 under Per2 gives "12"). Default and any other type
    /// use the float's plain text.
    /// </summary>
    private string GetMasteryDisplayValue(byte displayType, float masteryValue)
    {
        switch ((MasteryDisplayType)displayType)
        {
            case MasteryDisplayType.Default:
                break;

            case MasteryDisplayType.Per1:
                masteryValue = masteryValue * 100f;
                return string.Format("{0:G2}", masteryValue);

            case MasteryDisplayType.Per2:
                masteryValue = masteryValue * 1000f;
                return string.Format("{0:0}", masteryValue);

            case MasteryDisplayType.Per3:
                masteryValue = masteryValue * 10000f;
                return string.Format("{0:0}", masteryValue);
        }

        return masteryValue.ToString();
    }

    private void UpdateButtons()
    {
        // Button states follow the controller's current category, not the category of the entry on
        // show.
        LordMasteryType currentType = LordMasteryUpgradeController.instance.currentMasteryType;
        int totalPoint = currentType == LordMasteryType.BattleMastery ?
                                LordUserManager.instance.lordData.battlePoint : LordUserManager.instance.lordData.supportPoint;
        int usedPoint = LordMasteryUpgradeController.instance.GetTotalSpendPoint(currentType);
        int reservePoint = LordMasteryUpgradeController.instance.GetTotalReservedLevelUp(currentType);
        LordMastery originalData = data.originalMastery;

        //init
        if (usedPoint > 0 && reservePoint == 0)
        {
            // Reset is offered only when points have been spent in this category and no level is
            // reserved, so a pending reservation must be applied or cancelled first.
            uiInitButton.state = ButtonState.On;
        }
        else
        {
            uiInitButton.state = ButtonState.Off;
        }

        //subtraction
        if (data.reservedLevel > originalData.masteryLevel)
        {
            // Minus stays on only while this entry's reserved level is above its committed
            // masteryLevel; for example, committed 2 and reserved 3 allow one step down.
            uiUpgradeSubtractionButton.state = ButtonState.On;
        }
        else
        {
            uiUpgradeSubtractionButton.state = ButtonState.Off;
        }

        //upgrade
        if (LordMasteryUpgradeController.instance.IsLearnableMaster(data))
        {
            uiUpgradeButton.state = ButtonState.On;
        }
        else
        {
            uiUpgradeButton.state = ButtonState.Off;
        }

        //apply/cancel
        if (reservePoint > 0)
        {
            // Apply and Cancel share one rule: both are on whenever any level is reserved in the
            // category.
            uiApplyButton.state = ButtonState.On;
            uiCancelButton.state = ButtonState.On;
        }
        else
        {
            uiApplyButton.state = ButtonState.Off;
            uiCancelButton.state = ButtonState.Off;
        }
    }

    private void OnUpgradeButtonsPressed(GameObject go)
    {
        // Off buttons still receive clicks; this check turns them into a cancel sound and sends no
        // request.
        if (uiUpgradeButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (data == null)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedSelectOne);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Only reserves the level on the controller; nothing is committed until Apply is
        // confirmed.
        LordMasteryUpgradeController.instance.ReserveUpMasteryPoint(data);
    }

    private void OnUpgradeSubtracntionButtonsPressed(GameObject go)
    {
        if (uiUpgradeSubtractionButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }
        if (data == null)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MasteryNeedSelectOne);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        LordMasteryUpgradeController.instance.ReserveDownMasteryPoint(data);
    }

    private void OnCancelButtonsPressed(GameObject go)
    {
        if (uiCancelButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        LordMasteryUpgradeController.instance.ReserveCancel();
    }

    private void OnApplyButtonsPressed(GameObject go)
    {
        if (uiApplyButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }
        // The confirmation text uses the selected entry's name and lordpointUse, and
        // OnProcessMasteryUpgrade sends the request only when the box returns OK.
        string message = string.Format(StringTableManager.GetString(UIText.LordMenuDoYouUpgradeMastery), 
                                        data.originalMastery.name, data.originalMastery.masteryData.lordpointUse);
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = message;
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.OnResultHandler += OnProcessMasteryUpgrade;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    private void OnInitButtonsPressed(GameObject go)
    {
        if (uiInitButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        // No sound or confirmation here; LordInfoMasteryGUI shows a message when the controller
        // raises its Init event.
        LordMasteryUpgradeController.instance.RequestInitMastery();
    }


    private void OnProcessMasteryUpgrade(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            return;
        }

        LordMasteryUpgradeController.instance.RequestUpgrade();
    }

    

    /// <summary>
    /// Runs for every event type, so the buttons follow reservations, applies, cancels and resets.
    /// </summary>
    private void OnUpdateMastery(LordSkillMsteryEventType type)
    {
        UpdateButtons();
    }
}
