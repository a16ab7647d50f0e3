/*
 * Holds client-side game rules that work without a server connection, as static and instance
 * methods on the shared GameRule partial class. The methods cover seeded random rolls, newbie tab
 * visibility, name checks, guild raid scoring and emblem decoding, age gating, minimum HP/MP sums
 * and mastery point pricing. They keep no fields of their own here. They read singleton managers
 * such as LordUserManager, DungeonManager and PVPManager, and static tables such as
 * ShopDataManager, and return values computed from them. The random helpers all draw from the
 * shared fixedSeedRandom generator, so every call advances one common sequence. Validation methods
 * may raise an AlarmManager message as a side effect before returning false.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Globalization;

/// <summary>
/// 게임자체를 구성하는 룰, 수치데이타 등을 제공한다.
/// Consider these rules to be true even if no Socket connection exists
/// </summary>
public partial class GameRule : MonoBehaviour
{
    #region 난수

    /// <summary>
    /// Passes min and max straight to fixedSeedRandom.Next, so the bounds follow that generator's
    /// Next convention. Each call consumes one value from the shared sequence.
    /// </summary>
    public static int RandomRangeByFSR(int min, int max)
    {
        return fixedSeedRandom.Next(min, max);
    }

    /// <summary>
    /// Scales one NextDouble draw into the span. For example, rate 0.25 with min 2 and max 10 gives
    /// 0.25 * 8 + 2 = 4.
    /// </summary>
    public static float RandomRangeByFSR(float min, float max)
    {
        float rate = Convert.ToSingle(fixedSeedRandom.NextDouble());
        return (rate * (max - min)) + min;
    }

    /// <summary>
    /// Expects probability as a fraction, so 0.35 means 35 percent. The roll keeps only the last
    /// two digits of a draw in 0..999999. Because 1000000 is a multiple of 100, each of the values
    /// 0..99 is equally likely. With probability 0.35, probabilityCompare is 35, and rolls 0..34
    /// pass, which is 35 of 100. Precision stops at hundredths: 0.355 gives 35.5, which still
    /// passes only rolls 0..35. When eInfo is given, the draw and the comparison are logged through
    /// it.
    /// </summary>
    public static bool PassProbabilityByFSR(float probability, EffectPowerInfo eInfo = null)
    {
        int randValue = fixedSeedRandom.Next(0, 1000000);
        float randCompare = randValue % 100;
        float probabilityCompare = probability * 100;

        bool result = randCompare < probabilityCompare;

        if (eInfo != null)
        {
            if (eInfo != null)
            {
                eInfo.Log("[PassProbabilityByFSR] randValue : {0}, randCompare : {1}, probability : {2}, probabilityCompare : {3}, passed : {4}",
                    randValue, randCompare, probability, probabilityCompare, result);
            }
        }

        return result;
    }

    #endregion

    #region 신규 유저 탭 관련
    /// <summary>
    /// Shows the tab only inside a roughly one-week window after account registration, and only
    /// while one of two shop items still has purchases left.
    /// </summary>
    public bool IsShowNewbieSpecialShopTab()
    {
        LordUser myLordUser = LordUserManager.instance.lordUser;
        System.DateTime now = UtilFunc.GetUtcNow();
        DateTime regDT = myLordUser.accountRegisterTime;
        // Builds the registration day at 05:00 as the reference point for the window end. The time
        // of day of regDT is dropped, so 05:00 works as the day boundary.
        DateTime registerDate = new System.DateTime(regDT.Year, regDT.Month, regDT.Day, 5, 0, 0);

        // Registering at or after 05:00 counts as that day, and the window ends 7 days later at
        // 05:00. Registering before 05:00 counts as the previous day, and the window ends 6 days
        // after the calendar date at 05:00. For example, registering on day D at 10:00 ends the
        // window on D+7 at 05:00. Registering on day D at 03:00 ends it on D+6 at 05:00.
        if (registerDate.Ticks <= regDT.Ticks)
        {
            registerDate = registerDate.AddDays(7.0f);
        }
        else
        {
            registerDate = registerDate.AddDays(6.0f);
        }

        // Rejects a clock reading earlier than the registration moment, then rejects anything past
        // the window end computed above.
        if (now.Ticks < regDT.Ticks)
        {
            return false;
        }
        if(now.Ticks > registerDate.Ticks)
        {
            return false;
        }

        // The tab stays visible while either of these shop IDs can still be bought. The loop
        // returns on the first one that qualifies.
        int[] shopIDArray = { 299011, 299012 };

        for (int index = 0; index < shopIDArray.Length; ++index)
        {
            LimitCountInfo countInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, shopIDArray[index]);
            // A missing limit record is taken to mean nothing has been bought yet, so the tab
            // shows.
            if (countInfo == null)
            {
                return true;
            }

            ShopData data = ShopDataManager.GetData(shopIDArray[index]);
            // Compares the stored usedCount with the per-limit purchase count of the shop row. For
            // example, usedCount 1 against purchasecountperlimit 1 does not qualify.
            if (countInfo.usedCount < data.purchasecountperlimit)
            { // 아직 한도 남음.
                return true;
            }
        }

        // Reached only when both shop IDs have used up their purchase limits.
        return false;
    }

    public bool IsShowNewbieTabStarterPackageTab()
    {
        return false;
    }

    /// <summary>
    /// Uses the same registration window as IsShowNewbieSpecialShopTab. After that, it defers to
    /// the package popup rules for event control entry 16 and hides the tab once every level-up
    /// reward has been taken.
    /// </summary>
    public bool IsShowNewbieTabLevelupPackageTab()
    {
        LordUser myLordUser = LordUserManager.instance.lordUser;
        System.DateTime now = UtilFunc.GetUtcNow();
        DateTime regDT = myLordUser.accountRegisterTime;
        DateTime registerDate = new System.DateTime(regDT.Year, regDT.Month, regDT.Day, 5, 0, 0);

        if (registerDate.Ticks <= regDT.Ticks)
        {
            registerDate = registerDate.AddDays(7.0f);
        }
        else
        {
            registerDate = registerDate.AddDays(6.0f);
        }

        if (now.Ticks < regDT.Ticks)
        {
            return false;
        }
        if (now.Ticks > registerDate.Ticks)
        {
            return false;
        }


        // A missing event control row or missing popup data hides the tab rather than raising an
        // error.
        PackageEventControl packageEventControl = PackageEventControlManager.GetData(16);
        if (packageEventControl == null)
            return false;

        // GetPopupShowDataWithReset is called before the condition check. Its result is the input
        // IsPassedPopupEventCondition needs.
        PackageShopManager.PopupShowData popupShowData = PackageShopManager.instance.GetPopupShowDataWithReset(packageEventControl);
        if (popupShowData == null)
            return false;

        bool isPopupCondition = PackageShopManager.instance.IsPassedPopupEventCondition(popupShowData, packageEventControl);

        // Having received all rewards overrides a passed popup condition, so a finished package
        // never shows the tab.
        if(IsReceivedAllLevelupPackageReward() == true)
        {
            isPopupCondition = false;
        }

        return isPopupCondition;
    }

    /// <summary>
    /// Owning inventory item 10027009 is the only test for whether the level-up package is active.
    /// </summary>
    public static bool IsLevelupPackageApplied()
    {
        return InventoryItemManager.instance.GetItem(10027009) != null;
    }

    /// <summary>
    /// Returns true when the package is active and at least one of the first six reward rows is
    /// both unclaimed and within the lord's current level.
    /// </summary>
    public static bool CanReceiveLevelupPackageReward()
    {
        if (IsLevelupPackageApplied() == false)
        {
            return false;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        LordData lordData = LordUserManager.instance.lordData;

        // Scans reward rows 0..5 in table order. For example, with lordLevel 25 and rows at levels
        // 10, 20, 30 and so on, an unclaimed level-20 row returns true. If only the level-30 row
        // were unclaimed, the result would be false.
        for (int i = 0; i < 6; ++i)
        {
            int levelAchieve = LvUpRewardManager.GetDataAtIndex(i).levelAchieve;
            if (lordUser.IsLevelupPackageRewardReceived(levelAchieve) == false && lordData.lordLevel >= levelAchieve)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Treats the whole set as received once the reward at the sixth row's level is marked
    /// received. It does not check the other rows.
    /// </summary>
    public static bool IsReceivedAllLevelupPackageReward()
    {
        if (IsLevelupPackageApplied() == false)
        {
            return false;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;

        // The row at index 5 is read as the top reward level. That matches the six-row range used
        // in CanReceiveLevelupPackageReward.
        int maxLevel = LvUpRewardManager.GetDataAtIndex(5).levelAchieve;

        return lordUser.IsLevelupPackageRewardReceived(maxLevel);
    }
    #endregion

    #region 채팅 관련 규칙들
    /// <summary>
    /// Chat channel numbers of 10000 and above map to the Newbie tab, and all lower numbers map to
    /// Common.
    /// </summary>
    public static ChatTabType GetChattingCommonTabType()
    {
        if(GameConfig.instance.chattingChannel >= 10000)
        {
            return ChatTabType.Newbie;
        }

        return ChatTabType.Common;
    }

    /// <summary>
    /// First replaces banned words through BannedStringTableManager. Then it strips NGUI markup
    /// once for each '[' in the filtered text. For example, "a[b]c[d]" splits into three parts,
    /// which gives two passes. Text with no '[' gets no markup stripping and no newline replacement
    /// at all.
    /// </summary>
    public static string FilterChatMessage(string message)
    {
        //금지단어 필터링.
        string filteredText = BannedStringTableManager.FilterByBannedAsLanguage(message);

        //Label로 표시 후 중간스타일 변경이 있을수 있으므로 체크한다.
        int findCount = filteredText.Split(new char[] { '[' }).Length - 1;

        for (int i = 0; i < findCount; ++i)
        {
            // Repeated passes remove markup that an earlier strip may have exposed. That is why
            // the loop count follows the bracket count and not a single call.
            filteredText = NGUIText.StripSymbols(filteredText);

            // Replaces both the two-character escape sequence and real newline characters with
            // spaces, so a message renders on one line.
            filteredText = filteredText.Replace("\\n", " ");
            filteredText = filteredText.Replace("\n", " ");
        }

        return filteredText;
    }
    #endregion



    #region 닉네임 확인

    /// <summary>
    /// Checks, in this order: minimum length 2, then the allowed characters, then banned words. It
    /// stops at the first failure and, when asked, shows the matching alarm. A null userID is not
    /// tested for before Length is read.
    /// </summary>
    public bool VerifyUserID(string userID, bool isShowAlarmMessage = true)
    {
        if (userID.Length < 2)
        {
            if (isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.MinUserIDLength), 2);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        // 오직 알파벳과 숫자만 있어야함
        foreach (char c in userID)
        {
            // Accepts only chars in the UppercaseLetter, LowercaseLetter and DecimalDigitNumber
            // Unicode categories. Letters and digits from any script in those categories pass, not
            // only ASCII. Each surrogate half has the Surrogate category and is rejected.
            if (char.GetUnicodeCategory(c) != UnicodeCategory.UppercaseLetter &&
                char.GetUnicodeCategory(c) != UnicodeCategory.LowercaseLetter &&
                char.GetUnicodeCategory(c) != UnicodeCategory.DecimalDigitNumber)
            {
                if (isShowAlarmMessage == true)
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.OnlyAlphaNumeric, null, false);
                }

                return false;
            }
        }

        string findedBannedText;
        // Uses a reserve error code for a banned match, and the matched text is not shown to the
        // user.
        if (BannedStringTableManager.IsHaveBannedString(userID, out findedBannedText) == true)
        {
            if(isShowAlarmMessage == true)
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_RESERVE_ERROR, null, false);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Requires 2 to 12 UTF-16 code units. Letters, digits and other-letter scripts are allowed.
    /// The katakana-hiragana prolonged sound mark is allowed, and Hangul is rejected. The
    /// banned-word check runs last, and its alarm includes the matched text.
    /// </summary>
    public bool VerifyNickName(string nickName, bool isShowAlarmMessage = true)
    {
        // Null is handled together with too short, so a null name gets the minimum length message.
        if (nickName == null || nickName.Length < 2)
        {
            if (isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.MinNickNameLength), 2);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        // Length counts chars, so a character outside the Basic Multilingual Plane uses two of the
        // 12, and it is then rejected by the category test below.
        if(nickName.Length > 12)
        {
            if(isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }    

            return false;
        }

        foreach (char c in nickName)
        {
            // Each character is tested on its own as a one-character string, so the anchored
            // regexes below match exactly that one char.
            UnicodeCategory category = char.GetUnicodeCategory(c);

            if (category != UnicodeCategory.UppercaseLetter &&
                category != UnicodeCategory.LowercaseLetter &&
                category != UnicodeCategory.DecimalDigitNumber &&
                category != UnicodeCategory.OtherLetter &&
                category != UnicodeCategory.LetterNumber)
            {
                // 일본어 장음 처리
                string pattern = @"^[ー]*$";
                // The prolonged sound mark falls in the ModifierLetter category, which the list
                // above does not allow. This regex is what lets it through. Any other disallowed
                // character fails the whole name.
                bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), pattern);

                if (isMatch == true)
                {
                    continue;
                }

                if (isShowAlarmMessage == true)
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.InvalidUserText, null, false);
                }

                return false;
            }
            else
            {
                // 한국어 처리
                string pattern = @"^[ㄱ-ㅣ가-힣]*$";
                // Hangul jamo and syllables are in the OtherLetter category and pass the category
                // test. This branch rejects them afterwards. For example, "ab가" fails on its third
                // char.
                bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), pattern);

                if (isMatch == true)
                {
                    if (isShowAlarmMessage == true)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.InvalidUserText, null, false);
                    }

                    return false;
                }
            }
        }

        string findedBannedText;
        // Runs only after every character has passed, so the banned-word alarm never hides a
        // character error.
        if (BannedStringTableManager.IsHaveBannedString(nickName, out findedBannedText) == true)
        {
            if(isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.UsedBannedText), findedBannedText);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the same character rules as VerifyNickName, but the minimum length is 3. The length
    /// alarms reuse the nickname message texts formatted with 3 and 12.
    /// </summary>
    public bool VerifyGuildName(string guildname, bool isShowAlarmMessage)
    {
        // A null guild name is treated as too short, as in VerifyNickName.
        if (guildname == null || guildname.Length < 3)
        {
            if (isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.MinNickNameLength), 3);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        if (guildname.Length > 12)
        {
            if (isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        foreach (char c in guildname)
        {
            UnicodeCategory category = char.GetUnicodeCategory(c);

            if (category != UnicodeCategory.UppercaseLetter &&
                category != UnicodeCategory.LowercaseLetter &&
                category != UnicodeCategory.DecimalDigitNumber &&
                category != UnicodeCategory.OtherLetter &&
                category != UnicodeCategory.LetterNumber)
            {
                // 일본어 장음 처리
                string pattern = @"^[ー]*$";
                bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), pattern);

                if (isMatch == true)
                {
                    continue;
                }

                if (isShowAlarmMessage == true)
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.InvalidUserText, null, false);
                }

                return false;
            }
            else
            {
                // 한국어 처리
                string pattern = @"^[ㄱ-ㅣ가-힣]*$";
                bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), pattern);

                if (isMatch == true)
                {
                    if (isShowAlarmMessage == true)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.InvalidUserText, null, false);
                    }

                    return false;
                }
            }
        }

        string findedBannedText;
        if (BannedStringTableManager.IsHaveBannedString(guildname, out findedBannedText) == true)
        {
            if (isShowAlarmMessage == true)
            {
                string messageText = string.Format(StringTableManager.GetString(ClientMessage.UsedBannedText), findedBannedText);
                AlarmManager.instance.AlarmClientMessage(messageText, null, false);
            }

            return false;
        }

        return true;
    }
    #endregion

    #region 길드 레이드 랭킹 관련
    /// <summary>
    /// Returns how far a score has progressed through its grade's score range, as a fraction capped
    /// at 1. The range comes from GuildRaidRewardManager through out parameters.
    /// </summary>
    public float GetGuildRaidGradeOfFillmount(GuildRaidScoreGradeType gradeType, int score)
    {
        int min, max;
        min = max = -1;
        GuildRaidRewardManager.instance.GetScoreMinMaxInGrade(gradeType, out min, out max);
        // Returns 0 for a range the reward table left unset (both values at most 0) or an empty or
        // reversed range. This also keeps the division below from having a zero or negative span.
        if ((min <= 0 && max <= 0) || (max - min) <= 0)
        {
            return 0;
        }

        try
        {
            // The span includes both ends, so it is max - min + 1. For example, min 100, max 199
            // and score 150 give 50 / 100 = 0.5, and score 199 gives 0.99. Only the top is capped,
            // so a score above 199 gives 1. A score below min gives a negative fraction.
            return Math.Min(((float)(score - min) / (float)(max - min + 1)), 1);
        }
        catch { return 0; }
    }

    /// <summary>
    /// Collapses the three sub-steps of each raid grade into its letter grade. Any other value maps
    /// to None.
    /// </summary>
    public ScoreGradeType GetScoreGradeAsGuildRaidScoreGrade(GuildRaidScoreGradeType raidGrade)
    {
        switch (raidGrade)
        {
            case GuildRaidScoreGradeType.b1:
            case GuildRaidScoreGradeType.b2:
            case GuildRaidScoreGradeType.b3:
                return ScoreGradeType.B;

            case GuildRaidScoreGradeType.a1:
            case GuildRaidScoreGradeType.a2:
            case GuildRaidScoreGradeType.a3:
                return ScoreGradeType.A;

            case GuildRaidScoreGradeType.s1:
            case GuildRaidScoreGradeType.s2:
            case GuildRaidScoreGradeType.s3:
                return ScoreGradeType.S;

            case GuildRaidScoreGradeType.ss1:
            case GuildRaidScoreGradeType.ss2:
            case GuildRaidScoreGradeType.ss3:
                return ScoreGradeType.SS;

            default:
                return ScoreGradeType.None;
        }
    }

    /// <summary>
    /// Checks whether a reward type belongs under a reward tab. The daily and weekly tabs also
    /// accept their percent variants. Any tab not listed returns false.
    /// </summary>
    public bool IsRightGuildRaidRewardTabAndRewardType(GuildRaidRewardTabType tabType, GuildRaidRewardType rewardType)
    {
        switch (tabType)
        {
            case GuildRaidRewardTabType.ScoreReward:
                {
                    if (rewardType == GuildRaidRewardType.ScoreReward)
                    {
                        return true;
                    }
                }
                break;
            case GuildRaidRewardTabType.DailyReward:
                {
                    if (rewardType == GuildRaidRewardType.DailyReward ||
                        rewardType == GuildRaidRewardType.DailyRewardPercent)
                    {
                        return true;
                    }
                }
                break;
            case GuildRaidRewardTabType.WeeklyReward:
                {
                    if (rewardType == GuildRaidRewardType.WeeklyReward ||
                        rewardType == GuildRaidRewardType.WeeklyRewardPercent)
                    {
                        return true;
                    }
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Takes today from GetCurrentDayOfWeek, so the dungeon follows the game-start-based universal
    /// time rather than device local time.
    /// </summary>
    public int GetGuildRaidTodayDungeonID()
    {
        return GetGuildRaidDungeonIDAtDay(GetCurrentDayOfWeek());
    }

    /// <summary>
    /// Returns the fixed dungeon ID for each weekday. The -1 fallback is reached only for a
    /// DayOfWeek value outside the seven named days.
    /// </summary>
    public int GetGuildRaidDungeonIDAtDay(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday: return 4194320;
            case DayOfWeek.Tuesday: return 4194336;
            case DayOfWeek.Wednesday: return 4194352;
            case DayOfWeek.Thursday: return 4194368;
            case DayOfWeek.Friday: return 4194384;
            case DayOfWeek.Saturday: return 4194400;
            case DayOfWeek.Sunday: return 4194416;
        }

        return -1;
    }

    /// <summary>
    /// Checks all seven weekday dungeons in order from Monday, and stops at the first one
    /// DungeonManager does not report as cleared.
    /// </summary>
    public bool IsAllClearGuildRaid()
    {
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Monday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Tuesday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Wednesday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Thursday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Friday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Saturday)) == false)
        {
            return false;
        }
        if (DungeonManager.instance.isClearDungeon(GetGuildRaidDungeonIDAtDay(DayOfWeek.Sunday)) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Integer division by 1000 keeps the leading digits. So only IDs 400000 through 400999 return
    /// true. For example, 400123 / 1000 = 400 is true, while 401000 gives 401 and is false.
    /// </summary>
    public bool IsGuildRaidDungeon(int DungeonID)
    {
        if (DungeonID >= 400000)
        {
            DungeonID /= 1000;

            if (DungeonID == 400)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the weekday of the game-start-based universal time from UtilFunc. All guild raid day
    /// logic in this class depends on this.
    /// </summary>
    public DayOfWeek GetCurrentDayOfWeek()
    {
        return UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart().DayOfWeek;
    }

    /// <summary>
    /// Maps DayOfWeek to GuildRaidDay one to one. Only an out-of-range value gives None.
    /// </summary>
    public GuildRaidDay GetGuildRaidDay(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday: return GuildRaidDay.Monday;
            case DayOfWeek.Tuesday: return GuildRaidDay.TuseDay;
            case DayOfWeek.Wednesday: return GuildRaidDay.Wednesday;
            case DayOfWeek.Thursday: return GuildRaidDay.Thursday;
            case DayOfWeek.Friday: return GuildRaidDay.Friday;
            case DayOfWeek.Saturday: return GuildRaidDay.Saturday;
            case DayOfWeek.Sunday: return GuildRaidDay.Sunday;
        }
        return GuildRaidDay.None;
    }

    /// <summary>
    /// Reverse of GetGuildRaidDay. None or an unknown value falls back to Monday, so converting
    /// None and back does not return None.
    /// </summary>
    public DayOfWeek GetDayOfWeek(GuildRaidDay day)
    {
        switch (day)
        {
            case GuildRaidDay.Monday: return DayOfWeek.Monday;
            case GuildRaidDay.TuseDay: return DayOfWeek.Tuesday;
            case GuildRaidDay.Wednesday: return DayOfWeek.Wednesday;
            case GuildRaidDay.Thursday: return DayOfWeek.Thursday;
            case GuildRaidDay.Friday: return DayOfWeek.Friday;
            case GuildRaidDay.Saturday: return DayOfWeek.Saturday;
            case GuildRaidDay.Sunday: return DayOfWeek.Sunday;
        }
        return DayOfWeek.Monday;
    }
    #endregion

    #region 길드마크 파싱
    /// <summary>
    /// A mark value is usable only if Global does not flag it as invalid and it is positive. Zero
    /// and negative values fall back to the default table row in ParsingGuildMark.
    /// </summary>
    private bool IsEnableMarkData(int data)
    {
        if (Global.IsInvalidValue(data) == true || data <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 정상 수신인 경우 0 - mark | 1 - markColor | 2 - edge | 3 - edgeColor
    /// </summary>
    /// <param name="guild_emblem_panel"></param>
    /// <param name="guild_emblem_logo"></param>
    /// <returns></returns>
    public string[] ParsingGuildMark(short guild_emblem_panel, short guild_emblem_logo)
    {
        // Each short packs two 1-based row indexes into the mark table: the bits above the low
        // six, and the low six bits. The panel gives mark and mark color, and the logo gives edge
        // and edge color. A value that fails IsEnableMarkData makes its two slots use table row 0.
        string[] result = new string[4];

        //정상 수신인 경우
        if (IsEnableMarkData(guild_emblem_panel) == true && IsEnableMarkData(guild_emblem_logo) == true)
        {
            // Decoding example: panel 130 gives 130 >> 6 = 2 and 130 & 63 = 2. Both slots then
            // read the second table row (index 1), its mark and its colorCode. The low part ranges
            // 0..63, and 0 never matches a row.
            int panel1Index = guild_emblem_panel >> 6;
            int panel2Index = guild_emblem_panel & 63;

            int logo1Index = guild_emblem_logo >> 6;
            int logo2Index = guild_emblem_logo & 63;

            int findDataCounter = 0;
            // When both values are usable, all four slots are filled in one pass over the table,
            // and the method returns before reaching the fallback branches below.
            for (int i = 0; i < MarkTableManager.instance.data.Length; ++i)
            {
                var markData = MarkTableManager.instance.data[i];

                // Indexes are compared with i + 1 because they are 1-based. A row can fill more
                // than one slot when two indexes are equal, and the counter then goes up once for
                // each slot.
                if (((i + 1) == panel1Index) == true)
                {
                    result[0] = markData.mark;
                    ++findDataCounter;
                }
                if (((i + 1) == panel2Index) == true)
                {
                    result[1] = markData.colorCode;
                    ++findDataCounter;
                }

                if (((i + 1) == logo1Index) == true)
                {
                    result[2] = markData.edge;
                    ++findDataCounter;
                }
                if (((i + 1) == logo2Index) == true)
                {
                    result[3] = markData.colorCode;
                    ++findDataCounter;
                }

                // Stops scanning once four slots have been matched. If an index is 0 or past the
                // table end, its slot stays null and the scan runs to the end.
                if (result.Length <= findDataCounter)
                {
                    break;
                }
            }

            return result;
        }

        // Reached when at least one value is unusable. Each half is then resolved on its own, with
        // row 0 as the default.
        if (IsEnableMarkData(guild_emblem_panel) == true)
        {
            int panel1Index = guild_emblem_panel >> 6;
            int panel2Index = guild_emblem_panel & 63;

            int findDataCounter = 0;
            for (int i = 0; i < MarkTableManager.instance.data.Length; ++i)
            {
                var markData = MarkTableManager.instance.data[i];

                if (((i + 1) == panel1Index) == true)
                {
                    result[0] = markData.mark;
                    ++findDataCounter;
                }
                if (((i + 1) == panel2Index) == true)
                {
                    result[1] = markData.colorCode;
                    ++findDataCounter;
                }

                if(findDataCounter >= 2)
                {
                    break;
                }
            }
        }
        else
        {
            // Row 0 of the mark table is the default panel mark and color. The table must have at
            // least one row.
            var markData = MarkTableManager.instance.data[0];
            result[0] = markData.mark;
            result[1] = markData.colorCode;
        }

        // Decodes the logo half in the same way as the panel, filling slots 2 and 3, or uses the
        // edge and color of row 0.
        if (IsEnableMarkData(guild_emblem_logo) == true)
        {
            int logo1Index = guild_emblem_logo >> 6;
            int logo2Index = guild_emblem_logo & 63;

            int findDataCounter = 0;
            for (int i = 0; i < MarkTableManager.instance.data.Length; ++i)
            {
                var markData = MarkTableManager.instance.data[i];

                if (((i + 1) == logo1Index) == true)
                {
                    result[2] = markData.edge;
                    ++findDataCounter;
                }
                if (((i + 1) == logo2Index) == true)
                {
                    result[3] = markData.colorCode;
                    ++findDataCounter;
                }

                if(findDataCounter >= 2)
                {
                    break;
                }
            }
        }
        else
        {
            var markData = MarkTableManager.instance.data[0];
            result[2] = markData.edge;
            result[3] = markData.colorCode;
        }

        return result;
    }
    #endregion

    #region 연령 제한
    /// <summary>
    /// Rejects input outside the fixed year bounds, months outside 1..12, and birth years later
    /// than the current UTC year, showing an alarm in each case. Otherwise it classifies the user
    /// by an age threshold of 20.
    /// </summary>
    public AgeLimitAgreementType IsEnableAgeLimit(int birthYear, int birthMonth, bool isShowAlarm = true)
    {

        // Range checks on the year come first, so the current-time lookup below runs only for
        // plausible years.
        if (birthYear < 1900)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.WrongAgeLimitAgreementFrom);
            return AgeLimitAgreementType.InputFail;
        }
        if (birthYear >= 2020)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.WrongAgeLimitAgreementFrom);
            return AgeLimitAgreementType.InputFail;
        }

        // The month must lie in 1..12, checked from both ends separately.
        if (birthMonth > 12)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.WrongAgeLimitAgreementFrom);
            return AgeLimitAgreementType.InputFail;
        }
        if (birthMonth <= 0)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.WrongAgeLimitAgreementFrom);
            return AgeLimitAgreementType.InputFail;
        }

        System.DateTime now = UtilFunc.GetUtcNow();

        // Compared against the UTC year from UtilFunc, so a year that passes the fixed bound but
        // lies in the future is still rejected.
        if (birthYear > now.Year)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.WrongAgeLimitAgreementFrom);
            return AgeLimitAgreementType.InputFail;
        }

        // Uses the year difference and then the month. Day of month is not used. For example, born
        // in month 7 and checked 20 years later: in month 7, 7 <= 7 gives Kid, and in month 8 it
        // gives Adult. Any difference of 21 or more gives Adult.
        int calcYear = now.Year - birthYear;
        if (calcYear < 20)
        {
            return AgeLimitAgreementType.Kid;
        }
        else if (calcYear == 20 && now.Month <= birthMonth)
        {
            return AgeLimitAgreementType.Kid;
        }

        return AgeLimitAgreementType.Adult;


    }
    #endregion

    #region Character에 따른 계산

    /// <summary>
    /// 보유수치로 환불을 할수있는 수치를 구한다.
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public int GetAllowedMinHp(Character character)
    {
        // Adds up the fixed HP sources: the base value from the table, the grade reward bonus,
        // flat HP potentials and equipment base HP. Other bonus sources are left out, and the
        // total is floored. A null character returns 0.
        if (character == null)
        {
            return 0;
        }

        //레벨업 / 포텐 / 그레이드 보상 / 장비 / 길드 마스터리 / 명장력 마스터리중 호선효과 제외
        float value = 0;

        #region 도감 값(길드 마스터리때문에 포함 되지 않음)
        // A monster uses its own hp when that is valid. Otherwise it uses the creature formula for
        // its creatureid, scaled by hpRate. Other character types read the creature row under
        // their own data id.
        if (character.characterType == CharacterType.Monster)
        {
            MonsterData monsterData = MonsterDataManager.GetData(character.data.id);
            if (monsterData != null)
            {
                if (Global.IsValidValue(monsterData.hp) == true)
                {
                    value += monsterData.hp;
                }
                else
                {
                    CreatureData creatureData = CreatureDataManager.GetData(monsterData.creatureid);
                    if (creatureData != null)
                    {
                        // HP grows linearly with level. For example, baseHp 100, hpf 5 and level
                        // 10 give 150.
                        value += creatureData.baseHp + creatureData.hpf * character.stats.level;

                        // The rate multiplies only the base value computed so far, because value
                        // is still just that base here. Continuing the example, a rate of 1.2
                        // turns 150 into 180. Bonuses added later are not scaled.
                        if (Global.IsValidValue(monsterData.hpRate) == true)
                        {
                            value *= monsterData.hpRate;
                        }
                    }
                }
            }
        }
        else
        {
            CreatureData creatureData = CreatureDataManager.GetData(character.data.id);
            if (creatureData != null)
            {
                value += creatureData.baseHp + creatureData.hpf * character.stats.level;
            }
        }
        #endregion

        #region 그레이드 보상
        // The grade reward row is looked up by the same data id for monsters and for other
        // characters.
        GradeReward gradeReward = GradeRewardManager.GetData(character.data.id);
        if (gradeReward != null)
        {
            value += gradeReward.hpBonus;
        }
        #endregion

        #region 포텐션(되었으면 좋겠지만 포텐션 상승의 교체가 없다면 보호된 효과라고 볼수 있다)
        {// 만약 포텐 상승이 교체 가능한 효과면 해당 부분을 제거한다.
            // Checks five potential slots and skips empty ones and ones with an invalid
            // instanceID. Only HPConstUp entries add their table potentialpower.
            for (int i = 0; i < 5; ++i)
            {
                PotentialData potentialData = character.data.GetPotential(i);
                if (potentialData == null || Global.IsInvalidValue(potentialData.instanceID) == true)
                {
                    continue;
                }

                #region potentialType에 따른 포텐션 계산
                if (potentialData.type == PotentialType.HPConstUp)
                {
                    PotentialTable potentialTable = PotentialTableManager.GetData(potentialData.dataID);
                    if (potentialTable != null)
                    {
                        value += potentialTable.potentialpower;
                    }
                }
                #endregion
            }
        }
        #endregion

        #region 장비추가
        {
            // Checks 15 equipment slots. For each equipped item, a fresh EquipmentBaseStat is
            // built from its data and enchant count, and only its hpEquipBonus is added.
            for (int i = 0; i < 15; ++i)
            {
                InventoryEquipmentData equipData = character.data.GetEquipment(i);
                if (equipData != null)
                {
                    EquipmentBaseStat equipmentBaseStat = new EquipmentBaseStat();
                    equipmentBaseStat.BuildBaseStat(equipData.data, equipData.enchantCount);
                    value += equipmentBaseStat.hpEquipBonus;
                }
            }
        }
        #endregion

        // Floors the sum, so 180.7 becomes 180.
        return Mathf.FloorToInt(value);
    }

    /// <summary>
    /// 보유수치로 환불을 할수있는 수치를 구한다.
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public int GetAllowedMinMp(Character character)
    {
        // Follows the same structure as GetAllowedMinHp, but uses mp, baseMp, mpf, mpBonus and
        // MPConstUp. A null character returns 0.
        if (character == null)
        {
            return 0;
        }

        float value = 0;

        #region 도감 값(길드 마스터리때문에 포함 되지 않음)
        // Unlike the HP path, the monster fallback formula here is not multiplied by any rate.
        if (character.characterType == CharacterType.Monster)
        {
            MonsterData monsterData = MonsterDataManager.GetData(character.data.id);
            if (monsterData != null)
            {
                if (Global.IsValidValue(monsterData.mp) == true)
                {
                    value += monsterData.mp;
                }
                else
                {
                    CreatureData creatureData = CreatureDataManager.GetData(monsterData.creatureid);
                    if (creatureData != null)
                    {
                        value += creatureData.baseMp + creatureData.mpf * character.stats.level;
                    }
                }
            }
        }
        else
        {
            CreatureData creatureData = CreatureDataManager.GetData(character.data.id);
            if (creatureData != null)
            {
                value += creatureData.baseMp + creatureData.mpf * character.stats.level;
            }
        }
        #endregion

        #region 그레이드 보상
        // Grade reward MP bonus is added after the base value.
        GradeReward gradeReward = GradeRewardManager.GetData(character.data.id);
        if (gradeReward != null)
        {
            value += gradeReward.mpBonus;
        }
        #endregion

        #region 포텐션
        {// 만약 포텐 상승이 교체 가능한 효과면 해당 부분을 제거한다.
            // Only MPConstUp potentials in the five slots contribute, each adding its table
            // potentialpower.
            for (int i = 0; i < 5; ++i)
            {
                PotentialData potentialData = character.data.GetPotential(i);
                if (potentialData == null || Global.IsInvalidValue(potentialData.instanceID) == true)
                {
                    continue;
                }

                #region potentialType에 따른 포텐션 계산
                if (potentialData.type == PotentialType.MPConstUp)
                {
                    PotentialTable potentialTable = PotentialTableManager.GetData(potentialData.dataID);
                    if (potentialTable != null)
                    {
                        value += potentialTable.potentialpower;
                    }
                }
                #endregion
            }
        }
        #endregion

        // No equipment is added in this method, so the floored sum covers only base value, grade
        // bonus and potentials.
        return Mathf.FloorToInt(value);
    }

    /// <summary>
    /// 캐릭터 레이어에 포함 되어 있는 LordData를 반환한다.
    /// </summary>
    /// <param name="dataContainer"></param>
    /// <returns></returns>
    public LordData GetProperLordData(ICharDataContainer dataContainer)
    {
        // Picks the lord that owns a character based on its lordBelongType. Any type not handled,
        // or a container that is not an InventoryCreatureData, gives null.
        if (dataContainer == null)
        {
            return null;
        }

        if (dataContainer.lordBelongType == LordType.MyLord)
        {
            return LordUserManager.instance.lordData;
        }
        else if (dataContainer.lordBelongType == LordType.PVPMonsterLord)
        {
            // For PVP monsters, the opponent team is checked first, then each of the player's
            // matching teams in order. The first team that holds the creature's instanceId
            // supplies the lord.
            InventoryCreatureData creatureData = dataContainer as InventoryCreatureData;
            if (creatureData != null)
            {
                if (PVPManager.instance.oppPVPTeam.GetCreatureDataByCreatureId(creatureData.instanceId) != null)
                {
                    return PVPManager.instance.oppPVPTeam.lordData;
                }
                else
                {
                    foreach (PVPMonsterManager data in PVPManager.instance.myMatchingPVPTeams)
                    {
                        if (data.GetCreatureDataByCreatureId(creatureData.instanceId) != null)
                        {
                            return data.lordData;
                        }
                    }
                }
            }
        }
        else if (dataContainer.lordBelongType == LordType.DBMonsterLord)
        {
            // For dimension-break monsters, the current stage's opponent team is tried when that
            // stage exists, and then the regular stage info's opponent team.
            InventoryCreatureData creatureData = dataContainer as InventoryCreatureData;
            if (creatureData != null)
            {
                if (DimensionBreakManager.instance.currentDimensionStageInfo != null && DimensionBreakManager.instance.currentDimensionStageInfo.oppDimensionTeam.GetCreatureDataByCreatureId(creatureData.instanceId) != null)
                {
                    return DimensionBreakManager.instance.currentDimensionStageInfo.oppDimensionTeam.lordData;
                }

                if (DimensionBreakManager.instance.dimensionStageInfo.oppDimensionTeam.GetCreatureDataByCreatureId(creatureData.instanceId) != null)
                {
                    return DimensionBreakManager.instance.dimensionStageInfo.oppDimensionTeam.lordData;
                }
            }
        }

        // Also reached when no team holds the creature, so callers must handle null.
        return null;

    }

    #endregion

    #region 로드 스킬 관련
    /// <summary>
    /// 현재 영주 레벨과 제일 낮은 로드스킬 배울수 있는 영주 레벨이 맞는지 확인합니다.
    /// </summary>
    /// <returns>true(배울 준비가 다됨), false(아직 부족함)</returns>
    public static bool IsOverMinLevelLearnableLordSkill()
    {
        // 제일 낮은 영주 레벨 구하기.
        int minLordLevelToLearn = int.MaxValue;
        // Finds the lowest userLevel in the active skill value table. With an empty table, the
        // minimum stays int.MaxValue and the method returns false for any lower lord level.
        for (int i = 0; i < ActiveSkillValueManager.instance.data.Length; ++i)
        {
            ActiveSkillValue itemData = ActiveSkillValueManager.instance.data[i];

            if (minLordLevelToLearn > itemData.userLevel)
            {
                minLordLevelToLearn = itemData.userLevel;
            }
        }

        // Reaching exactly the minimum level counts as enough, because only strictly lower levels
        // return false.
        if (LordUserManager.instance.lordData.lordLevel < minLordLevelToLearn)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    #endregion

    #region 명장력 - 영구적으로 판매
    /// <summary>
    /// Derives how many battle points have been bought as 50 minus the remaining purchasable count.
    /// It then prices the next purchase from that tier. A missing shop row gives price 0 and sets
    /// shopData to null.
    /// </summary>
    public int GetBattlePointPurchasePrice(out ShopData shopData)
    {
        LordData lordData = LordUserManager.instance.lordData;

        // For example, enablePurchaseBattlePoint 35 gives 15 bought. 15 falls in the 10..19 tier,
        // which is ShopData 1638402.
        int enablePurchaseCount = 50 - lordData.enablePurchaseBattlePoint;
        shopData = GetBattleMasteryShopData(enablePurchaseCount);

        if (shopData == null)
        {
            return 0;
        }

        return shopData.gamecashPrice;
    }

    /// <summary>
    /// Tiers go in steps of ten bought points. Any value at or below 9, including negatives, uses
    /// the first ID, and anything of 40 or more uses the last.
    /// </summary>
    public ShopData GetBattleMasteryShopData(int battlePurchasedPoint)
    {
        ShopData shopData = null;

        if (battlePurchasedPoint <= 9)
        {
            shopData = ShopDataManager.GetData(1638401);
        }
        else if (battlePurchasedPoint <= 19)
        {
            shopData = ShopDataManager.GetData(1638402);
        }
        else if (battlePurchasedPoint <= 29)
        {
            shopData = ShopDataManager.GetData(1638403);
        }
        else if (battlePurchasedPoint <= 39)
        {
            shopData = ShopDataManager.GetData(1638404);
        }
        else
        {
            shopData = ShopDataManager.GetData(1638405);
        }

        return shopData;
    }   

    /// <summary>
    /// Same pricing path as battle points, but it reads enablePurchaseUtilPoint and uses the util
    /// mastery shop tiers.
    /// </summary>
    public int GetUtilPointPurchasePrice(out ShopData shopData)
    {
        LordData lordData = LordUserManager.instance.lordData;

        // For example, enablePurchaseUtilPoint 50 gives 0 bought, which uses the first tier, ID
        // 2097153.
        int enablePurchaseCount = 50 - lordData.enablePurchaseUtilPoint;
        shopData = GetUtilMasteryShopData(enablePurchaseCount);

        if (shopData == null)
        {
            return 0;
        }

        return shopData.gamecashPrice;
    }


    /// <summary>
    /// Uses the same ten-point tier boundaries as GetBattleMasteryShopData, with its own five shop
    /// IDs.
    /// </summary>
    public ShopData GetUtilMasteryShopData(int utilPurchasedPoint)
    {
        ShopData shopData = null;

        if (utilPurchasedPoint <= 9)
        {
            shopData = ShopDataManager.GetData(2097153);
        }
        else if (utilPurchasedPoint <= 19)
        {
            shopData = ShopDataManager.GetData(2097154);
        }
        else if (utilPurchasedPoint <= 29)
        {
            shopData = ShopDataManager.GetData(2097155);
        }
        else if (utilPurchasedPoint <= 39)
        {
            shopData = ShopDataManager.GetData(2097156);
        }
        else
        {
            shopData = ShopDataManager.GetData(2097157);
        }


        return shopData;
    }
    #endregion

    /// <summary>
    /// True when the state machine's current state is exactly one of the three attack state types.
    /// </summary>
    public static bool IsAttackState(Character charcter)
    {
        return charcter.states.IsEqualState<AttackState>() == true ||
            charcter.states.IsEqualState<CoopOffenseState> () == true ||
            charcter.states.IsEqualState<PassiveAttackState>() == true;
    }

    /// <summary>
    /// Uses IsEqualState for four dying and death types. HasDyingState runs the same types through
    /// HasState instead.
    /// </summary>
    public static bool IsDyingState(Character charcter)
    {
        return charcter.states.IsEqualState<DeferredDyingState>() == true ||
            charcter.states.IsEqualState<DyingState>() == true ||
            charcter.states.IsEqualState<DeathState>() == true ||
            charcter.states.IsEqualState<AnnihilationState>() == true;
    }


    /// <summary>
    /// Checks the same four types as IsDyingState, but through HasState instead of IsEqualState.
    /// </summary>
    public static bool HasDyingState(Character charcter)
    {
        return charcter.states.HasState<DeferredDyingState>() == true ||
            charcter.states.HasState<DyingState>() == true ||
            charcter.states.HasState<DeathState>() == true ||
            charcter.states.HasState<AnnihilationState>() == true;
    }

    /// <summary>
    /// Counts a character as dead if it has any dying-related state, a MoribundState, or stats that
    /// report death. So a character that is about to die but not yet at zero is already treated as
    /// dead.
    /// </summary>
    public static bool IsDeadCharacter(Character character)
    {
        return HasDyingState(character) ||
            character.states.HasState<MoribundState>() ||
            character.stats.IsDead();
    }


    /// <summary>
    /// Reads the dungeon UI option once and applies it to every object.
    /// </summary>
    public static void ChangeDungeonUIMode(GameObject[] objects)
    {
        DungeonUIMode dungeonUIMode = (DungeonUIMode)GameConfig.instance.optionDungeonUI;

        //Right, Left Hand
        for (int i = 0; i < objects.Length; ++i)
        {
            // Left-hand mode turns each object 180 degrees around Y, and right-hand mode resets it
            // to no rotation. Either way, the whole localRotation is replaced, so any other
            // rotation on these objects is lost.
            if (dungeonUIMode == DungeonUIMode.LeftHand)
            {
                objects[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else
            {
                objects[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Returns false only when the current region is 256 and the given dungeon is already cleared.
    /// Every other region allows entry, whatever its clear state.
    /// </summary>
    public static bool IsEnterTutorialDungeon(int dungeonID)
    {
        var regionID = DungeonManager.instance.curRegionId;
        // Uses DungeonManager's current region, not the dungeon's own region, to decide.
        if (regionID == 256 && DungeonManager.instance.isClearDungeon(dungeonID) == true)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 속성 길부림의 제한 지역에 포함 되어 있는지 체크
    /// </summary>
    /// <param name="regionID"></param>
    /// <returns>true 포함, false 미포함</returns>
    public bool IsCoocooRegion(int regionID)
    {
        // Linear scan of GameDefs.CoocooRegionID. An empty array always gives false.
        for (int i = 0; i < GameDefs.CoocooRegionID.Length; ++i)
        {
            if (regionID == GameDefs.CoocooRegionID[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false for daily dungeon regions, guild raid regions and the two fixed region IDs
    /// 2048 and 2304, and true for the rest. The region row must exist, because its type is read
    /// before any check.
    /// </summary>
    public bool isClearDirectRegion(int regionID)
    {
        var regionData = RegionDataManager.GetData(regionID);
        RegionType regionType = (RegionType)regionData.regionType;

        // Type checks and fixed-ID checks are independent, so their order does not change the
        // result.
        if (regionType == RegionType.DailyDungeon)
        {
            return false;
        }
        if(regionID == 2048)
        {
            return false;
        }
        if(regionID == 2304)
        {
            return false;
        }
        if (regionType == RegionType.GuildRaid)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 열린 일일 던전을 찾아서 가능한 경우 Region을 반환합니다.
    /// </summary>
    /// <returns></returns>
    public int GetDailyDungeonIDAsPossibleAndFirst()
    {
        // Walks the region table in order and returns the first daily dungeon region that
        // EventManager reports as a valid event region. Returns -1 if there is none. The event
        // info it receives is not used.
        for (int i = 0; i < RegionDataManager.instance.data.Length; ++i)
        {
            RegionData regionData = RegionDataManager.instance.data[i];

            if (regionData.regionType != (byte)RegionType.DailyDungeon)
            {
                continue;
            }

            GameEventInfo eventInfo;
            if (EventManager.instance.IsValidEventRegion(regionData.regionId, out eventInfo) == true)
            {
                return regionData.regionId;
            }
        }

        return -1;
    }

    public string GetElapsedTimeString(DateTime lastTime)
    {
        string elaspedTimeString = string.Empty;

        // Measures against UtilFunc's UTC now. A lastTime in the future gives negative components,
        // which fall through to the one-minute text.
        TimeSpan elapsedTime = UtilFunc.GetUtcNow() - lastTime;

        // Only the largest nonzero unit is shown. For example, 2 days 5 hours shows as 2 days.
        // More than 100 days shows the long-ago text, while exactly 100 still shows the day count.
        if (elapsedTime.Days > 0)
        {
            if (elapsedTime.Days > 100)
            {
                elaspedTimeString = StringTableManager.GetString(UIText.CommonLongTimeAgo);
            }
            else
            {
                elaspedTimeString = string.Format(StringTableManager.GetString(UIText.CommonDayEarlier), elapsedTime.Days);
            }
        }
        else if (elapsedTime.Hours > 0)
        {
            // TimeSpan.Hours and Minutes are the leftover components (0..23 and 0..59), not
            // totals. They are only reached when the larger units are zero.
            elaspedTimeString = string.Format(StringTableManager.GetString(UIText.CommonHourEarlier), elapsedTime.Hours);
        }
        else if (elapsedTime.Minutes > 0)
        {
            elaspedTimeString = string.Format(StringTableManager.GetString(UIText.CommonMinuteEarlier), elapsedTime.Minutes);
        }
        else
        {
            // Anything under a minute is shown as one minute, so the text never shows zero.
            elaspedTimeString = string.Format(StringTableManager.GetString(UIText.CommonMinuteEarlier), 1);
        }

        return elaspedTimeString;
    }
}
