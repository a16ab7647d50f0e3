/*
 * Game-rule lookups for menus and dungeon screens. They decode item ids, read as hex strings, into
 * smelt material and option stone types, and turn a hero's recruit data into a dungeon to enter or
 * a menu to open. Other lookups find dungeons that supply an item, monster or mission, and decide
 * whether a dungeon can be played. Sub-dungeon ids come from swapping the last hex digit of a
 * dungeon id for a mission number, and the gene, monster and mission searches depend on that. The
 * checks read manager singletons and static data tables, report failures as client alarms or
 * message boxes, and let message-box callbacks carry out the chosen move or paid guild raid entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

// 데이터 참조와 Get 함수
// 인 게임 룰에 적용이 되는 함수
public partial class GameRule : MonoBehaviour
{
    /// <summary>
    /// 아이템 id의 정련 타입을 조회한다.
    /// </summary>
    /// <param name="dataID"></param>
    /// <returns></returns>
    public SmeltMaterialType GetSmeltType(int dataID)
    {
        // The id is read as uppercase hex, and only five-digit forms are accepted. For example,
        // 131089 is "20011": the first digit is '2', digit 3 is '1' (weapon family) and digit 4 is
        // '1', giving RowOrichalcon.
        string str = dataID.ToString("X");
        if (str.Length != 5)
            return SmeltMaterialType.None;

        // A leading '2' marks smelt materials; any other leading digit yields None.
        if (str[0].Equals('2') == false)
            return SmeltMaterialType.None;

        // Digit 3 picks the material family and digit 4 the grade from 1 to 5. Any other pair
        // falls through to None.
        switch (str[3])
        {
            case '1': // 무기 재료.
                {
                    switch (str[4])
                    {
                        case '1': return SmeltMaterialType.RowOrichalcon;
                        case '2': return SmeltMaterialType.MediumOrichalcon;
                        case '3': return SmeltMaterialType.HighOrichaIcon;
                        case '4': return SmeltMaterialType.BestHighOrichalcon;
                        case '5': return SmeltMaterialType.SpecialHighOrichalcon;
                    }
                }
                // Reached only when the grade digit is outside 1 to 5, so the method ends with
                // None.
                break;

            case '2':
                {
                    switch (str[4])
                    {
                        case '1': return SmeltMaterialType.RowAdamantium;
                        case '2': return SmeltMaterialType.MediumAdamantium;
                        case '3': return SmeltMaterialType.HighAdamantium;
                        case '4': return SmeltMaterialType.BestHighAdamantium;
                        case '5': return SmeltMaterialType.SpecialAdamantium;
                    }
                }
                break;

            case '3':
                {
                    switch (str[4])
                    {
                        case '1': return SmeltMaterialType.RowMithril;
                        case '2': return SmeltMaterialType.MediumMithril;
                        case '3': return SmeltMaterialType.HighMithril;
                        case '4': return SmeltMaterialType.BestHighMithril;
                        case '5': return SmeltMaterialType.SpecialMithril;
                    }
                }
                break;
        }

        return SmeltMaterialType.None;
    }

    public OptionChangeStoneType GetOptionChangeStoneType(int dataID)
    {
        // Same hex layout as GetSmeltType, but a leading '5' marks option change stones. Digit 3
        // is ignored and only digit 4 chooses the grade.
        string str = dataID.ToString("X");
        if (str.Length != 5)
            return OptionChangeStoneType.None;

        if (str[0].Equals('5') == false)
            return OptionChangeStoneType.None;

        switch(str[4])
        {
            case '1': return OptionChangeStoneType.RowOptionChangeStone;
            case '2': return OptionChangeStoneType.MediumOptionChangeStone;
            case '3': return OptionChangeStoneType.HighOptionChangeStone;
            case '4': return OptionChangeStoneType.BestHighOptionChangeStone;
            case '5': return OptionChangeStoneType.SpecialHighOptionChangeStone;
        }

        return OptionChangeStoneType.None;
    }

    /// <summary>
    /// Returns the dungeon id the caller should move to for recruiting this creature, or -1. On -1
    /// the method has already shown an alarm or opened a confirm box whose callback does the move.
    /// Some fixed values of data.dungeon stand for menus, events or packages instead of real
    /// dungeons and are checked before any dungeon lookup.
    /// </summary>
    public int MoveToRecruitHero(int creatureID)
    {
        CreatureRecruit data = CreatureRecruitManager.GetData(creatureID);
        if (data == null)
        {
            // An unknown creature or a recruit row without a dungeon both end with the generic
            // RecruitUnknown alarm.
            AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitUnknown);
            return -1;
        }

        if (Global.IsInvalidValue(data.dungeon))
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitUnknown);
            return -1;
        }

        // For this value, the first dungeon listed in region 1280 is returned, but only when the
        // DimensionBreak menu is unlocked. An empty region list falls back to RecruitUnknown.
        if (data.dungeon == 161061270)
        {
            if (CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak))
            {
                List<DungeonData> dungeonlist = DungeonManager.instance.GetDungeonsInRegion(1280);
                if (dungeonlist.Count == 0)
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitUnknown);
                    return -1;
                }

                return dungeonlist[0].dgId;
            }
            else
                AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitCannotOpenDimensionWithHeroInfo);

            return -1;
        }

        // One OK/Cancel box description is shared by the menu cases below. Each case fills in its
        // own text and result handler before opening it.
        MessageBoxData data2 = new MessageBoxData();
        data2.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

        if (data.dungeon == 161061271)
        {
            if (CanOpenMenuByDungeonClear(MenuLockType.PVP))
            {
                data2.messageText = string.Format(
                    StringTableManager.GetString(ClientMessage.ConfrimMoveForGenAtDimensionBreak),
                    StringTableManager.GetString(UIText.CommonPVP));
                // The handler runs only after the player confirms. The method itself still returns
                // -1 so the caller does not start a dungeon.
                data2.OnResultHandler += OnConfirmMoveForPVP;
                MessageBoxManager.instance.RequestOpen(ref data2);
            }
            else
                AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitCannotOpenPVPWithHeroInfo);
            
            return -1;
        }

        if (data.dungeon == 161061272)
        {
            data2.messageText = string.Format(
                StringTableManager.GetString(ClientMessage.ConfrimMoveForGenAtDimensionBreak),
                StringTableManager.GetString(MenuType.AchievementMenu));
            // Unlike the PVP and shop cases, this branch has no menu-lock check before it asks to
            // move to achievements.
            data2.OnResultHandler += OnConfirmMoveForAchieve;
            MessageBoxManager.instance.RequestOpen(ref data2);
            return -1;
        }

        // 상점
        if (data.dungeon == 161061273)
        {
            if (CanOpenMenuByDungeonClear(MenuLockType.Shop))
            {
                data2.messageText = string.Format(
                    StringTableManager.GetString(ClientMessage.ConfrimMoveForGenAtDimensionBreak),
                    StringTableManager.GetString(UIText.CommonShop));
                data2.OnResultHandler += OnConfirmMoveForShop;
                // The creature id travels through the box's expand params and is read back as
                // expandParams[0] in OnConfirmMoveForShop.
                data2.AddExpandParam(creatureID);
                MessageBoxManager.instance.RequestOpen(ref data2);
            }
            else
                AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitCannotOpenShopWithHeroInfo);

            return -1;
        }

        // 연구소
        if (data.dungeon == 161061269)
        {
            if (CanOpenMenuByDungeonClear(MenuLockType.Laboratory))
            {
                data2.messageText = string.Format(
                    StringTableManager.GetString(ClientMessage.ConfirmMoveForLaboratory),
                    StringTableManager.GetString(MenuType.Laboratory));
                data2.OnResultHandler += OnConfirmMoveLaboratory;
                // Passed the same way as the shop case and read back as expandParams[0] in
                // OnConfirmMoveLaboratory.
                data2.AddExpandParam(creatureID);
                MessageBoxManager.instance.RequestOpen(ref data2);
            }
            else
                AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitCannotOpenLaboratory);

            return -1;
        }

        if (data.dungeon == 161061267)
        {
            string eventMessage = string.Empty;
            // Without a valid event code the message stays empty, but the alarm below is still
            // raised with it.
            if (Global.IsValidValue(data.eventCode) == true)
            {
                EventCoinEventInfo info = EventManager.instance.GetCoinEventInfoAtCode(data.eventCode);
                // The stored start and end times are shifted by the game's time-zone offset in
                // minutes before they are formatted into the event text.
                int zone = UtilFunc.GetGameTimeZoneOffset();
                DateTime stTime = info.startDay.AddMinutes(zone);
                DateTime etTime = info.endDay.AddMinutes(zone);
                int lang = (int)GameConfig.instance.language;
                eventMessage = string.Format(StringTableManager.GetString(UIText.RecruitEvent), info.eventTitle[lang], stTime, etTime);
            }
            AlarmManager.instance.AlarmClientMessage(eventMessage);
            return -1;
        }

        if (data.dungeon == 161061266)
        {
            AlarmManager.instance.AlarmClientMessage(data.recruit);
            return -1;
        }

        if (data.dungeon == 161061264)
        {
            // Here the event code holds the package's shop id in hex form, and it is converted to
            // decimal for the shop lookups.
            int packageID = DataFunc.ConverHexToDec(data.eventCode);
            ShopData shopData = ShopDataManager.GetData(packageID);
            ShopEventInfo info = ShopManager.instance.GetPackageEventInfo(packageID);

            string str = string.Empty;
            // If either the shop row or the package event info is missing, an empty message is
            // shown.
            if (shopData != null && info != null)
            {
                int zone = UtilFunc.GetGameTimeZoneOffset();
                DateTime stTime = info.startTime.AddMinutes(zone);
                DateTime etTime = info.endTime.AddMinutes(zone);
                str = string.Format(StringTableManager.GetString(UIText.RecruitPacakge), shopData.name, stTime, etTime);
            }

            AlarmManager.instance.AlarmClientMessage(str);
            return -1;
        }

        // From here on data.dungeon is a real dungeon id. It must exist and pass
        // PossibleEnterDungeon before its id is returned.
        DungeonData info2 = DungeonDataManager.GetData(data.dungeon);
        if (info2 == null)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.RecruitUnknown);
            return -1;
        }

        RegionData regionData = RegionDataManager.GetData(info2.regionId);
        if (PossibleEnterDungeon(info2.dgId) == false)
        {
            string regionName = regionData.regionName;
            string dgNum = info2.dgNo.ToString();
            string dgName = info2.dgName;
            // The not-cleared alarm names the dungeon by region name, dungeon number and dungeon
            // name so the player knows what to clear first.
            string str2 = string.Format(StringTableManager.GetString(ClientMessage.RecruitNotClearDungeon), regionName, dgNum, dgName);
            AlarmManager.instance.AlarmClientMessage(str2);
            return -1;
        }

        // Lost Island dungeons need two more gates: at least one region of that group must be
        // listed, and this region must belong to an active event.
        if (regionData.regionType == (int)RegionType.LostIsland)
        {
            // 섬던전 이벤트 아직 열리지 않음.
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland, true);
            if (listLostIsland.Count == 0)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DontEnterDungeonStill);
                return -1;
            }

            // 신비한 섬의 경우는 이벤트 지역 체크 필요.
            GameEventInfo eventInfo;
            if (EventManager.instance.IsValidEventRegion(regionData.regionId, out eventInfo) == false)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DontEnterDungeonStill);
                return -1;
            }
        }

        return info2.dgId;
    }

    // PVP로 이동.
    void OnConfirmMoveForPVP(MessageBoxResult result)
    {
        // Cancel or any other non-OK result leaves the hero info window open and does nothing.
        if (result.resultType != MessageBoxResult.ResultType.OK)
            return;

        GUIManager.instance.CloseWindow(WindowType.HeroInfo);
        GUIManager.instance.OpenWindow(WindowType.PVPLobby);

        PVPLobbyGUI win = GUIManager.instance.GetWindow(WindowType.PVPLobby) as PVPLobbyGUI;
        // Hero info is closed first and then recorded as the lobby's reservedReturnMenu.
        win.reservedReturnMenu = WindowType.HeroInfo;
    }

    // 업적으로 이동.
    void OnConfirmMoveForAchieve(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResult.ResultType.OK)
            return;

        GUIManager.instance.CloseWindow(WindowType.HeroInfo);
        // The achievement window is created through a GUI event before GetWindow, so the cast
        // below finds an existing window.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Achievement);
        AchievementGUI win = GUIManager.instance.GetWindow(WindowType.Achievement) as AchievementGUI;

        win.OpenWindow(1);
        win.reservedReturnMenu = WindowType.HeroInfo;
    }

    void OnConfirmMoveForShop(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResult.ResultType.OK)
            return;

        // expandParams[0] is the creature id that MoveToRecruitHero added with AddExpandParam.
        int creatureID = (int)result.expandParams[0];
        // The shop's coin tab and the creature are set up before the shop window is opened.
        ShopManager.instance.SetOpenUITab(ShopUITabMenu.Coin, creatureID);
        GUIManager.instance.OpenWindow(WindowType.Shop);
    }

    void OnConfirmMoveLaboratory(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResult.ResultType.OK)
            return;

        int creatureID = (int)result.expandParams[0];
        // As in the achievement case, the window is created by a GUI event first, then opened with
        // the gene culture popup on top.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
        LaboratoryGUI win = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
        win.OpenWindow();
        win.OpenGeneCulturePopup(GeneCultureType.Gene);
    }

    #region recipe

    // 아이템으로 가야할 던전 찾기.
    public static int GetDungeonIDAsGetItem(int itemID)
    {
        // Returns -1 for unknown items and for item types with no dungeon mapping. Only smelt
        // materials currently resolve to a dungeon.
        int dungeonID = -1;
        Item item = ItemManager.GetItem(itemID);
        if (item == null)
            return dungeonID;

        ItemType itemType = ItemTypeManager.GetDataWithValue((int)ItemKeyType.ID, itemID);
        // The item's function type is looked up by id in the item type table and decides which
        // search applies.
        ItemFunctionType itemFunctionType = (ItemFunctionType)itemType.type;

        if (itemFunctionType == ItemFunctionType.SmeltMaterial)
        {
            SmeltMaterialType materialType = instance.GetSmeltType(itemID);
            int regionID = -1;
            // The three material families each map to their own smelt region. The first route
            // found in that region gives the dungeon.
            switch (materialType)
            {
                case SmeltMaterialType.RowOrichalcon:
                case SmeltMaterialType.MediumOrichalcon:
                case SmeltMaterialType.HighOrichaIcon:
                case SmeltMaterialType.BestHighOrichalcon:
                case SmeltMaterialType.SpecialHighOrichalcon:
                    regionID = GameDefs.RegionSmeltWeapon;
                    break;

                case SmeltMaterialType.RowAdamantium:
                case SmeltMaterialType.MediumAdamantium:
                case SmeltMaterialType.HighAdamantium:
                case SmeltMaterialType.BestHighAdamantium:
                case SmeltMaterialType.SpecialAdamantium:
                    regionID = GameDefs.RegionSmeltShield;
                    break;

                case SmeltMaterialType.RowMithril:
                case SmeltMaterialType.MediumMithril:
                case SmeltMaterialType.HighMithril:
                case SmeltMaterialType.BestHighMithril:
                case SmeltMaterialType.SpecialMithril:
                    regionID = GameDefs.RegionSmeltAccessary;
                    break;
            }

            List<RouteData> allRoutes = RouteDataManager.GetRoutesInRegion(regionID, true, true);
            if (allRoutes != null && allRoutes.Count > 0)
                dungeonID = allRoutes[0].dgId;
        }
        else if (itemFunctionType == ItemFunctionType.UnknownGene)
        {
        }

        return dungeonID;
    }

    /// <summary>
    /// Looks at the sub-dungeons for missions 0 to 3 of the given dungeon and returns the first
    /// gene id set on a Normal or Infinity one, or -1. getDungeonID receives the last sub-dungeon
    /// examined: the one holding the gene, or mission 3's id when none matched.
    /// </summary>
    public static int GetGeneIDInDungeonAllMission(int dungeonID, out int getDungeonID)
    {
        int useGeneID = -1;
        int curDungeonID = dungeonID;
        DungeonData data = null;

        for (int i = 0; i < 4; i++)
        {
            // Only the last hex digit is replaced, so feeding the previous result back in still
            // yields mission i of the same dungeon. An invalid dungeonID stays -1 on every pass.
            curDungeonID = GetDungeonIDAsMissionNo(curDungeonID, i);
            data = DungeonDataManager.GetData(curDungeonID);
            if (data == null)
                continue;

            if ((DungeonType)data.dgType != DungeonType.Normal && (DungeonType)data.dgType != DungeonType.Infinity)
                continue;

            if (Global.IsValidValue(data.dungeonGeneId))
            {
                useGeneID = data.dungeonGeneId;
                break;
            }
        }

        getDungeonID = curDungeonID;
        return useGeneID;
    }

    /// <summary>
    /// Finds a dungeon where the monster can be met. Ordinary monsters (utilization 0) map to a
    /// region by job type and use that region's first route. Other monsters are searched in the
    /// monster table.
    /// </summary>
    public static int GetDungeonIDAsGetMonster(int monsterCreatureID)
    {
        int dungeonID = -1;
        CreatureData info = CreatureDataManager.GetData(monsterCreatureID);
        // 일반 몬스터.
        if (info.utilization == 0)
        {
            CreatureNumberingInfo creatureNumberingInfo = GetCreatureNumbering(monsterCreatureID);
            JobType jobType = creatureNumberingInfo.jobType;
            int regionID = -1;
            if (jobType == JobType.Rock)
                regionID = GameDefs.RegionRock;
            else if (jobType == JobType.Scissors)
                regionID = GameDefs.RegionScissor;
            else if (jobType == JobType.Paper)
                regionID = GameDefs.RegionPaper;

            List<RouteData> allRoutes = RouteDataManager.GetRoutesInRegion(regionID, true, true);
            if (allRoutes != null && allRoutes.Count > 0)
                dungeonID = allRoutes[0].dgId;
        }
        else
        { // Action 몬스터
            // Scans the table in order. Among matching entries whose dungeon is cleared, the
            // highest dungeon id is kept. At the first matching entry whose dungeon is not
            // cleared, the scan stops. That entry's mission-0 sub-dungeon is used only if nothing
            // cleared was found before it. For example, matches in cleared dungeons 100 and 120
            // followed by an uncleared one give 120.
            for (int i = 0; i < MonsterDataManager.instance.data.Length; ++i)
            {
                MonsterData data = MonsterDataManager.instance.data[i];
                if (data.creatureid == monsterCreatureID)
                {
                    MonsterNumberingInfo monsterNumberingInfo = GetMonsterNumbering(data.monsterId);
                    if (DungeonManager.instance.isClearDungeon(monsterNumberingInfo.dungeonID))
                    {
                        if (dungeonID < monsterNumberingInfo.dungeonID)
                            dungeonID = monsterNumberingInfo.dungeonID;
                    }
                    else
                    {
                        if (Global.IsInvalidValue(dungeonID))
                        {
                            int subDgID = GetDungeonIDAsMissionNo(monsterNumberingInfo.dungeonID, 0);

                            dungeonID = subDgID;
                        }
                        break;
                    }
                }
            }
        }

        return dungeonID;
    }
    
    /// <summary>
    /// Walks every route and keeps the last base dungeon, in route order, that qualifies for the
    /// mission type, so later routes win. Only regions 257 to 273 inclusive are considered, and
    /// scenario types are skipped. With isBoss set, only boss types are kept. The base dungeon id
    /// is returned, not the sub-dungeon id.
    /// </summary>
    public static int GetDungeonPossibleEnter(DungeonMissionType type, bool isBoss = false)
    {
        int enterDgID = -1;
        for (int i = 0; i < RouteDataManager.instance.data.Length; ++i)
        {
            RouteData route = RouteDataManager.instance.data[i];
            DungeonData baseDG = DungeonDataManager.GetData(route.dgId);
            if (baseDG == null)
                continue;

            int regionID = baseDG.regionId;

            if (regionID < 257 || regionID > 273)
                continue;

            //이벤트 던전 제외.
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)baseDG.dgType))
                continue;

            if (isBoss)
            {
                if (!GameRule.instance.IsBossDungeonType((DungeonType)baseDG.dgType))
                    continue;
            }

            // The mission type's numeric value becomes the last hex digit of the sub-dungeon id.
            // Only its first decimal character is used.
            int subDgID = GetDungeonIDAsMissionNo(baseDG.dgId, (byte)type);
            // A cleared sub-dungeon always qualifies its base dungeon.
            if (DungeonManager.instance.isClearDungeon(subDgID, true))
            {
                enterDgID = baseDG.dgId;
                continue;
            }
            else
            {
                // 첫번째 미션은 로직 수행에 상관 없다.
                if (type != DungeonMissionType.Fisrt)
                {
                    // An uncleared sub-dungeon qualifies only if its mission can be entered. For
                    // the first mission type an uncleared sub-dungeon never qualifies.
                    if (CanMissionDungeonEnter(subDgID) == false)
                        continue;

                    enterDgID = baseDG.dgId;
                }
            }
        }

        return enterDgID;
    }

    /// <summary>
    /// Returns, once per creature numbering, the id that GetCreatureID(numbering, 1) gives for
    /// every creature whose rebirth recipe uses the material. Ids come in the order their numbering
    /// was first found, and the list is empty when no recipe uses it.
    /// </summary>
    public static List<int> GetCreaturesNeedMaterialThis(int materialID)
    {
        List<CreatureNumberingInfo> needCreatures = new List<CreatureNumberingInfo>();
        foreach (CreatureRebirth rebirth in CreatureRebirthManager.instance.data)
        {
            int itemID = -1;
            // A rebirth row has up to three material slots. The first invalid slot ends that row's
            // scan.
            for (int i = 0; i < 3; i++)
            {
                itemID = CreatureRebirthManager.GetMaterialIDAtIndex(rebirth, i);
                if (Global.IsInvalidValue(itemID))
                    break;

                if (itemID != materialID)
                    continue;

                CreatureNumberingInfo data = GetCreatureNumbering(rebirth.creatureId);
                bool isContain = false;
                // Creatures that share a numbering are counted once, so several grades of one
                // creature add a single entry.
                foreach (CreatureNumberingInfo chk in needCreatures)
                {
                    if (chk.numbering == data.numbering)
                    {
                        isContain = true;
                        break;
                    }
                }

                if (isContain == false)
                    needCreatures.Add(data);
            }
        }

        List<int> needCreatureIDs = new List<int>();
        foreach (CreatureNumberingInfo num in needCreatures)
        {
            int newCreatureID = GetCreatureID(num, 1);
            needCreatureIDs.Add(newCreatureID);
        }
        return needCreatureIDs;
    }

    public bool IsScenarioDungeonType(DungeonType dungeonType)
    {
        if (dungeonType == DungeonType.Scenario ||
            dungeonType == DungeonType.HideScenario ||
            dungeonType == DungeonType.InfinityScenario)
            return true;

        return false;
    }
    public bool IsBossDungeonType(DungeonType dungeonType)
    {
        // InfinityHellBoss counts as a boss type only while the DawnHell infinity dungeon exists.
        // The other five boss types count in both cases.
        if (DungeonInfinityManager.instance.isExistDawnHell())
        {
            if (dungeonType == DungeonType.Boss ||
                dungeonType == DungeonType.InfinityBoss ||
                dungeonType == DungeonType.InfinityMiddleBoss ||
                dungeonType == DungeonType.InfinityNormalBoss ||
                dungeonType == DungeonType.InfinityHardBoss ||
                dungeonType == DungeonType.InfinityHellBoss)
                return true;
        }
        else if (dungeonType == DungeonType.Boss ||
            dungeonType == DungeonType.InfinityBoss ||
            dungeonType == DungeonType.InfinityMiddleBoss ||
            dungeonType == DungeonType.InfinityNormalBoss ||
            dungeonType == DungeonType.InfinityHardBoss)
            return true;

        return false;
    }
    #endregion

    #region subscenario

    // 보상 챙기지 못한 보상이 있으면 그걸 표시, 아니면, 클리어한 다음 챙기지 못한 보상, 그것도 아니면
    // 마지막으로 읽은 페이지를 보여주도록 한다.
    public static int GetSubScenarioConvenientIndex()
    {
        // First priority is the first sub-scenario, in table order, for which
        // IsGetSubScenarioReward is true.
        for (int i = 0; i < SubSceneDataManager.instance.data.Length; ++i)
        {
            SubSceneData subsceneData = SubSceneDataManager.instance.data[i];
            if (SubScenarioClearManager.instance.IsGetSubScenarioReward(subsceneData))
            {
                return i;
            }
        }

        // Second priority is the first sub-scenario that has been entered but not cleared.
        for (int i = 0; i < SubSceneDataManager.instance.data.Length; ++i)
        {
            SubSceneData subsceneData = SubSceneDataManager.instance.data[i];
            if (SubScenarioClearManager.instance.IsEnterSubScnenario(subsceneData) &&
                SubScenarioClearManager.instance.IsSubScenarioClear(subsceneData.subsceneId) == false)
            {
                return i;
            }
        }

        // Otherwise the last read page index saved in config is used, or 0 when it is not valid.
        if (Global.IsValidValue(GameConfig.instance.subScenarioReadInde))
            return GameConfig.instance.subScenarioReadInde;

        return 0;
    }
    #endregion

    #region creature

    public static string GetNameLineData(int creatureID)
    {
        // 0 shows the placeholder "???", -1 gives an empty line, and any other id gives the
        // creature name. An unknown id also gives an empty string.
        string str = string.Empty;
        if (creatureID == 0)       // ???
            str = "???";
        else if (creatureID == -1)    // 공백.
            str = string.Empty;
        else
        {
            CreatureData data = CreatureDataManager.GetData(creatureID);
            if (data != null)
                str = data.name;
        }
        return str;
    }

    public static string GetCreatureIllustSpriteName(string spriteName, int index = 1)
    {
        if (Global.IsInvalidValue(spriteName))
            return string.Empty;

        // Expects underscore-separated names with at least three parts, and four for costume
        // names. For example, "Char_101_A" becomes "Illust_101_01" with the default index.
        // "Char_101_Cos_3" becomes "Illust_101_Cos_3", because split[3] is a string and the D2
        // format does not pad it.
        string[] split = spriteName.Split('_');
        string hlSpriteName = null;
        if (split[2].CompareTo("Cos") == 0)
        {
            hlSpriteName = string.Format("Illust_{0}_Cos_{1:D2}", split[1], split[3]);
        }
        else
        {
            hlSpriteName = string.Format("Illust_{0}_{1:D2}", split[1], index);
        }

        return hlSpriteName;
    }

    public static string ChangeCreatureSpriteName(string spriteName, int index)
    {
        // Drops the last underscore segment and appends "_0" plus the index. For example,
        // "Hero_12_03" with index 2 gives "Hero_12_02". Index 12 would give "Hero_12_012", because
        // the zero is literal text and not padding.
        string[] numbers = spriteName.Split('_');
        string number = string.Join("_", numbers, 0, numbers.Length - 1);
        number += string.Format("{0}{1}", "_0", index);

        return number;
    }
    #endregion

    #region dungeon 관련.
    public static string GetCreatureFullName(string title, string name)
    {
        string str = string.Empty;
        // An invalid title leaves just the name, without a leading space.
        if (Global.IsValidValue(title))
        {
            str = string.Format("{0} {1}", title, name);
        }
        else
        {
            str = name;
        }

        return str;
    }

    // 던전 아이디와 미션 번호로 간단한 서브 던전 아이디를 알아낸다.
    public static int GetDungeonIDAsMissionNo(int dungeonID, int missionNo)
    {
        if (Global.IsInvalidValue(dungeonID))
            return -1;

        // Builds the sub-dungeon id by replacing the last uppercase hex digit with the first
        // decimal character of missionNo. For example, 0x1A2B0 with mission 3 becomes "1A2B3",
        // which is parsed back as hex. An invalid dungeonID returns -1 without parsing.
        string dungeonStr = dungeonID.ToString("X");
        string subDungeonStr = string.Format("{0}{1}", dungeonStr.Substring(0, dungeonStr.Length - 1), missionNo.ToString()[0]);

        return DataFunc.ConvertHexU32(subDungeonStr);
    }
    /// <summary>
    /// 던전 아이디의 현재 미션 정보를 가져온다.
    /// </summary>
    /// <param name="dungeonID"></param>
    public static DungeonMissionType GetDungeonMissionType(int dungeonID)
    {
        DungeonData data = DungeonDataManager.GetData(dungeonID);
        if (data == null)
            return DungeonMissionType.None;

        // miNo is cast directly, so the table value must match DungeonMissionType's numbering. A
        // missing dungeon gives None.
        return (DungeonMissionType)data.miNo;
    }


    public static bool CanNextDungeonButton(int dungeonID)
    {
        // The next button is allowed only when a next dungeon exists, has data and sits in the
        // region currently selected.
        int nextDG = DungeonManager.instance.GetNextDungeon();
        if (Global.IsInvalidValue(nextDG))
            return false;

        // 넥스트 리젼이 없다.
        DungeonData nextDungeonData = DungeonDataManager.GetData(nextDG);
        if (nextDungeonData == null)
            return false;

        // 현재 선택된 리젼과 다음 던전의 리젼이 다르다... (이게 처음인가...)
        if (nextDungeonData.regionId != DungeonManager.instance.curRegionId)
            return false;

        DungeonData curDG = DungeonDataManager.GetData(dungeonID);

        // 튜토리얼 라스트 예외처리.
        if (curDG.regionId == 256)
        {
            if (dungeonID == 1048640)
                return false;
            else
                return true;
        }

        return true;
    }

    public static bool CanPlayDungeon(int dungeonID, bool isShowAlarm = false)
    {
        DungeonData dgInfo = DungeonDataManager.GetData(dungeonID);

        // 스테미너가 충분한가?
        LordUser user = LordUserManager.instance.lordUser;
        int cost = GetDungeonCost(dgInfo);
        // When stamina is short, play is refused only if stamina already exceeds the maximum or
        // the cost exceeds the maximum. A shortfall below a reachable cost does not stop it here.
        if (user.stamina < cost)
        {
            if (user.maxStamina < user.stamina)
                return false;

            if (user.maxStamina < cost)
                return false;
        }

        // Scenario types and infinity regions skip all of the count and mission checks below.
        if (instance.IsScenarioDungeonType((DungeonType)dgInfo.dgType))
            return true;
        if (instance.IsInfinityDungeon(dgInfo.regionId))
            return true;
        // Guild raid entry has its own rules, including paid extra entries.
        if (dgInfo.regionId == 1024) { // guild raid
            return CanPlayGuildRaid(dgInfo, isShowAlarm);
        }

        // The remaining checks run in order (region clear count, dungeon clear count, mission
        // entry), and the first failure stops with false. Each may raise its own alarm.
        if (instance.IsEnableEnterDungeonWithRegionClearCount(dgInfo.regionId, isShowAlarm) == false)
            return false;

        if (instance.IsEnableEnterDungeonWithDungeonClearCount(dgInfo.dgId, isShowAlarm) == false)
            return false;

        if (CanMissionDungeonEnter(dungeonID, isShowAlarm) == false)
            return false;

        return true;
    }

    /// <summary>
    /// Returns true when no extra entry is needed. Otherwise it returns false and, with
    /// isShowAlarm, offers a paid extra entry whose confirmation starts the raid through
    /// OnConfirmGuildRaidEnterByOtherCost.
    /// </summary>
    static bool CanPlayGuildRaid(DungeonData dungeonData, bool isShowAlarm)
    {
        // 협동 던전
        if (dungeonData.dgType == 2)
        {
            return true;
        }

        
        // Missing clear info, or clears below the maximum, means a free entry remains.
        RegionClear totalClearInfo = DungeonManager.instance.GetRegionClear((int)dungeonData.regionId);
        if (totalClearInfo == null || totalClearInfo.clearCount < totalClearInfo.maxClearCount)
        {
            return true;
        }

        // The icon message box window is created before any alarm decision, so it exists when Show
        // is called below.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
        MessageBoxGUIIcon win = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;

        int usedCount = 0;
        LimitCountInfo limitGuildRaidRaset = LimitCountManager.instance.GetLimitCountInfo<LimitCountType>(LimitCountType.GuildRaidExtraJoin);
        if (limitGuildRaidRaset == null)
        {
            usedCount = 0;
        }
        else
        {         // 길드 레이드를 하고 있는데, 준비횟수가 리셋되는 시간이다.
            // Once the extra-join limit is reached, paid entry is refused.
            if (limitGuildRaidRaset.IsLimit())
            {
                if (isShowAlarm)
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidDontUseExtrajoin);
                return false;
            }
            usedCount = limitGuildRaidRaset.usedCount;
        }

        // The price tier is for the next extra entry. For example, with 2 used the tier for entry
        // 3 is looked up, and a missing tier means no more paid entries exist.
        Raidcost raidCost = RaidcostManager.GetCost(usedCount + 1);
        if (raidCost == null)
        {
            if (isShowAlarm)
                AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidDontUseExtrajoin);
            return false;   // 추후 보내지 않아도 될것 같은 예외 케이스
        }
        string strCost = string.Empty;
        int costValue = 0;
        RewardType enterType = RewardType.None;
        string extraJoinReply = string.Empty;
        int maxExtrajoinCount = RaidcostManager.MaxCount();
        InventoryItemData temp = InventoryItemManager.instance.GetItem(ItemFunctionType.GuildRaidKey);

        // Keys are used when enough are owned, and red ruby cash is used otherwise. For example, 5
        // keys held with a key cost of 3 shows "5 → 2".
        if (temp == null || temp.count < raidCost.keyCost)
        {
            strCost = string.Format(StringTableManager.GetString(UIText.StatInteger), raidCost.cashCost);
            costValue = raidCost.cashCost;
            enterType = RewardType.RedRuby;
            extraJoinReply = string.Format(StringTableManager.GetString(UIText.GuildRaidKeyCnaYouUseCash),
                strCost, usedCount, maxExtrajoinCount);
        }
        else
        {
            string hasCount = string.Format(StringTableManager.GetString(UIText.StatInteger), temp.count);
            string afterCount = string.Format(StringTableManager.GetString(UIText.StatInteger), temp.count - raidCost.keyCost);
            strCost = string.Format("{0} → {1}", hasCount, afterCount);
            costValue = raidCost.keyCost;
            enterType = RewardType.GuildRaidKey;
            extraJoinReply = string.Format(StringTableManager.GetString(UIText.GuildRaidKeyCnaYouUseKey),
                usedCount, maxExtrajoinCount);
        }

        if (isShowAlarm)
        {
            MessageBoxIconData data = new MessageBoxIconData();
            string title = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);
            // Cost and payment type are passed as expand params 0 and 1 for the confirm callback
            // to read.
            data.AddExpandParam(costValue);
            data.AddExpandParam(enterType);
            data.SetMessageBoxData(
                title,
                extraJoinReply,
                strCost,
                string.Empty,
                SpriteManager.GetShopMoneyIconName(enterType),
                new MessageBoxData.DelegateResultHanlder(OnConfirmGuildRaidEnterByOtherCost));
            win.Show(data);
        }

        // This path returns false even when the box is shown. Entry happens only if the player
        // confirms.
        return false;
    }

    static void OnConfirmGuildRaidEnterByOtherCost(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResult.ResultType.OK)
            return;

        int costValue = (int)result.expandParams[0];
        // expandParams[1] holds the RewardType chosen above, and it decides which server resource
        // pays for entry.
        RewardType rewardType = (RewardType)(byte)result.expandParams[1];
        ServerResourceType serverRS = ServerResourceType.None;

        if (rewardType == RewardType.GuildRaidKey)
        {
            serverRS = ServerResourceType.Item;
        }
        else if (rewardType == RewardType.RedRuby)
        {
            serverRS = ServerResourceType.Cash;
        }

        if (rewardType == RewardType.RedRuby)
        {
            // Cash entry first checks the player can pay, through ShopManager's cost and guidance
            // check. Key entry starts the raid directly.
            if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, costValue, ShopPopupMessage.None))
            {
                DungeonManager.instance.StartGuildRaid(serverRS);
            }
        }
        else
        {
            DungeonManager.instance.StartGuildRaid(serverRS);
        }
    }

    // 새로 뚫린 덩전인가?
    public static bool isNewDungeon(RegionType regionType, int dungeonID)
    {
        // Only daily dungeons and Lost Island dungeons can be flagged as newly opened.
        if (regionType != RegionType.DailyDungeon && regionType != RegionType.LostIsland)
            return false;

        if (DungeonManager.instance.IsNewOpenDungeon(dungeonID))
            return true;

        return false;
    }

    // 새로 뚫린 지역인가?
    public static bool isNewRegion(RegionType regionType, int regionID)
    {
        // New-region flags apply to daily, Lost Island and both defense region types. Other types
        // always return false.
        if (regionType != RegionType.DailyDungeon && 
            regionType != RegionType.LostIsland &&
            regionType != RegionType.Defense &&
            regionType != RegionType.DefenseNormal)
            return false;

        if (DungeonManager.instance.IsNewOpenRegion(regionID))
            return true;

        return false;
    }

    public void GetMissionCombat(int teamCombat, int missionCombat, out int gaugeCount, out MissionLevel missionLevel)
    {
        // The ratio is mission combat over team combat. Upper bounds are inclusive in steps of
        // 0.05, with a wider band from 0.95 to 1.05. Gauges 1 to 4 are Easy, 5 to 10 Normal and 11
        // to 15 Hard. For example, 9200 against 10000 gives 0.92, gauge 7, Normal.
        float ratio = (float)missionCombat / (float)teamCombat;

        if (ratio <= 0.65f)
        {
            gaugeCount = 1;
            missionLevel = MissionLevel.Easy;
            return;
        }
        else if (ratio > 0.65f & ratio <= 0.7f)
        {
            gaugeCount = 2;
            missionLevel = MissionLevel.Easy;
            return;
        }
        else if (ratio > 0.7f && ratio <= 0.75f)
        {
            gaugeCount = 3;
            missionLevel = MissionLevel.Easy;
            return;
        }
        else if (ratio > 0.75f && ratio <= 0.8f)
        {
            gaugeCount = 4;
            missionLevel = MissionLevel.Easy;
            return;
        }
        else if (ratio > 0.8f && ratio <= 0.85f)
        {
            gaugeCount = 5;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 0.85f && ratio <= 0.9f)
        {
            gaugeCount = 6;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 0.9f && ratio <= 0.95f)
        {
            gaugeCount = 7;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 0.95f && ratio <= 1.05f)
        {
            gaugeCount = 8;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 1.05f && ratio <= 1.1f)
        {
            gaugeCount = 9;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 1.1f && ratio <= 1.15f)
        {
            gaugeCount = 10;
            missionLevel = MissionLevel.Normal;
            return;
        }
        else if (ratio > 1.15f && ratio <= 1.2f)
        {
            gaugeCount = 11;
            missionLevel = MissionLevel.Hard;
            return;
        }
        else if (ratio > 1.2f && ratio <= 1.25f)
        {
            gaugeCount = 12;
            missionLevel = MissionLevel.Hard;
            return;
        }
        else if (ratio > 1.25f && ratio <= 1.3f)
        {
            gaugeCount = 13;
            missionLevel = MissionLevel.Hard;
            return;
        }
        else if (ratio > 1.3f && ratio <= 1.35f)
        {
            gaugeCount = 14;
            missionLevel = MissionLevel.Hard;
            return;
        }
        else if (ratio > 1.35f)
        {
            gaugeCount = 15;
            missionLevel = MissionLevel.Hard;
            return;
        }
        // Reached only when the ratio is NaN, for example when both combats are 0, since every
        // comparison then fails. Such a ratio is treated as the hardest band. A team combat of 0
        // with positive mission combat gives infinity, which lands in the last branch.
        gaugeCount = 15;
        missionLevel = MissionLevel.Hard;
    }

    public bool IsEnableEnterDungeonWithRegionClearCount(int regionID, bool isShowAlarm = false)
    {
        RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionID);
        // Regions without a clear limit are always enterable.
        if (regionClear.IsLimitedClearCountRegion() == false)
            return true;

        // 리젼 클리어 리미트가 있으면, 리전에 들어갈수 있는지 봐야함.
        // 특정 리젼은 횟수 체크 안함.
        if (regionClear.maxClearCount - regionClear.clearCount > 0)
            return true;

        // A region with its limit used up always returns false. The alarm and any recharge offer
        // are only shown when requested.
        if (isShowAlarm)
        {
            if (regionClear.regionData.regionType == (int)RegionType.Defense || regionClear.regionData.regionType == (int)RegionType.DefenseNormal)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.CannnotPlayDefenseAnymore);  //수호지역은 별도 제한 팝업 추가
                return false;
            }
            else if (regionClear.rechargeClearCount >= 5)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonCannotRechargeAnymore);
                return false;
            }

            // 충전할 상품 아이디.
            int rechargeIndex = GameDefs.RegionLeftCountRechargeCost[regionClear.rechargeClearCount];
            ShopData rechargeShopData = ShopDataManager.GetData(rechargeIndex);
            // The region id is stored on DungeonManager before the box opens, so the recharge
            // result handler can know which region to refill.
            DungeonManager.instance.regionRefill = regionID;
            string messageReserve = string.Format(StringTableManager.GetString(ClientMessage.DungeonNeedRechargeLeftEnterCount),
                rechargeShopData.gamecashPrice);

            // Recharging happens only through OnMessageBoxResultRechargeRegionClearCount after the
            // player answers. This call still returns false.
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.Money, OnMessageBoxResultRechargeRegionClearCount, messageReserve, rechargeShopData.gamecashPrice.ToString(),
                string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), (int)ShopPopupMessage.None, string.Empty, MessageBoxShowType.OK);
        }
        return false;
    }
    #endregion
}
