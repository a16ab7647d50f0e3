/*
 * Bingo level reward popup that shows one reward row per level and a gauge line between levels. It
 * animates the progress from the level last seen up to the current level. The last level shown is
 * saved together with the bingo event code. Whether the final reward has already been stamped is
 * saved in the same way. A new event code resets both values. After OpenWindow, UpdateDisplay
 * starts the fill effect. Each fill tween's finish callback then advances currentEffectLevel by
 * one until the current level plays its final effect.
 */
using UnityEngine;

public class BingoLvRewardInfoPopup : WindowGUI
{
    [SerializeField]
    UILabel uiTitleLabel;

    [SerializeField]
    UILabel uiSubTitleLabel;

    [SerializeField]
    UISprite uiBgSprite;

    [SerializeField]
    UIButton uiCloseBtn;

    [SerializeField]
    GameObject[] uiStampElementParents;

    [SerializeField]
    GameObject[] uiGaugeElementParents;

    [SerializeField]
    TweenFillAmount[] uiFillAmountTween;

    BingoLvRewardElement[]rewardInfoElements = null;
    /// <summary>
    /// Level whose effect is currently playing. It is reset in OnEnable and then advanced by
    /// StartFillEffect and OnFillLineEffectFinished.
    /// </summary>
    int currentEffectLevel = -1;

    public int _checkEffectLevel = -1;
    /// <summary>
    /// The cached value is loaded from storage only while IsInvalidValue holds for it, which is the
    /// case for the starting -1. The saved level counts only if the saved event code matches the
    /// current event. Otherwise level 1 and clear 0 are written out as a fresh start.
    /// </summary>
    public int checkEffectLevel
    {
        get
        {
            if (Global.IsInvalidValue(_checkEffectLevel))
            {
                // 저장된 값을 가져온다.
                string bingoCodeFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingocode");
                int eventCode = ES2.Exists(bingoCodeFile) ? ES2.Load<int>(bingoCodeFile) : Global.INVALID_VALUE;

                // When the event has changed, the clear flag is reset together with the level, so
                // the final stamp can play again for the new event.
                if (Global.IsInvalidValue(eventCode) || BingoEventManager.instance.eventCode != eventCode)
                {
                    _checkEffectLevel = 1;

                    ES2.Save(BingoEventManager.instance.eventCode, bingoCodeFile);
                    string bingoFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingolevel"); 
                    ES2.Save(1, bingoFile);

                    _checkEffectClear = 0;
                    string clearFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingoclear");
                    ES2.Save(0, clearFile);
                }
                else
                {
                    string bingoFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingolevel");
                    _checkEffectLevel = ES2.Exists(bingoFile) ? ES2.Load<int>(bingoFile) : 1;
                }

            }

            return _checkEffectLevel;
        }
        set
        {
            // An unchanged value returns early and does not write to storage. Any new value saves
            // the current event code next to it, so the getter will accept that value later.
            if (_checkEffectLevel == value)
                return;

            _checkEffectLevel = value;

            string code = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingocode");
            ES2.Save(BingoEventManager.instance.eventCode, code);

            string level = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingolevel");
            ES2.Save(value, level);
        }
    }

