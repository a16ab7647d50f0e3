/*
 * One row of the infinity ranking list. A row shows either a ranked player (level, nickname, rank,
 * registration time and leading creature portrait) or a "read more" entry that calls back to load
 * the next page. Rank data is read from DungeonInfinityRankingManager by level type and index and
 * kept for the visit button. Click handlers are attached while enabled. The portrait is created on
 * the first SetItemData and destroyed with the row.
 */
using UnityEngine;
using System;

/// <summary>
/// OtherRank ItemElement 클래스 입니다.
/// </summary>
public class DungeonInfinityRankingElement : PVPRankingListItem
{
    #region Inspector 설정 멤버 변수

    /// <summary> 사령관의 레벨을 표시하는 labelUI </summary>
    [SerializeField] UILabel uiLordLevel;

    /// <summary> 상대방의 닉네임을 표시하는 labelUI </summary>
    [SerializeField] UILabel uiLordNickName;

    /// <summary> 순위를 표시하는 Label </summary>
    [SerializeField] UILabel uiRakingNumber;

    /// <summary> 등록 시간을 표시하는 Label </summary>
    [SerializeField] UILabel uiRakingRegTime;

    [SerializeField] GameObject uiIconParent;

    #endregion

    /// <summary>
    /// Set only by SetItemDataAsReadMore and invoked on the read-more click. It must be set before
    /// that button can be used, because calling a null delegate throws.
    /// </summary>
    protected Action doReadMore;

    /// <summary>
    /// Row data from the last SetItemData; the visit button uses its userId.
    /// </summary>
    DungeonInfinityRankInfo rankInfo;

    #region Init, Release

    void Awake()
    {
        uiVisitButton.titleText = StringTableManager.GetString(UIText.FriendVisitButton);
        uiReadMoreButton.titleText = StringTableManager.GetString(UIText.PVPMoreRanking);
    }

    void OnEnable()
    {
        UIEventListener.Get(uiVisitButton.gameObject).onClick += OnVisitButtonPressed;
        UIEventListener.Get(uiReadMoreButton.gameObject).onClick += OnReadMoreButtonPressed;
    }

    void OnDisable()
    {
        if (uiVisitButton != null)
        {
            UIEventListener.Get(uiVisitButton.gameObject).onClick -= OnVisitButtonPressed;
        }

        if (uiReadMoreButton != null)
        {
            UIEventListener.Get(uiReadMoreButton.gameObject).onClick -= OnReadMoreButtonPressed;
        }
    }

    void Start()
    {


    }

    void OnDestroy()
    {
        if (creatureIcon != null)
        {
            UtilFunc.Destroy(creatureIcon.gameObject);
        }      
    }
    #endregion

    public void SetItemData(DungeonInfinityLevelType type, int index)
    {
        rankInfo = DungeonInfinityRankingManager.instance.GetUserRankInfoAt(type, index);
        uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), rankInfo.lordLevel);
        uiLordNickName.text = rankInfo.nickName;
        // Rank 0 is shown with a "-" prefix, the same as the list's own rank label.
        uiRakingNumber.text = string.Format("{0}{1}", rankInfo.rank == 0 ? "-" : string.Empty, GameRule.instance.GetRankingString(rankInfo.rank));
        DateTime regTime = rankInfo.regTime;
        // The registration time is converted to device local time, then shifted by
        // serverTimeOffset minutes.
        DateTime showTime = regTime.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset);

        // Formats with the culture of the game language. If the CultureInfo constructor rejects
        // that name, it falls back to the current thread culture. "g" is that culture's short date
        // plus short time.
        string strCultureName = EnumFunctions.instance.GetLanguageCultureName(GameConfig.instance.language);
        System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        try
        {
            cultureInfo = new System.Globalization.CultureInfo(strCultureName);
        }
        catch (Exception)
        {
            cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        }
        uiRakingRegTime.text = showTime.ToString("g", cultureInfo);
        // The other-player state is On for everyone except the local lord, whose row gets Off.
        uiOtherItemMineItemOnOff.state = (rankInfo.userId != LordUserManager.instance.lordData.lordID) ? ButtonState.On : ButtonState.Off;
        // Switches the row to its data look; SetItemDataAsReadMore sets the same switch Off.
        uiRankingItemStuffItemOnOff.state = ButtonState.On;

        CreatIcon();
        creatureIcon.UpdateDisplay(rankInfo.firstCreatureData);
    }

    /// <summary> 더보기 버튼에 대한 ui를 설정합니다. </summary>
    public override void SetItemDataAsReadMore(Action readMoreMethod)
    {
        uiRankingItemStuffItemOnOff.state = ButtonState.Off;
        doReadMore = readMoreMethod;
    }

    public override void UnsetItemData()
    {
        // The illustration is cleared unless GUIManager reports isActiveOffDirect.
        if (GUIManager.instance.isActiveOffDirect == false && creatureIcon != null)
        {
            creatureIcon.ClearIllust();
        }
    }

    /// <summary> 플레이어 아이콘을 생성 하도록 합니다. </summary>
    void CreatIcon()
    {
        // The portrait is created only once per row and reused for later data.
        if (creatureIcon == null)
        {
            WidgetGUIPrefabs widgetGui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            PortraitIconAsPlayer playerIcon = widgetGui.playerIconPrefab;
            creatureIcon = Instantiate(playerIcon) as PortraitIconAsPlayer;

            UtilFunc.SetTransform(creatureIcon.gameObject, uiIconParent.transform, playerIcon.transform);
            // Position is zeroed after SetTransform so the icon sits on uiIconParent.
            creatureIcon.transform.localPosition = Vector3.zero;
        }
    }
    #region UI Event 처리

    void OnVisitButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        VisitManager.instance.VisitUnknownUser(WindowType.DungeonInfinityRankingPopup, VisitMode.InfinityRanking, rankInfo.userId);
    }

    void OnReadMoreButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        doReadMore();
    }
    #endregion
}
