/*
 * Shows the short-term dormant attendance popup as a single row of four day slots. OpenWindow
 * reads the user's attendance data and marks the checked days, the missed past days and today's
 * slot from the server check list. It then clones a hidden template element for each day found in
 * the attendance tables. Start runs a coroutine that, after two timed effects, switches today's
 * slot to its animated checked state. CloseWindow removes the popup action, resets the stored
 * check count to -1 and raises the post-attendance and destroy GUI events.
 */
using System.Collections;
using UnityEngine;

public class ShortTermDormantAttendancePopupGUI : WindowGUI
{
    #region Inspector

    [SerializeField]
    private ShortTermAttendanceCheckElement element;

    [SerializeField]
    private GameObject rootOfElements = null;

    [SerializeField]
    private UIButton uiCloseButton;

    [SerializeField]
    private UILabel uiTitle;

    [SerializeField]
    private UILabel uiDescLabel;

    [SerializeField]
    private UILabel uiWarningNoticeLabel;

    [SerializeField]
    private UILabel uiBottomLabel;

    private ShortTermAttendanceCheckElement selectItem = null;

    /// <summary>
    /// These readonly offsets have no initializer and are not assigned anywhere in the class, so
    /// they stay 0 and the first slot sits at the parent's origin.
    /// </summary>
    private readonly float xOffset;
    private readonly float yOffset;

    [SerializeField]
    private float boxTwinkleStarTime = 1.5f;

    [SerializeField]
    private float boxTwinkleScale = 0.2f;

    [SerializeField]
    private float effectExplosionTime = 1.0f;

    [SerializeField]
    private float effectScale = 0.2f;
    #endregion

    /// <summary>
    /// Horizontal and vertical spacing between slots: column 2 is placed at x = 0 + 2 * 245 = 490.
    /// </summary>
    private readonly float xSpace = 245.0f;
    private readonly float ySpace = 298.6f;

    /// <summary>
    /// One row of four columns gives four slots, which also sizes the day flag array in OpenWindow.
    /// </summary>
    private readonly int rowsInColumn = 1;
    private readonly int columnsInRow = 4;

    private Vector3[] flagPosition = new Vector3[2];

    //---------------------------------------------------------------------------------------
    protected override void Awake()
    {
        // Enables the popup's own TweenScale, if it has one, without calling the base Awake.
        TweenScale scale = base.gameObject.GetComponent<TweenScale>() as TweenScale;
        if (scale != null)
        {
            scale.enabled = true;
        }
    }

    //---------------------------------------------------------------------------------------
    protected override void OnEnable()
    {
    }

    //---------------------------------------------------------------------------------------
    protected override void OnDisable()
    {
    }

    //---------------------------------------------------------------------------------------
    protected override void Start()
    {
        // The close listener is attached here and removed in OnDestroy, because OnEnable and
        // OnDisable are empty overrides.
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCancelButtonPressed;
        }

