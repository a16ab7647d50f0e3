/*
 * Draws the infinity dungeon route map. The map is a scroll view of pooled elements, with
 * main-route dungeons first and side-route dungeons after them. Around the map it shows the season
 * reset time, the level title, the cumulative clear count and the player's rank. Activate does a
 * full refresh: it lays out and sets the state of the elements, picks the background for the
 * current level type, scrolls to the last open main-route dungeon, then refreshes the header.
 * lastDungeonIndex is written during layout and read when choosing the scroll target, so layout
 * must come first. Infinity dungeon events, handled only while enabled, re-run Activate on season
 * init, leave for the world map when entry is blocked, and redraw the rank when it arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DungeonInfinityListGUI : DungeonListGUI
{
    /// <summary>
    /// The level-type button; clicking it opens uiInfinityLevelPopup.
    /// </summary>
    [SerializeField] SpriteOnOff uiInfinityLevelType;
    /// <summary>
    /// Every label in this array gets the same level title text.
    /// </summary>
    [SerializeField] UILabel[] uiInfinityLevelTitle;
    [SerializeField] DungeonInfinityLevelPopupUI uiInfinityLevelPopup;
    /// <summary>
    /// Holds one background per level type, picked by the level type's enum value.
    /// </summary>
    [SerializeField] TypesOnOff uiLevelBackgrounds;
    [SerializeField] UILabel uiInitTime;
    [SerializeField] UILabel uiClearStage;
    [SerializeField] SpriteOnOff uiButtonRewardInfo;
    [SerializeField] SpriteOnOff uiButtonRanking;
    [SerializeField] UILabel uiMyRank;
    [SerializeField] UISprite uiMyRankTrophy;
    [SerializeField] UIButton uiButtonTip;
    [SerializeField] UILabel uiInitTimeTitle;
    [SerializeField] UILabel uiClearTItle;

    /// <summary>
    /// Pool of map elements, indexed by layout order. It only grows; elements beyond the current
    /// dungeon count stay in the pool but are hidden.
    /// </summary>
    List<DungeonInfinityElement> dungeonInfinityElements = new List<DungeonInfinityElement>();
    /// <summary>
    /// Pool index of the last main-route element laid out as cleared or open. It stays -1 until
    /// such an element is found, and GetRecommendedDungeonID reads it.
    /// </summary>
    int lastDungeonIndex = -1;

    /// <summary>
    /// Labels and click handlers are set up once per object lifetime here, and OnDestroy removes
    /// the handlers.
    /// </summary>
    void Awake()
    {
        uiInitTimeTitle.text = StringTableManager.GetString(UIText.InfinityDungeonInitTimeTitle);
        uiClearTItle.text = StringTableManager.GetString(UIText.InfinityDungeonClearStageTitle);

        uiButtonRewardInfo.SetLabel(StringTableManager.GetString(UIText.InfinityDungeonRewardInfoTitle));
        uiButtonRanking.SetLabel(StringTableManager.GetString(UIText.InfinityDungeonRankingTitle));
        uiInfinityLevelType.SetLabel(StringTableManager.GetString(UIText.InfinityDungeonLevelTitle));
        uiInfinityLevelType.state = ButtonState.On;

        UIEventListener.Get(uiInfinityLevelType.gameObject).onClick += OnInfinityLevelButtonPressed;
        UIEventListener.Get(uiButtonRewardInfo.gameObject).onClick += OnRewardInfoButtonPressed;
        UIEventListener.Get(uiButtonRanking.gameObject).onClick += OnRankingButtonPressed;
        UIEventListener.Get(uiButtonTip.gameObject).onClick += OnTipButtonPressed;
    }

    /// <summary>
    /// Subscribing only while enabled keeps a hidden list from reacting to infinity dungeon events.
    /// </summary>
    void OnEnable()
    {
        EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent;
    }

    void OnDisable()
    {
        EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        // Unity objects compare equal to null once destroyed, so each button is checked before its
        // handler is removed during teardown.
        if (uiInfinityLevelType != null)
        {
            UIEventListener.Get(uiInfinityLevelType.gameObject).onClick -= OnInfinityLevelButtonPressed;
        }

        if (uiButtonRewardInfo != null)
        {
            UIEventListener.Get(uiButtonRewardInfo.gameObject).onClick -= OnRewardInfoButtonPressed;
        }

        if (uiButtonRanking != null)
        {
            UIEventListener.Get(uiButtonRanking.gameObject).onClick -= OnRankingButtonPressed;
        }

        if (uiButtonTip != null)
        {
            UIEventListener.Get(uiButtonTip.gameObject).onClick -= OnTipButtonPressed;
        }
    }

    public override void Activate()
    {
        // Layout runs before scrolling because it sets lastDungeonIndex, which the scroll target
        // depends on.
        uiScrollView.OnScrollDragEvent += OnScrollDrag;
        InitDungeonElements();
        SetBackground();
        // The object is activated before ResetPosition, and the recommended-element scroll is then
        // applied as a relative move from that reset position.
        gameObject.SetActive(true);
        uiScrollView.ResetPosition();
        ScrollToRecommendedDungeonElement();
        UpdateSpecific();
    }

    protected override void UpdateSpecific()
    {
        // yymm packs a two-digit year and a month. For example, 2403 gives year 2000 + 24 = 2024
        // and month 3. The value is taken from the first day of the season's month, or from now if
        // yymm is invalid.
        int yymm = DungeonInfinityManager.instance.yymm;
        System.DateTime remainTime;
        if (Global.IsValidValue(yymm))
        {
            remainTime = new System.DateTime(2000 + yymm / 100, yymm % 100, 1);
        }
        else
        {
            remainTime = UtilFunc.GetUtcNow();
        }
        // The reset is the first of the following month. Rebuilding the DateTime drops the time of
        // day, which matters in the UtcNow case. Example: yymm 2403 gives 2024-04-01 00:00.
        remainTime = remainTime.AddMonths(1);
        System.DateTime utcTime = new System.DateTime(remainTime.Year, remainTime.Month, 1, 0, 0, 0);
        // The offset is treated as minutes and split into hours and minutes. Example: 540 gives
        // +9h 0m, so the time becomes 09:00. For -330, C# division truncates toward zero, giving
        // -5h and -30m.
        int utcOffset = UtilFunc.GetUtcOffset();
        int utcHour = utcOffset / 60;
        int utcMin = utcOffset % 60;
        utcTime = utcTime.AddHours(utcHour).AddMinutes(utcMin);
        uiInitTime.text = UtilFunc.GetInfinityGMTTimeString(utcTime, 0);

        // In the dawn-hell state the title can read Normal, Hard or Hell. Otherwise only Hard gets
        // its own text, and every other level type shows as Normal.
        if (DungeonInfinityManager.instance.isExistDawnHell())
        {
            for (int i = 0; i < uiInfinityLevelTitle.Length; i++)
            {
                uiInfinityLevelTitle[i].text = GetUITextAtDungeonInfinityLevelType(DungeonInfinityManager.instance.currentInfinityLevelType);
            }
        }
        else
        {
            DungeonInfinityLevelType levelType = DungeonInfinityManager.instance.currentInfinityLevelType;
            UIText uiTextType = UIText.InfinityDungeonLevelNormal;
            if (levelType == DungeonInfinityLevelType.Hard)
            {
                uiTextType = UIText.InfinityDungeonLevelHard;
            }
            else
            {
                uiTextType = UIText.InfinityDungeonLevelNormal;
            }

            for (int i = 0; i < uiInfinityLevelTitle.Length; i++)
            {
                uiInfinityLevelTitle[i].text = StringTableManager.GetString(uiTextType);
            }

        }

        // The stored rank is reset and drawn from that reset value. A new rank is requested only
        // when every dungeon of the current level type is cleared. OnInfinityDungeonEvent redraws
        // the rank on ReceiveMyRank.
        DungeonInfinityManager.instance.infinityMyRank = -1;
        UpdateMyRank();
        if (DungeonInfinityManager.instance.IsAllClearLevelType(DungeonInfinityManager.instance.currentInfinityLevelType))
        {
            NetworkManager.instance.SendInfinityDungeonMyRankingRequest();
        }

        // Clearing the flag after opening shows the new-season popup only once. The Create event
        // goes out before OpenWindow, the same order the button handlers use.
        if (DungeonInfinityManager.instance.isShowNewSeason == true)
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfinityNewSeasonPopup);
            GUIManager.instance.OpenWindow(WindowType.DungeonInfinityNewSeasonPopup);
            DungeonInfinityManager.instance.isShowNewSeason = false;
        }
    }

    /// <summary>
    /// Writes "menu name (level)" into every region label of the DungeonList window. The level part
    /// uses the same dawn-hell / Hard-or-Normal choice as the title in UpdateSpecific.
    /// </summary>
    protected override void UpdateRegionName()
    {
        DungeonListMenuGUI dungeonList = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
        if (DungeonInfinityManager.instance.isExistDawnHell())
        {
            for (int i = 0; i < dungeonList.uiRegionName.Length; i++)
            {
                dungeonList.uiRegionName[i].text = string.Format("{0} ({1})", StringTableManager.GetString(MenuType.InfinityDungeon), GetUITextAtDungeonInfinityLevelType(DungeonInfinityManager.instance.currentInfinityLevelType));
            }
        }
        else
        {
            DungeonInfinityLevelType levelType = DungeonInfinityManager.instance.currentInfinityLevelType;
            UIText uiTextType = UIText.InfinityDungeonLevelNormal;
            if (levelType == DungeonInfinityLevelType.Hard)
            {
                uiTextType = UIText.InfinityDungeonLevelHard;
            }
            else
            {
                uiTextType = UIText.InfinityDungeonLevelNormal;
            }

            for (int i = 0; i < dungeonList.uiRegionName.Length; i++)
            {
                dungeonList.uiRegionName[i].text = string.Format("{0} ({1})", StringTableManager.GetString(MenuType.InfinityDungeon), StringTableManager.GetString(uiTextType));
            }
        }
    }

    /// <summary>
    /// Used after a season init to redo the whole refresh.
    /// </summary>
    void UpdateDisplay()
    {
        Activate();
    }

    /// <summary>
    /// Rank 0 gets a "-" prefix. The label's parent is toggled so the whole rank row, trophy
    /// included, shows or hides together.
    /// </summary>
    void UpdateMyRank()
    {
        int rank = DungeonInfinityManager.instance.infinityMyRank;
        if (Global.IsValidValue(rank))
        {
            uiMyRank.text = string.Format("{0}{1}", rank == 0 ? "-" : string.Empty, GameRule.instance.GetRankingString(rank));
            uiMyRankTrophy.spriteName = SpriteManager.GetInfinityRankTrophy(rank);
            uiMyRank.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            uiMyRank.transform.parent.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Main routes fill pool indices 0..n-1 and side routes follow, using iter as the running
    /// index. Each route list is paired by index with its dungeon list. Example: 10 main and 3 side
    /// routes with 15 pooled elements use indices 0-12 and hide 13 and 14.
    /// </summary>
    protected override void InitDungeonElements()
    {
        RouteData routeData = null;
        DungeonData dungeonData = null;
        GameStageType gameStageType = GameStageType.InfinityDungeon;

        int iter = 0;
        for (int i = 0; i < DungeonInfinityManager.instance.routeDataes.Count; i++)
        {
            routeData = DungeonInfinityManager.instance.routeDataes[i];
            dungeonData = DungeonInfinityManager.instance.dungeonDataes[i];
            UpdateDisplayElement(routeData, dungeonData, iter, gameStageType, false);
            iter++;
        }

        for (int i = 0; i < DungeonInfinityManager.instance.sideRouteDataes.Count; i++)
        {
            routeData = DungeonInfinityManager.instance.sideRouteDataes[i];
            dungeonData = DungeonInfinityManager.instance.sideDungeonDataes[i];
            UpdateDisplayElement(routeData, dungeonData, iter, gameStageType, true);
            iter++;
        }

        for (int i = iter; i < dungeonInfinityElements.Count; i++)
        {
            dungeonInfinityElements[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Positions the pooled element from the route coordinates and gives it one of three states.
    /// Cleared dungeons are On but not current. Open but uncleared dungeons are On and marked
    /// current. All others are Off. Because main routes are visited in order, lastDungeonIndex ends
    /// at the highest main-route index that is cleared or open.
    /// </summary>
    void UpdateDisplayElement(RouteData routeData, DungeonData dungeonData, int index, GameStageType gameStageType, bool isSideDungeon)
    {
        DungeonElement listElement = GetDungeonElementAtIndex(index);
        // The element's GameObject name is set to "dgNo : dgName".
        listElement.name = string.Format("{0} : {1}", dungeonData.dgNo, dungeonData.dgName);
        listElement.transform.localPosition = new Vector3(routeData.dgX, routeData.dgY, 0);
        listElement.gameObject.SetActive(true);

        if (DungeonManager.instance.isClearDungeon(dungeonData.dgId) == true)
        {
            listElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.On);
            listElement.SetCurrentDungeon(false);
            if (isSideDungeon == false)
            {
                lastDungeonIndex = index;
            }
        }
        else
        {
            // An uncleared dungeon is open only if GameRule.CheckDungeonClearOrRoute allows it.
            bool open = GameRule.CheckDungeonClearOrRoute(dungeonData.dgId);
            if (open == true)
            {
                listElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.On);
                listElement.SetCurrentDungeon(true);
                if (isSideDungeon == false)
                {
                    lastDungeonIndex = index;
                }
            }
            else
            {
                listElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.Off);
                listElement.SetCurrentDungeon(false);
            }
        }
    }

    /// <summary>
    /// Returns the pooled element at index, or instantiates a new one and appends it. Callers ask
    /// for indices in increasing order from 0, so each new element lands exactly at the requested
    /// index.
    /// </summary>
    protected override DungeonElement GetDungeonElementAtIndex(int index)
    {
        DungeonInfinityElement dungeonInfinityElement = null;
        if (dungeonInfinityElements.Count > index)
        {
            dungeonInfinityElement = dungeonInfinityElements[index];
        }
        else
        {
            WidgetGUIPrefabs instance = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            dungeonInfinityElement = Instantiate(instance.dungeonInfinityElementPrefab) as DungeonInfinityElement;
            // The new element is parented under the scroll view. Its transform is taken from
            // dungeonElementPrefab, not from the infinity prefab that was instantiated.
            UtilFunc.SetTransform(dungeonInfinityElement.gameObject, uiScrollView.transform, instance.dungeonElementPrefab.transform);
            dungeonInfinityElements.Add(dungeonInfinityElement);
        }

        return dungeonInfinityElement;
    }

    /// <summary>
    /// Hides the shared background and turns on only the level background whose index equals the
    /// current level type's enum value.
    /// </summary>
    protected override void SetBackground()
    {
        uiBackground.atlas = null;
        uiBackground.gameObject.SetActive(false);

        DungeonInfinityLevelType infinityLevel = DungeonInfinityManager.instance.currentInfinityLevelType;
        uiLevelBackgrounds.OnOnlyAtIndex((int)infinityLevel);
    }

    /// <summary>
    /// Linear search that returns the first pooled element with the given dungeon id, or null if
    /// none matches.
    /// </summary>
    DungeonElement GetElementAtDungeonID(int dungeonID)
    {
        for (int i = 0; i < dungeonInfinityElements.Count; i++)
        {
            if (dungeonInfinityElements[i].dungeonId == dungeonID)
            {
                return dungeonInfinityElements[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Moves the scroll view down by the recommended element's y, clamped between 0 and the last
    /// boss element's y. Example: with the boss at y 3000, an element at 1200 moves by -1200, one
    /// at 3500 moves by -3000, and one at -50 does not move. With no recommended element, the move
    /// is zero. If the boss data or its element is missing, the method returns without moving.
    /// </summary>
    protected override void ScrollToRecommendedDungeonElement()
    {
        Vector3 moveVector = Vector3.zero;
        DungeonElement dungeonElement = GetRecommendedDungeonElement();
        if (dungeonElement != null)
        {
            Vector3 scrollViewPosition = uiScrollView.transform.localPosition;
            DungeonData bossDungeon = DungeonInfinityManager.instance.GetLastBossDungeonDataAtLevelType(DungeonInfinityManager.instance.currentInfinityLevelType);

            if (bossDungeon == null)
                return;

            DungeonElement bossElement = GetElementAtDungeonID(bossDungeon.dgId);

            if (bossElement == null)
                return;

            float height = bossElement.transform.localPosition.y;
            float currentDungeonPos = dungeonElement.transform.localPosition.y;
            scrollViewPosition.y -= Mathf.Clamp(currentDungeonPos, 0, height);
            moveVector = scrollViewPosition - uiScrollView.transform.localPosition;
        }

        uiScrollView.MoveRelative(moveVector);

    }

    protected override DungeonElement GetRecommendedDungeonElement()
    {
        int dgId = GetRecommendedDungeonID();
        if (Global.IsInvalidValue(dgId) == true)
            return null;

        return GetElementAtDungeonID(dgId);
    }

    /// <summary>
    /// The pool index is used as a data index. For main routes the two match, because main routes
    /// fill the pool from 0. Returns -1 when there is no data at that index.
    /// </summary>
    protected override int GetRecommendedDungeonID()
    {
        int recommendedIndex = lastDungeonIndex; // 최근 클리어 한 다음에 던전을 표시함.
        DungeonData dungeonData = DungeonInfinityManager.instance.GetInifinityData(recommendedIndex);

        if (dungeonData == null)
            return -1;

        return dungeonData.dgId;
    }

    /// <summary>
    /// Returns the current level's clear ratio truncated to two decimals. Example: 37 of 50 gives
    /// 0.74, and 2 of 3 gives 66.66 → 66 → 0.66. The method also writes the cumulative clear count
    /// label.
    /// </summary>
    public override float GetClearProgressRate()
    {
        DungeonInfinityLevelType infinityLevel = DungeonInfinityManager.instance.currentInfinityLevelType;

        int totalCount = 0;
        int currentClear = 0;
        int totalClear = 0;
        if (DungeonInfinityManager.instance.isExistDawnHell())
        {
            // In the dawn-hell state, clears from every level type below the current one are added
            // to the current level's clears.
            for (int i = 0; i < (int)DungeonInfinityLevelType.Max; i++)
            {
                if (i < (int)infinityLevel)
                {
                    totalClear += DungeonInfinityManager.instance.GetDungeonClearCount((DungeonInfinityLevelType)i);
                }

                if (i == (int)infinityLevel)
                {
                    currentClear = DungeonInfinityManager.instance.GetDungeonClearCount((DungeonInfinityLevelType)i);
                    totalCount = DungeonInfinityManager.instance.GetDungeonTotalCount(infinityLevel);

                    totalClear += currentClear;
                }
            }
        }
        else
        {
            totalCount = DungeonInfinityManager.instance.GetDungeonTotalCount(infinityLevel);
            currentClear = DungeonInfinityManager.instance.GetDungeonClearCount(infinityLevel);

            totalClear = currentClear;
            // Outside the dawn-hell state, the cumulative count for Hard includes Normal's clears,
            // and Normal counts only its own.
            if (infinityLevel == DungeonInfinityLevelType.Hard)
            {
                totalClear += DungeonInfinityManager.instance.GetDungeonClearCount(DungeonInfinityLevelType.Normal);
            }
        }
        uiClearStage.text = string.Format(StringTableManager.GetString(UIText.InfinityDungeonClearStage), totalClear);

        float rate = (float)currentClear / (float)totalCount;
        rate *= 100f;
        rate = (int)rate;
        rate *= 0.01f;
        return rate;
    }

    /// <summary>
    /// Any level type other than Normal, Hard or Hell falls back to the Normal text.
    /// </summary>
    string GetUITextAtDungeonInfinityLevelType(DungeonInfinityLevelType dungeonInfinityLevelType)
    {
        switch (dungeonInfinityLevelType)
        {
            case DungeonInfinityLevelType.Normal:
                return StringTableManager.GetString(UIText.InfinityDungeonLevelNormal);
            case DungeonInfinityLevelType.Hard:
                return StringTableManager.GetString(UIText.InfinityDungeonLevelHard);
            case DungeonInfinityLevelType.Hell:
                return StringTableManager.GetString(UIText.InfinityDungeonLevelHell);
            default:
                return StringTableManager.GetString(UIText.InfinityDungeonLevelNormal);
        }
    }

    void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        // Season init reloads data for the current level, switches the current region to that
        // level's region, then redoes the full display and region info.
        if (dungeonEvent == InfinityDungeonEvent.Init)
        {
            DungeonInfinityManager.instance.DataInit(DungeonInfinityManager.instance.currentInfinityLevelType);

            int regionID = GameRule.instance.GetInfinityDungoenRegionID(DungeonInfinityManager.instance.currentInfinityLevelType);
            DungeonManager.instance.SetCurrentRegion(regionID);

            UpdateDisplay();
            UpdateRegionInfo();
        }
        else if (dungeonEvent == InfinityDungeonEvent.EnterPreventByNotUpdate)
        {
            // When entry is blocked, the player goes to the world map, either after the alarm
            // closes or at once when no alarm is wanted.
            if (isShowAlram == true)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityReturnWorldMapByInit, OnCloseAlarm);
            }
            else
            {
                GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
            }
        }
        else if (dungeonEvent == InfinityDungeonEvent.ReceiveMyRank)
        {
            UpdateMyRank();
        }
    }

    /// <summary>
    /// The alarm result is ignored, so any way of closing it leads to the world map.
    /// </summary>
    void OnCloseAlarm(MessageBoxResult result)
    {
        GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
    }

    // UI Event
    void OnInfinityLevelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        uiInfinityLevelPopup.OpenWindow();
    }

    void OnRewardInfoButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        // The Create event is sent before OpenWindow, as for the other popups.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfinityRewardPopup);
        GUIManager.instance.OpenWindow(WindowType.DungeonInfinityRewardPopup);
    }

    void OnRankingButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfinityRankingPopup);
        GUIManager.instance.OpenWindow(WindowType.DungeonInfinityRankingPopup);
    }

    void OnTipButtonPressed(GameObject go)
    {
        // The tip is shown without a touch sound, unlike the other buttons.
        string tipStr = StringTableManager.GetString(TipMessage.InfinityDungeon);
        AlarmManager.instance.AlarmTipMessage(tipStr);
    }
}