    int _checkEffectClear = -1;
    /// <summary>
    /// Works like checkEffectLevel, but for the flag that records whether the final reward stamp
    /// has been shown. It reads 0 when no value is saved, and PlayCurrentEffect sets it to 1.
    /// </summary>
    private int checkEffectClear
    {
        get
        {
            if (Global.IsInvalidValue(_checkEffectClear))
            {
                // 저장된 값을 가져온다.
                string bingoCodeFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingocode");
                int eventCode = ES2.Exists(bingoCodeFile) ? ES2.Load<int>(bingoCodeFile) : Global.INVALID_VALUE;

                if (Global.IsInvalidValue(eventCode) || BingoEventManager.instance.eventCode != eventCode)
                {
                    _checkEffectClear = 0;

                    ES2.Save(BingoEventManager.instance.eventCode, bingoCodeFile);
                    string clearFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingoclear");
                    ES2.Save(0, clearFile);
                }
                else
                {
                    string clearFile = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingoclear");
                    _checkEffectClear = ES2.Exists(clearFile) ? ES2.Load<int>(clearFile) : 0;
                }
            }

            return _checkEffectClear;
        }
        set
        {
            if (_checkEffectClear == value)
                return;

            _checkEffectClear = value;

            string code = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingocode");
            ES2.Save(BingoEventManager.instance.eventCode, code);

            string level = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "bingoclear");
            ES2.Save(value, level);
        }
    }

    protected override void Awake()
    {

    }

    protected override void OnEnable()
    {
        InputController.instance.PushPopup(OnCloseButtonPressed, false);

        UIEventListener.Get(uiCloseBtn.gameObject).onClick += OnCloseButtonPressed;

        // The rows are built only once, so enabling the popup again does not create them a second
        // time.
        if(rewardInfoElements == null)
        {
            rewardInfoElements = new BingoLvRewardElement[uiStampElementParents.Length];

            for(int i=0;i<uiStampElementParents.Length;i++)
            {
                WidgetGUIPrefabs gi = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                rewardInfoElements[i] = Instantiate(gi.bingoLvRewardElement) as BingoLvRewardElement;
                UtilFunc.SetTransform(rewardInfoElements[i].gameObject, uiStampElementParents[i].transform, gi.bingoElement.transform);
                rewardInfoElements[i].gameObject.transform.localPosition = Vector3.zero;
                rewardInfoElements[i].gameObject.SetActive(true);
                rewardInfoElements[i].SetStamp(false);

                // Row i gets its label from the event data whose eventLevel is i + 1 for the
                // current event code. If no entry matches, the row keeps whatever label text it
                // started with.
                foreach (BingoEventData bingoEventData in BingoEventDataManager.instance.data)
                {
                    if (bingoEventData.eventLevel == i + 1 && bingoEventData.eventCode == BingoEventManager.instance.eventCode)
                    {
                        BingoLineReward d = BingoLineRewardManager.GetDataWithValue(eBingoLineRewardData.code, bingoEventData.titleReward);
                        rewardInfoElements[i].SetLabel((ServerResourceType)d.rewardType, d.rewardValue01);
                    }
                }
            }
        }

        // All gauge lines start hidden, and StartFillEffect later turns on the ones that were
        // already reached.
        for(int i=0;i<uiGaugeElementParents.Length;i++)
        {
            uiGaugeElementParents[i].SetActive(false);
        }

        for(int i=0;i<uiFillAmountTween.Length;i++)
        {
            // Each fill tween's finish callback moves the animation on to the next level.
            uiFillAmountTween[i].SetOnFinished(OnFillLineEffectFinished);
        }

        currentEffectLevel = -1;

    }

    protected override void OnDisable()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        UIEventListener.Get(uiCloseBtn.gameObject).onClick -= OnCloseButtonPressed;
    }

    public override bool OpenWindow()
    {
        // The display is refreshed after the base open, which is after OnEnable has built the rows
        // and hidden the gauges.
        bool open = base.OpenWindow();
        UpdateDisplay();
        return open;
    }

    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    public void UpdateDisplay()
    {
        BingoEventData bingoEventData = BingoEventDataManager.instance.getEventData(BingoEventManager.instance.eventCode, BingoEventManager.instance.level);

        uiBgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(bingoEventData.popupImg, string.Empty);
        uiBgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(bingoEventData.popupImg, string.Empty);

        uiTitleLabel.text = bingoEventData.popupTitle;
        uiSubTitleLabel.text = bingoEventData.popupSubTitle;

        StartFillEffect(checkEffectLevel);
    }

    void StartFillEffect(int startIndex)
    {
        if(startIndex <= 1)
        {
            startIndex = 1;
        }

        currentEffectLevel = startIndex;

        for (int i=0; i< currentEffectLevel; i++)
        {
            ShowCheckLevel(i);
        }

        if (currentEffectLevel == BingoEventManager.instance.level)
        {
            PlayCurrentEffect(currentEffectLevel);
        }
        else
        {
            PlayLevelEffect(currentEffectLevel);
        }
    }

    void FillLine(int index, bool active, bool withEffect=false)
    {
        // An index outside the gauge array is ignored, so asking for a line past the last one only
        // affects the stamps.
        if(index < 0 || index >= uiGaugeElementParents.Length)
        {
            return;
        }

        uiGaugeElementParents[index].gameObject.SetActive(active);
        
        if (withEffect)
        {
            AnimationUtil.PlayTweenWithChildren(uiGaugeElementParents[index].gameObject, true, 0);
        }
    }

    void ShowCheckLevel(int index)
    {
        FillLine(index, true);

        // Line index i stands for having reached level i + 1, so the row stamped is the one before
        // it. Index 0 stamps nothing.
        if (index > 0 && index < rewardInfoElements.Length)
        {
            rewardInfoElements[index-1].SetStamp(true);
        }
    }

    void PlayLevelEffect(int index)
    {
        // The row for the level just passed gets its stamp with an effect, and the gauge line
        // beyond it fills with its tween.
        rewardInfoElements[index-1].SetStamp(true, true);

        FillLine(index, true, true);
    }

    void PlayCurrentEffect(int index,bool showEffect=false)
    {
        // 전체 클리어했는지
        bool isAllCleared = true;

        // Each character of the manager's data string is a board cell. A single '0' means the
        // board is not fully cleared.
        for (int i = 0; i < BingoEventManager.instance.data.Length; i++)
        {
            if (BingoEventManager.instance.data[i] == '0')
            {
                isAllCleared = false;
                break;
            }
        }

        if (isAllCleared)
        {
            // The top reward stamp plays only once per event, because the saved clear flag blocks
            // it on later openings.
            if (checkEffectClear != 1)
            {
                rewardInfoElements[index-1].SetStamp(true, showEffect);

                // 가장 위의 보상
                checkEffectClear = 1;
            }
        }
        else
        {
            // While the board is still incomplete, the current level's row shows the next-reward
            // marker and no stamp.
            rewardInfoElements[index-1].SetNext();
        }

        // Saving the level here means the next opening starts its animation from this level and
        // does not replay earlier ones.
        checkEffectLevel = index;
    }

    public void OnCloseButtonPressed(GameObject go)
    {
        CloseWindow();
    }

    void OnFillLineEffectFinished()
    {
        // A fill tween has finished, so the next level is played. Reaching the manager's level
        // ends the chain with the final effect, shown with its effect this time.
        currentEffectLevel++;

        if (currentEffectLevel == BingoEventManager.instance.level)
        {
            PlayCurrentEffect(currentEffectLevel, true);
        }
        else
        {
            PlayLevelEffect(currentEffectLevel);
        }
    }
}