        // selectItem is set by OpenWindow when it builds today's slot; without it no check effect
        // plays.
        if (selectItem != null)
        {
            StartCoroutine(IEAttendanceCheckEffect(selectItem));
        }
    }

    //---------------------------------------------------------------------------------------
    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCancelButtonPressed;
        }
    }

    //---------------------------------------------------------------------------------------
    public override bool OpenWindow()
    {
        LordUser lordUser = LordUserManager.instance.lordUser;
        AttendanceShort serverData = lordUser.shortTermTargetAttendanceData;
        // The stored check count is one-based, so a count of 3 gives index 2, the third slot.
        int attendanceCount = lordUser.shortTermTargetAttendanceCheckCount - 1;

        // Without server data or a check list the popup closes itself, which also runs the resets
        // in CloseWindow, and reports failure.
        if (serverData == null || serverData.check_list == null)
        {
            CloseWindow();
            return false;
        }

        string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermdormantattendanceinfo");
        // Writes -1 under the shorttermdormantattendanceinfo save path every time the popup opens
        // with data.
        ES2.Save(-1, filePath);

        InputController.instance.PushPopup(OnCancelButtonPressed, false);

        ShortAttendPopup attendancePopup = ShortAttendPopupManager.instance.GetDataWithDay(serverData.popup_code);
        ShortAttendData[] attendanceArray = ShortAttendDataManager.instance.GetShortAttendanceData(attendancePopup);

        uiTitle.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendancePopup.popupTitle));
        uiDescLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendancePopup.popupDesc));
        uiWarningNoticeLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(attendancePopup.popupWarning));
        uiBottomLabel.text = StringTableManager.instance.GetDataId(25112);

        // The template stays hidden, and each day is an active clone of it.
        element.gameObject.SetActive(false);

        byte[] checkedArray = null;
        bool[] isDailyAttendanceCheckDay = new bool[rowsInColumn * columnsInRow];

        checkedArray = serverData.check_list.ToArray();

        if (Global.IsValidValue(attendanceCount) == true)
        {
            // Today's slot is marked when the check list is longer than its index or it is the
            // first day; for index 2 and a list of three entries, slot 2 is marked.
            if (checkedArray.Length > attendanceCount || attendanceCount == 0)
            {
                isDailyAttendanceCheckDay[attendanceCount] = true;
            }
        }

        // Check list entries are one-based days; after subtracting 1 as a byte, an entry of 0
        // wraps to 255 and, like any entry above 4, is skipped by the length test.
        for (int ii = 0; ii < checkedArray.Length; ++ii)
        {
            byte checkDay = (byte)(checkedArray[ii] - 1);
            if (checkDay >= isDailyAttendanceCheckDay.Length || Global.IsInvalidValue(checkDay))
            {
                continue;
            }

            isDailyAttendanceCheckDay[checkDay] = true;
        }

        for (int row = 0; row < rowsInColumn; ++row)
        {
            for (int col = 0; col < columnsInRow; ++col)
            {
                // Slots are numbered row by row; row 0 runs left to right and later rows would run
                // right to left, but with a single row only the first placement is used.
                int day = col + (row * columnsInRow);

                // attendanceArray needs at least four entries; a null entry leaves that slot
                // empty.
                ShortAttendData shortAttendanceData = attendanceArray[day];
                if (shortAttendanceData == null)
                {
                    continue;
                }

                ShortTermAttendanceCheckElement checkElement = Instantiate(element) as ShortTermAttendanceCheckElement;
                checkElement.gameObject.SetActive(true);
                UtilFunc.SetTransform(checkElement.gameObject, rootOfElements.transform, checkElement.gameObject.transform);

                if (row == 0)
                {
                    checkElement.gameObject.transform.localPosition = new Vector3(xOffset + (col * xSpace), yOffset - (row * ySpace), 0.0f);
                }
                else
                {
                    checkElement.gameObject.transform.localPosition = new Vector3(xOffset + ((columnsInRow - 1 - col) * xSpace), yOffset - (row * ySpace), 0.0f);
                }

                checkElement.gameObject.transform.localScale = Vector3.one;

                bool isOffDay = false;
                bool isChecked = false;

                if (isDailyAttendanceCheckDay[day] == true)
                {
                    isChecked = true;
                }

                // An unchecked day before today counts as missed and shows its off marker.
                if (isChecked == false && day < attendanceCount)
                {
                    isOffDay = true;
                }

                // Today's slot is kept for the effect started in Start and is never shown as off.
                if (day == attendanceCount)
                {
                    selectItem = checkElement;
                    isOffDay = false;
                }

                checkElement.gameObject.name = string.Format("Day_{0}", day.ToString());

                RewardType rewardType = GetRewardType(shortAttendanceData.resourceType);

                // The table's name is passed as the description id, display as the icon sprite
                // name, and the two resource values as code and value.
                checkElement.SetReward(day, attendanceCount, rewardType, shortAttendanceData.name, shortAttendanceData.display, shortAttendanceData.resourceValue01, shortAttendanceData.resourceValue02, isChecked, isOffDay);
            }
        }

        return base.OpenWindow();
    }

    //---------------------------------------------------------------------------------------
    private IEnumerator IEAttendanceCheckEffect(ShortTermAttendanceCheckElement element)
    {
        // After boxTwinkleStarTime seconds, a small reward effect plays under the element's effect
        // root and its particles are resized to boxTwinkleScale.
        yield return new WaitForSeconds(boxTwinkleStarTime);

        GameObject effectObject = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);

        effectObject.transform.parent = element.rootOfEffect.gameObject.transform;
        effectObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        ParticleSystem[] particleSystems = effectObject.GetComponentsInChildren<ParticleSystem>();
        if (particleSystems != null)
        {
            for (int ii = 0; ii < particleSystems.Length; ++ii)
            {
                if (particleSystems[ii] != null)
                {
                    particleSystems[ii].startSize = boxTwinkleScale;
                }
            }
        }

        // After effectExplosionTime more seconds, the slot switches to its today state, which
        // starts its tweens and flag animation, and a second effect scaled by effectScale plays.
        yield return new WaitForSeconds(effectExplosionTime);

        element.SetChecked(true, false, false, true);

        effectObject = EffectManager.PlayUIEffect(EffectId.ShortTermAttendanceEffect, element.rootOfEffect, true, true);
        if (effectObject != null)
        {
            effectObject.transform.parent = element.rootOfEffect.gameObject.transform;
            effectObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            effectObject.transform.localScale *= effectScale;
        }
    }

    //---------------------------------------------------------------------------------------
    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }

        bool result = base.CloseWindow();

        // The count is reset to -1 after the base close on every close, including the one made by
        // a failed OpenWindow.
        LordUserManager.instance.lordUser.shortTermTargetAttendanceCheckCount = -1;

        EventGenerator.instance.UpdatePostAttendanceEvent();

        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.ShortTermDormantAttendancePopupGUI);

        return result;
    }

    //---------------------------------------------------------------------------------------
    private void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShortTermDormantAttendancePopupGUI);
    }

    //---------------------------------------------------------------------------------------
    private RewardType GetRewardType(byte btype)
    {
        // Maps the table's resource type byte to a RewardType; any unlisted code, such as 7 or 16,
        // gives RewardType.None.
        switch (btype)
        {
            case 1:
                return RewardType.RedRuby;
            case 2:
                return RewardType.Gold;
            case 3:
                return RewardType.FriendshipPoint;
            case 4:
                return RewardType.ManaStone;
            case 5:
                return RewardType.Coin;
            case 6:
                return RewardType.Stamina;
            case 14:
                return RewardType.Equipment;
            case 15:
                return RewardType.Monster;
            case 17:
                return RewardType.Item;
            case 19:
                return RewardType.Gacha;
            default:
                break;
        }

        return RewardType.None;
    }
};
