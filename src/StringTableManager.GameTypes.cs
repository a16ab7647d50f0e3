/*
 * Turns game enum values and small indexes into display text for StringTableManager. Most methods
 * call GetStringAtValue with a fixed key, or the UIText overload of GetString, and most of them
 * return an empty string for values they do not list. Some methods do more than a lookup.
 * GetEquipQualityStringWithColor and GetPotentialString wrap text in bracketed hex color tags and
 * end with a white reset tag. GetPotential and GetPotentialPredictionString scale numbers through
 * GetPotentialDisplayValue before formatting them into table templates. Other text does not come
 * from the table at all: language names are literals, the coin event shop title is read from
 * EventManager, and random tips come from instance.tipDescs.
 */
using UnityEngine;
using System;

public partial class StringTableManager : ScriptableObject
{
    #region Get String

    /// <summary>
    /// Maps each guild raid day to a label using consecutive keys 90497 to 90503. Any value not
    /// listed, such as an integer cast outside the enum, falls through to the empty string below.
    /// </summary>
    public static string GetString(GuildRaidDay day)
    {
        switch (day)
        {
            case GuildRaidDay.Monday:
                return GetStringAtValue(90497);
            case GuildRaidDay.TuseDay:
                return GetStringAtValue(90498);
            case GuildRaidDay.Wednesday:
                return GetStringAtValue(90499);
            case GuildRaidDay.Thursday:
                return GetStringAtValue(90500);
            case GuildRaidDay.Friday:
                return GetStringAtValue(90501);
            case GuildRaidDay.Saturday:
                return GetStringAtValue(90502);
            case GuildRaidDay.Sunday:
                return GetStringAtValue(90503);


        }
        return string.Empty;
    }

    /// <summary>
    /// Resolves the three guild raid ranking tab titles. Callers get an empty string for any other
    /// tab value, so a new tab needs a case here before it shows a title.
    /// </summary>
    public static string GetString(GuildRaidRankingTabType type)
    {
        switch (type)
        {
            case GuildRaidRankingTabType.MyGuild:
                return GetStringAtValue(90629);
            case GuildRaidRankingTabType.TodayGuild:
                return GetStringAtValue(90630);
            case GuildRaidRankingTabType.WeekGuild:
                return GetStringAtValue(90631);

        }
        return string.Empty;
    }

    /// <summary>
    /// Delegates to the UIText overload, so the stat labels come from whatever that overload
    /// resolves for each UIText member. CombatPower is the one stat whose UIText member has a
    /// different name, CommonPowerPoint.
    /// </summary>
    public static string GetString(HeroStatType type)
    {
        switch (type)
        {
            case HeroStatType.HP:
                return GetString(UIText.CommonHp);

            case HeroStatType.MP:
                return GetString(UIText.CommonMp);

            case HeroStatType.AP:
                return GetString(UIText.CommonAp);

            case HeroStatType.DR:
                return GetString(UIText.CommonDr);

            case HeroStatType.CR:
                return GetString(UIText.CommonCr);

            case HeroStatType.DGR:
                return GetString(UIText.CommonDgr);

            case HeroStatType.HR:
                return GetString(UIText.CommonHr);

            case HeroStatType.CAR:
                return GetString(UIText.CommonCar);

            case HeroStatType.CADR:
                return GetString(UIText.CommonCadr);

            case HeroStatType.Mastery:
                return GetString(UIText.CommonMastery);

            case HeroStatType.MoveRange:
                return GetString(UIText.CommonMoveRange);

            case HeroStatType.ManaRegen:
                return GetString(UIText.CommonManaRegen);

            case HeroStatType.CombatPower:
                return GetString(UIText.CommonPowerPoint);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the mission difficulty label for Easy, Normal or Hard. Any other level gives an
    /// empty string.
    /// </summary>
    public static string GetString(MissionLevel level)
    {
        switch (level)
        {
            case MissionLevel.Easy:
                return GetStringAtValue(24945);

            case MissionLevel.Normal:
                return GetStringAtValue(24946);

            case MissionLevel.Hard:
                return GetStringAtValue(24947);
        }
        return string.Empty;
    }

    /// <summary>
    /// Quality names occupy consecutive keys from Normal to Legend. Max is also listed, but its key
    /// sits apart at 26996, so it cannot be derived from the others.
    /// </summary>
    public static string GetString(EquipQuality quality)
    {
        switch (quality)
        {
            case EquipQuality.Normal:
                return GetStringAtValue(26721);

            case EquipQuality.Rare:
                return GetStringAtValue(26722);

            case EquipQuality.Epic:
                return GetStringAtValue(26723);

            case EquipQuality.Unique:
                return GetStringAtValue(26724);

            case EquipQuality.Legend:
                return GetStringAtValue(26725);

            case EquipQuality.Max:
                return GetStringAtValue(26996);
        }
        return string.Empty;
    }

    /// <summary>
    /// Infinity dungeon difficulty labels come from the UIText overload rather than from numeric
    /// keys.
    /// </summary>
    public static string GetString(DungeonInfinityLevelType levelType)
    {
        switch (levelType)
        {
            case DungeonInfinityLevelType.Normal:
                return GetString(UIText.InfinityDungeonLevelNormal);

            case DungeonInfinityLevelType.Hard:
                return GetString(UIText.InfinityDungeonLevelHard);

            case DungeonInfinityLevelType.Hell:
                return GetString(UIText.InfinityDungeonLevelHell);
        }

        return string.Empty;
    }

    /// <summary>
    /// Combines the localized quality name with its quality color into one markup string.
    /// isTranscend is passed only to the color lookup, so the name text is the same for transcended
    /// and ordinary items.
    /// </summary>
    public static string GetEquipQualityStringWithColor(EquipQuality quality, bool isTranscend)
    {
        string tmpResult = GetString(quality);
        // ResourceManager picks the color from both the quality and the transcend flag.
        Color tmpColor = ResourceManager.GetEquipQualityColor(quality, isTranscend);
        string tmpColorCode = UtilFunc.ColorToHexString(tmpColor);
        // Yields the color tag, then the name in its own pair of brackets, then a white tag. For
        // example, code ff0000 and name N give "[ff0000][N][ffffff]". An unlisted quality still
        // produces the tags, with empty brackets between them.
        string result = string.Format("[{0}][{1}][ffffff]", tmpColorCode, tmpResult);

        return result;
    }


    /// <summary>
    /// Returns the title text for a menu screen. Several screens deliberately share one key, and
    /// one screen takes its title from live event data instead of the table. Menus with no case
    /// return an empty string.
    /// </summary>
    public static string GetString(MenuType type)
    {
        switch (type)
        {
            case MenuType.Lobby:
                return GetStringAtValue(26672);

            case MenuType.WorldMap:
                return GetStringAtValue(26673);

            case MenuType.DailyDungeon:
                return GetStringAtValue(26674);
            case MenuType.InfinityDungeon:
                // InfinityDungeon uses a key outside the 266xx run used by its neighbours.
                return GetStringAtValue(38401);

            case MenuType.DungeonList:
                return GetStringAtValue(26675);

            case MenuType.DungeonNormalDetailInfo:
                return GetStringAtValue(26676);

            case MenuType.DungeonScenarioDetailInfo:
                // The scenario detail screen reuses the normal detail key 26676, so both show the
                // same title.
                return GetStringAtValue(26676);

            case MenuType.DungeonResult:
                return GetStringAtValue(26677);

            case MenuType.DimensionList:
                return GetStringAtValue(26678);

            case MenuType.DimensionDetailInfo:
                return GetStringAtValue(26679);

            case MenuType.DiemnsionResult:
                return GetStringAtValue(26680);

            case MenuType.PVPMain:
                return GetStringAtValue(26681);

            case MenuType.PVPHistory:
                return GetStringAtValue(26688);

            case MenuType.PVPViewReward:
                return GetStringAtValue(26689);

            case MenuType.PVPGetReward:
                return GetStringAtValue(26690);

            case MenuType.PVPHonorShop:
                return GetStringAtValue(8593);

            case MenuType.ExpeditionMain:
                return GetStringAtValue(26691);

            case MenuType.ExpeditionOrganizer:
                return GetStringAtValue(26692);

            case MenuType.ExpeditionReward:
                return GetStringAtValue(26693);

            case MenuType.SubScenarioMenu:
                return GetStringAtValue(26694);

            case MenuType.FriendMenu:
                return GetStringAtValue(26695);

            case MenuType.AchievementMenu:
                return GetStringAtValue(26696);

            case MenuType.LordMenu:
                return GetStringAtValue(26697);

            case MenuType.HeroMenu:
                return GetStringAtValue(26704);

            case MenuType.EquipmentMenu:
                return GetStringAtValue(26705);

            case MenuType.EquipmentGradeUp:
                return GetStringAtValue(26997);

            case MenuType.EquipmentSmelt:
                return GetStringAtValue(26998);

            case MenuType.EquipmentOptionChange:
                return GetStringAtValue(26999);

            case MenuType.EquipmentDictionary:
                return GetStringAtValue(16418);

            case MenuType.EquipmentDictionaryJP:
                // The JP dictionary screen shares key 16418 with EquipmentDictionary.
                return GetStringAtValue(16418);

            case MenuType.EquipmentDisAssemble:
                return GetStringAtValue(8727);

            case MenuType.EquipmentDivert:
                return GetStringAtValue(98320);

            case MenuType.CosutemGUI:
                return GetStringAtValue(26706);

            case MenuType.Shop:
                return GetStringAtValue(26707);

            case MenuType.Laboratory:
                return GetStringAtValue(26708);

            case MenuType.InventoryCreature:
                return GetStringAtValue(26709);

            case MenuType.InventoryAttackTeam:
                return GetStringAtValue(26710);

            case MenuType.InventoryMonster:
                return GetStringAtValue(26711);

            case MenuType.PVPLobby:
                return GetStringAtValue(26728);

            case MenuType.SmeltMaterialChange:
                return GetStringAtValue(8310);

            case MenuType.GrowStrongWayMenu:
                return GetStringAtValue(38185);

            case MenuType.GuildManager:
                return GetStringAtValue(90144);

            case MenuType.GuildNoMember:
                // GuildNoMember shows the same title as GuildManager.
                return GetStringAtValue(90144);

            case MenuType.GuildLobby:
                return GetStringAtValue(90113);

            case MenuType.CoinEventShop:
                // This is not a table lookup. The title is read from EventManager.instance at call
                // time, so it needs that instance to exist and reflects whatever event title it
                // currently holds.
                return EventManager.instance.eventTitle;

            case MenuType.GuildRaid:
                return GetStringAtValue(90505);

            case MenuType.GuildRaidDetailInfo:
                // The guild raid detail screen shares the raid main screen's key 90505.
                return GetStringAtValue(90505);

            case MenuType.ContentsGroup:
                return GetStringAtValue(9058);

            case MenuType.PackagesGroup:
                return GetStringAtValue(9056);

            case MenuType.PackagesGroup2:
                return GetStringAtValue(9064);

            case MenuType.GuildShop:
                return GetStringAtValue(90675);

            case MenuType.SoulGear:
                return GetStringAtValue(90674);

            case MenuType.DefenseList:
                return GetStringAtValue(77941);

            case MenuType.GoldShopTab1:
                return GetStringAtValue(77942);

            case MenuType.GoldShopTab2:
                // Both gold shop tabs share key 77942, so switching tabs does not change the
                // title.
                return GetStringAtValue(77942);

            case MenuType.DefenseDetailInfo:
                // DefenseDetailInfo reuses the DefenseList key 77941.
                return GetStringAtValue(77941);
            case MenuType.NewbieEventMenu:
                return GetStringAtValue(29522);
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns each language's name as a literal in its own script instead of looking it up. The
    /// label therefore stays the same whatever the string table currently holds.
    /// </summary>
    public static string GetString(VALRITOLanguage language)
    {
        switch (language)
        {
            case VALRITOLanguage.Korean:
                return "한국어";

            case VALRITOLanguage.English:
                return "English";

            case VALRITOLanguage.Japanese:
                return "日本語";

            case VALRITOLanguage.Chinese_CN:
                return "简体中文";

            case VALRITOLanguage.Chinese:
                return "繁體中文";
            case VALRITOLanguage.Thai:
                return "ไทย";
        }
        return string.Empty;
    }


    /// <summary>
    /// Equipment category names are delegated to UIText. Categories not listed here give an empty
    /// string.
    /// </summary>
    public static string GetString(EquipCategory category)
    {
        switch (category)
        {
            case EquipCategory.Weapon:
                return GetString(UIText.Weapon);

            case EquipCategory.Shield:
                return GetString(UIText.Shield);

            case EquipCategory.Accessory:
                return GetString(UIText.Accessory);
        }
        return string.Empty;
    }

    /// <summary>
    /// Smelt material names fall into three tiers of five grades each. The keys are not contiguous
    /// (for example 8265 is followed by 8272), so each one must be matched against the table and
    /// cannot be computed from the enum value.
    /// </summary>
    public static string GetString(SmeltMaterialType type)
    {
        switch (type)
        {
            case SmeltMaterialType.RowOrichalcon:
                return GetStringAtValue(8263);
            case SmeltMaterialType.MediumOrichalcon:
                return GetStringAtValue(8264);
            case SmeltMaterialType.HighOrichaIcon:
                return GetStringAtValue(8265);
            case SmeltMaterialType.BestHighOrichalcon:
                return GetStringAtValue(8272);
            case SmeltMaterialType.SpecialHighOrichalcon:
                return GetStringAtValue(8273);
            case SmeltMaterialType.RowAdamantium:
                return GetStringAtValue(8274);
            case SmeltMaterialType.MediumAdamantium:
                return GetStringAtValue(8275);
            case SmeltMaterialType.HighAdamantium:
                return GetStringAtValue(8276);
            case SmeltMaterialType.BestHighAdamantium:
                return GetStringAtValue(8277);
            case SmeltMaterialType.SpecialAdamantium:
                return GetStringAtValue(8278);
            case SmeltMaterialType.RowMithril:
                return GetStringAtValue(8279);
            case SmeltMaterialType.MediumMithril:
                return GetStringAtValue(8280);
            case SmeltMaterialType.HighMithril:
                return GetStringAtValue(8281);
            case SmeltMaterialType.BestHighMithril:
                return GetStringAtValue(8288);
            case SmeltMaterialType.SpecialMithril:
                return GetStringAtValue(8289);
        }
        return string.Empty;
    }

    /// <summary>
    /// Resolves the nine equipment kinds to names through keys 16385 to 16393, in the order the
    /// cases are listed.
    /// </summary>
    public static string GetString(EquipKind kind)
    {
        switch (kind)
        {
            case EquipKind.Sword:
                return GetStringAtValue(16385);

            case EquipKind.Hammer:
                return GetStringAtValue(16386);

            case EquipKind.Bow:
                return GetStringAtValue(16387);

            case EquipKind.Armor:
                return GetStringAtValue(16388);

            case EquipKind.Shield:
                return GetStringAtValue(16389);

            case EquipKind.Shoes:
                return GetStringAtValue(16390);

            case EquipKind.Brooch:
                return GetStringAtValue(16391);

            case EquipKind.Amulet:
                return GetStringAtValue(16392);

            case EquipKind.Ring:
                return GetStringAtValue(16393);
        }
        return string.Empty;
    }

    /// <summary>
    /// Takes a raw integer index, not an enum, so callers must pass 0 to 8. The index order does
    /// not follow the key order: index 0 maps to 16407, while index 1 maps to 16401. Any index
    /// outside 0 to 8, including a negative one, returns an empty string.
    /// </summary>
    public static string GetEquipStatName(int index)
    {
        switch (index)
        {
            case 0:
                return GetStringAtValue(16407);

            case 1:
                return GetStringAtValue(16401);

            case 2:
                return GetStringAtValue(16402);

            case 3:
                return GetStringAtValue(16405);

            case 4:
                return GetStringAtValue(16406);

            case 5:
                return GetStringAtValue(16416);

            case 6:
                return GetStringAtValue(26465);

            case 7:
                return GetStringAtValue(26466);

            case 8:
                return GetStringAtValue(26467);
        }

        return string.Empty;
    }

    /// <summary>
    /// Maps result grades to labels. The last grade's key is 24928, not the next number after
    /// 24921.
    /// </summary>
    public static string GetString(ResultType resultType)
    {
        switch (resultType)
        {
            case ResultType.Fail:
                return GetStringAtValue(24919);

            case ResultType.Good:
                return GetStringAtValue(24920);

            case ResultType.Great:
                return GetStringAtValue(24921);

            case ResultType.Perpect:
                return GetStringAtValue(24928);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the display name of a daily dungeon region. Unlike the description lookup below,
    /// Sphinx has a name here.
    /// </summary>
    public static string GetStringDailyRegionName(DailyRegionType type)
    {
        switch (type)
        {
            case DailyRegionType.RockCooCoo:
                return GetStringAtValue(69668);

            case DailyRegionType.ScissorCooCoo:
                return GetStringAtValue(69669);

            case DailyRegionType.PaperCooCoo:
                return GetStringAtValue(69670);

            case DailyRegionType.RockRebirth:
                return GetStringAtValue(69671);

            case DailyRegionType.ScissorRebirth:
                return GetStringAtValue(69672);

            case DailyRegionType.PaperRebrith:
                return GetStringAtValue(69673);

            case DailyRegionType.WeaphonSmelt:
                return GetStringAtValue(69680);

            case DailyRegionType.ShieldSmelt:
                return GetStringAtValue(69681);

            case DailyRegionType.AccessorySmelt:
                return GetStringAtValue(69682);

            case DailyRegionType.Gold:
                return GetStringAtValue(69683);

            case DailyRegionType.Manastone:
                return GetStringAtValue(69684);
            case DailyRegionType.Sphinx:
                return GetStringAtValue(69701);
        }
        return string.Empty;
    }

    /// <summary>
    /// Several regions share one description: the three regions in each group map to a single key.
    /// Sphinx has no case here, so it gets a name but an empty description.
    /// </summary>
    public static string GetStringDailyRegionDesc(DailyRegionType type)
    {
        switch (type)
        {
            case DailyRegionType.RockCooCoo:
            case DailyRegionType.ScissorCooCoo:
            case DailyRegionType.PaperCooCoo:
                return GetStringAtValue(69648);

            case DailyRegionType.RockRebirth:
            case DailyRegionType.ScissorRebirth:
            case DailyRegionType.PaperRebrith:
                return GetStringAtValue(69649);

            case DailyRegionType.WeaphonSmelt:
            case DailyRegionType.ShieldSmelt:
            case DailyRegionType.AccessorySmelt:
                return GetStringAtValue(69650);

            case DailyRegionType.Gold:
                // Gold and Manastone are looked up separately, and Gold's key 69652 is one higher
                // than Manastone's 69651.
                return GetStringAtValue(69652);

            case DailyRegionType.Manastone:
                return GetStringAtValue(69651);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns currency names through UIText. RedRuby resolves to the CommonCash text. Reward types
    /// such as HeroEXP and Gene are not listed here and return an empty string, even though
    /// GetEventDescAsRewardType does describe them.
    /// </summary>
    public static string GetString(RewardType type)
    {
        switch (type)
        {
            case RewardType.Gold:
                return GetString(UIText.CommonGold);

            case RewardType.ManaStone:
                return GetString(UIText.CommonManaStone);

            case RewardType.RedRuby:
                return GetString(UIText.CommonCash);

            case RewardType.Coin:
                return GetString(UIText.CommonCoin);

            case RewardType.Stamina:
                return GetString(UIText.CommonEnergy);
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns event description text for a reward type. The types covered here differ from
    /// GetString(RewardType): HeroEXP and Gene are included, while RedRuby and Coin fall through to
    /// an empty string.
    /// </summary>
    public static string GetEventDescAsRewardType(RewardType type)
    {
        switch (type)
        {
            case RewardType.Gold:
                return GetStringAtValue(69689);

            case RewardType.HeroEXP:
                return GetStringAtValue(69696);

            case RewardType.Gene:
                return GetStringAtValue(69697);

            case RewardType.Stamina:
                return GetStringAtValue(69698);

            case RewardType.ManaStone:
                return GetStringAtValue(69699);
        }

        return string.Empty;
    }

    /// <summary>
    /// Maps each tip category to its tip text key. Keys are listed individually because they are
    /// not sequential, for example EquipmentDivert uses 589827. Any unlisted type returns an empty
    /// string.
    /// </summary>
    public static string GetString(TipMessage type)
    {
        switch (type)
        {
            case TipMessage.CombatPower:
                return GetStringAtValue(38145);

            case TipMessage.HeroEquipment:
                return GetStringAtValue(38146);

            case TipMessage.EquipmentMenu:
                return GetStringAtValue(38147);

            case TipMessage.EquipmentDisAssembly:
                return GetStringAtValue(38177);

            case TipMessage.EquipmentDivert:
                return GetStringAtValue(589827);

            case TipMessage.RebirthMaterial:
                return GetStringAtValue(38148);

            case TipMessage.Potential:
                return GetStringAtValue(38149);

            case TipMessage.EXPCompose:
                return GetStringAtValue(38150);

            case TipMessage.Rebirth:
                return GetStringAtValue(38151);

            case TipMessage.PVP:
                return GetStringAtValue(38152);

            case TipMessage.Dimension:
                return GetStringAtValue(38153);

            case TipMessage.LostIsland:
                return GetStringAtValue(38160);

            case TipMessage.Expedition:
                return GetStringAtValue(38161);

            case TipMessage.StrategyType:
                return GetStringAtValue(38162);

            case TipMessage.StrategyDirection:
                return GetStringAtValue(38163);

            case TipMessage.StrategyTile:
                return GetStringAtValue(38164);

            case TipMessage.StrategyCoop:
                return GetStringAtValue(38165);

            case TipMessage.SkillLevelUp:
                return GetStringAtValue(38403);

            case TipMessage.InfinityDungeon:
                return GetStringAtValue(38408);

            case TipMessage.GuildRaidDungeon:
                return GetStringAtValue(38480);

            case TipMessage.EquipmentTranscend:
                return GetStringAtValue(98374);

            case TipMessage.Defense:
                return GetStringAtValue(77972);
        }

        return string.Empty;
    }

    /// <summary>
    /// Only the two occupation messages have text. Every other message type returns an empty
    /// string.
    /// </summary>
    public static string GetString(GameMessageType messageType)
    {
        switch (messageType)
        {
            case GameMessageType.OccupationByPlayer:
                return GetStringAtValue(20547);

            case GameMessageType.OccupationByOpponent:
                return GetStringAtValue(20548);
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a colored potential line: the grade color tag, the formatted potential text, and a
    /// white reset tag. For example, with grade color code C and formatted text T, the result is
    /// "[C]T[FFFFFF]".
    /// </summary>
    public static string GetPotentialString(PotentialData potentialData)
    {
        // A None potential returns before any color or table lookup, so an empty slot produces no
        // markup at all.
        if (potentialData.type == PotentialType.None)
        {
            return string.Empty;
        }

        // This method uses DataFunc.ConvertColorToHex, while GetEquipQualityStringWithColor uses
        // UtilFunc.ColorToHexString. If GetPotential returns empty, the line is the two color tags
        // with nothing between them.
        string tmpPotential = string.Format("[{0}]{1}{2}", DataFunc.ConvertColorToHex(ResourceManager.GetPotentialGradeColor(potentialData.grade)), GetPotential(potentialData.type, potentialData.statDisplayType, potentialData.value), "[FFFFFF]");
        return tmpPotential;
    }

    /// <summary>
    /// Returns the format template for a potential, which GetPotential fills with a value. None is
    /// listed explicitly and returns an empty string, just like any unlisted type.
    /// </summary>
    public static string GetString(PotentialType type)
    {
        switch (type)
        {
            case PotentialType.None:
                return string.Empty;
            case PotentialType.HPConstUp:
                return GetStringAtValue(4352);
            case PotentialType.MPConstUp:
                return GetStringAtValue(4353);
            case PotentialType.APConstUp:
                return GetStringAtValue(4354);
            case PotentialType.DGRConstUp:
                return GetStringAtValue(4355);
            case PotentialType.DRConstUp:
                return GetStringAtValue(4356);
            case PotentialType.CRConstUp:
                return GetStringAtValue(4357);
            case PotentialType.HPRateUp:
                return GetStringAtValue(4358);
            case PotentialType.MPRateUp:
                return GetStringAtValue(4359);
            case PotentialType.APRateUp:
                return GetStringAtValue(4360);
            case PotentialType.DGRRateUp:
                return GetStringAtValue(4361);
            case PotentialType.DRRateUp:
                return GetStringAtValue(4368);
            case PotentialType.CRRateUp:
                return GetStringAtValue(4369);
            case PotentialType.ReduceSkillMPConst:
                return GetStringAtValue(4370);
            case PotentialType.ReduceSkillCoolTime:
                return GetStringAtValue(4371);
            case PotentialType.MPConstUpFromHP:
                return GetStringAtValue(4372);
            case PotentialType.APConstUpFromHP:
                return GetStringAtValue(4373);
            case PotentialType.HPConstUpFromMP:
                return GetStringAtValue(4374);
            case PotentialType.APConstUpFromMP:
                return GetStringAtValue(4375);
            case PotentialType.CRConstUpFromDR:
                return GetStringAtValue(4376);
            case PotentialType.DGRConstUpFromDR:
                return GetStringAtValue(4377);
            case PotentialType.DamageConstUp:
                return GetStringAtValue(4384);
            case PotentialType.DamageRateUp:
                return GetStringAtValue(4385);
            case PotentialType.DamageConstDown:
                return GetStringAtValue(4386);
            case PotentialType.DamageRateDown:
                return GetStringAtValue(4387);
            case PotentialType.HPConstRecovery:
                return GetStringAtValue(4388);
            case PotentialType.MPConstRecovery:
                return GetStringAtValue(4389);
            case PotentialType.HPRateRecovery:
                return GetStringAtValue(4390);
            case PotentialType.MPRateRecovery:
                return GetStringAtValue(4391);
            case PotentialType.DMRRateUpToBoss:
                return GetStringAtValue(4392);
            case PotentialType.DMRRateUpToNormalMob:
                return GetStringAtValue(4393);
            case PotentialType.DMRRateUpInEventDungeon:
                return GetStringAtValue(4400);
            case PotentialType.ReduceSkillMPRate:
                return GetStringAtValue(4401);
            case PotentialType.MoveRangeUp:
                return GetStringAtValue(4402);
            case PotentialType.DamageRateUpInCR:
                return GetStringAtValue(4403);
            case PotentialType.ImmuneStune:
                return GetStringAtValue(4404);
            case PotentialType.ImmuneCharmed:
                return GetStringAtValue(4405);
            case PotentialType.ImmuneConfuse:
                return GetStringAtValue(4406);
            case PotentialType.HPRateRecoveryFromDot:
                return GetStringAtValue(4407);
            case PotentialType.HRConstUp:
                return GetStringAtValue(4423);
            case PotentialType.HRRateUp:
                return GetStringAtValue(4424);
            case PotentialType.CARConstUp:
                return GetStringAtValue(4425);
            case PotentialType.CARRateUp:
                return GetStringAtValue(4432);
            case PotentialType.CADRConstUp:
                return GetStringAtValue(4433);
            case PotentialType.CADRRateUp:
                return GetStringAtValue(4434);
            case PotentialType.HRConstUpFromCR:
                return GetStringAtValue(4435);
            case PotentialType.CARConstUpFromHR:
                return GetStringAtValue(4436);
            case PotentialType.CADRConstUpFromCAR:
                return GetStringAtValue(4437);
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps the five combat roles to their labels, using keys 25104 to 25108.
    /// </summary>
    public static string GetString(CombatType combatType)
    {
        switch (combatType)
        {
            case CombatType.Defense:
                return GetStringAtValue(25104);

            case CombatType.Offense:
                return GetStringAtValue(25105);

            case CombatType.Balance:
                return GetStringAtValue(25106);

            case CombatType.Scope:
                return GetStringAtValue(25107);

            case CombatType.Support:
                return GetStringAtValue(25108);
        }
        return string.Empty;
    }

    /// <summary>
    /// Fetches the potential's template, scales the value for display, and formats the value into
    /// placeholder {0}. The table text must be a valid composite format string: string.Format
    /// throws a FormatException for malformed braces or for a placeholder index above 0.
    /// </summary>
    public static string GetPotential(PotentialType potentialType, StatDisplayType statDisplayType, float value)
    {
        string tmpString = GetString(potentialType);
        // Passing true means a Phase2 value leaves GetPotentialDisplayValue at its input scale.
        // See the trace in that method.
        value = GetPotentialDisplayValue(statDisplayType, true, value);

        // The template is checked only after the value is scaled, but an invalid template still
        // returns before any formatting.
        if (Global.IsInvalidValue(tmpString))
        {
            return string.Empty;
        }

        // The value is boxed as a float, so its digits follow any format specifier written in the
        // template, such as {0:F1}.
        return string.Format(tmpString, value);
    }

    /// <summary>
    /// Looks up a two-value template for showing a potential's range, using a key built from the
    /// potential type, and formats both scaled values into {0} and {1}. It calls GetDataWithValue
    /// directly instead of GetStringAtValue, so a missing row can be detected and turned into an
    /// empty string.
    /// </summary>
    public static string GetPotentialPredictionString(PotentialType potentialType, StatDisplayType statDisplayType, float value1, float value2)
    {
        // The offset is 1300 minus one, plus the enum's integer value. For a type whose integer
        // value is 1, the sum is 1300.
        int tmpStartIndex = 1300 + (int)potentialType - 1;
        string tmpString = tmpStartIndex.ToString();
        // The sum's decimal digits, for example "1300", are passed as text to
        // DataFunc.ConvertHexU32, and the value it returns becomes the lookup key.
        tmpStartIndex = DataFunc.ConvertHexU32(tmpString);

        // Both ends of the range are scaled in the same way, so they stay comparable in the
        // formatted text.
        value1 = GetPotentialDisplayValue(statDisplayType, true, value1);
        value2 = GetPotentialDisplayValue(statDisplayType, true, value2);

        // Queries the table with the key in column 0. The boxed int must match the key's stored
        // type for GetDataWithValue to find a row.
        StringTable tmpTable = GetDataWithValue(0, (object)tmpStartIndex);

        if (tmpTable == null)
        {
            return string.Empty;
        }
        else
        {
            // The row text must contain placeholders {0} and {1} at most. A higher index makes
            // string.Format throw a FormatException.
            return string.Format(tmpTable.text, value1, value2);
        }
    }

    /// <summary>
    /// Scales a raw stat value into the number shown in text, according to the display phase.
    /// Phase1 and unlisted phases pass the value through unchanged.
    /// </summary>
    private static float GetPotentialDisplayValue(StatDisplayType statDisplayType, bool isOutPutWithStatName, float value)
    {
        switch (statDisplayType)
        {
            case StatDisplayType.Phase1:
                break;

            // Phase2 first multiplies by 100, for example 0.05 becomes 5.
            case StatDisplayType.Phase2:
                value *= 100;

                // When stat-name output is requested, the 0.01 factor undoes the earlier ×100, so
                // 0.05 returns as 0.05, within float rounding. Both callers in this file pass
                // true.
                if (isOutPutWithStatName)
                {
                    value *= 0.01f;
                }
                break;

            case StatDisplayType.Phase3:
                // Phase3 multiplies by 1000, so 0.05 becomes 50.
                value *= 1000;
                break;
            case StatDisplayType.Phase4:
                // Phase4 multiplies by 10000, so 0.05 becomes 500.
                value *= 10000;
                break;
            default:
                break;
        }

        return value;
    }

    /// <summary>
    /// Returns the message shown when a menu or feature is locked. NotLaboratoryOpen and Laboratory
    /// share key 37701. Lock types not listed here return an empty string.
    /// </summary>
    public static string GetString(MenuLockType type)
    {
        switch (type)
        {
            case MenuLockType.LordMenu:
                return GetStringAtValue(37493);
            case MenuLockType.EquipSet:
                return GetStringAtValue(37494);
            case MenuLockType.PotentailGradeUP:
                return GetStringAtValue(37495);
            case MenuLockType.EXPCompose:
                return GetStringAtValue(37496);
            case MenuLockType.Rebirth:
                return GetStringAtValue(37497);
            case MenuLockType.Shop:
                return GetStringAtValue(37504);
            case MenuLockType.Friend:
                return GetStringAtValue(37505);
            case MenuLockType.SubScenario:
                return GetStringAtValue(37506);
            case MenuLockType.PVP:
                return GetStringAtValue(37507);
            case MenuLockType.AttackTeamSet:
                return GetStringAtValue(37508);
            case MenuLockType.LordSkill:
                return GetStringAtValue(37509);
            case MenuLockType.LostIsland:
                return GetStringAtValue(37652);
            case MenuLockType.Expedition:
                return GetStringAtValue(37511);
            case MenuLockType.ExpeditionLevel10UP:
                return GetStringAtValue(37697);
            case MenuLockType.Mail:
                return GetStringAtValue(37512);
            case MenuLockType.NotShopOpen:
                return GetStringAtValue(37698);
            case MenuLockType.NotLaboratoryOpen:
                return GetStringAtValue(37701);
            case MenuLockType.AttackTeamSlot2:
                // Each extra attack team slot has its own lock message, using keys 26214 to 26217
                // for slots 2 to 5.
                return GetStringAtValue(26214);
            case MenuLockType.AttackTeamSlot3:
                return GetStringAtValue(26215);
            case MenuLockType.AttackTeamSlot4:
                return GetStringAtValue(26216);
            case MenuLockType.AttackTeamSlot5:
                return GetStringAtValue(26217);
            case MenuLockType.DimensionBreak:
                return GetStringAtValue(37703);
            case MenuLockType.DailyDungeonEventTime:
                return GetStringAtValue(29272);
            case MenuLockType.Laboratory:
                return GetStringAtValue(37701);
            case MenuLockType.DailyDungeon:
                return GetStringAtValue(69635);
            case MenuLockType.InfinityDungeon:
                return GetStringAtValue(38264);
            case MenuLockType.Guild:
                return GetStringAtValue(90168);
            case MenuLockType.RepeatPlay:
                return GetStringAtValue(8969);
            case MenuLockType.Defense:
                return GetStringAtValue(77971);
        }
        return string.Empty;
    }

    /// <summary>
    /// Growth speed labels are delegated to UIText.
    /// </summary>
    public static string GetString(GrowthType type)
    {
        switch (type)
        {
            case GrowthType.Slow:
                return GetString(UIText.GrowthSlow);

            case GrowthType.Normal:
                return GetString(UIText.GrowthNormal);

            case GrowthType.Fast:
                return GetString(UIText.GrowthFast);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns weekday names for the daily dungeon. It uses keys separate from the guild raid day
    /// overload, so the two enums can have different text.
    /// </summary>
    public static string GetString(DailyNameType type)
    {
        switch (type)
        {
            case DailyNameType.Monday:
                return GetStringAtValue(69655);

            case DailyNameType.TuseDay:
                return GetStringAtValue(69656);

            case DailyNameType.Wednesday:
                return GetStringAtValue(69657);

            case DailyNameType.Thursday:
                return GetStringAtValue(69664);

            case DailyNameType.Friday:
                return GetStringAtValue(69665);

            case DailyNameType.Saturday:
                return GetStringAtValue(69666);

            case DailyNameType.Sunday:
                return GetStringAtValue(69667);
        }
        return string.Empty;
    }

    /// <summary>
    /// Converts a zero-based index into the UIText ordinal labels, so 0 gives CommonIndex1 and 4
    /// gives CommonIndex5. Any index outside 0 to 4 returns an empty string.
    /// </summary>
    public static string GetStringindex(int index)
    {
        switch (index)
        {
            case 0:
                return GetString(UIText.CommonIndex1);

            case 1:
                return GetString(UIText.CommonIndex2);

            case 2:
                return GetString(UIText.CommonIndex3);

            case 3:
                return GetString(UIText.CommonIndex4);

            case 4:
                return GetString(UIText.CommonIndex5);
        }

        return string.Empty;
    }

    /// <summary>
    /// Maps the three job types to names. The key for Paper is 26720, not the next number after
    /// 26713.
    /// </summary>
    public static string GetString(JobType type)
    {
        switch (type)
        {
            case JobType.Rock:
                return GetStringAtValue(26712);

            case JobType.Scissors:
                return GetStringAtValue(26713);

            case JobType.Paper:
                return GetStringAtValue(26720);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the main or sub mission label for a dungeon.
    /// </summary>
    public static string GetString(DungeonMissionType type)
    {
        switch (type)
        {
            case DungeonMissionType.Main:
                return GetStringAtValue(26128);

            case DungeonMissionType.Sub00:
                return GetStringAtValue(26129);

            case DungeonMissionType.Sub01:
                return GetStringAtValue(26130);

            case DungeonMissionType.Sub02:
                return GetStringAtValue(26131);
        }

        // Unlike most overloads here, an unlisted mission type returns this fixed English text
        // instead of an empty string, so callers cannot test for an empty result.
        return "No Data Mission String";
    }

    /// <summary>
    /// Only Monster has a label. Every other inventory kind returns an empty string.
    /// </summary>
    public static string GetString(InventoryKind kind)
    {
        switch (kind)
        {
            case InventoryKind.Monster:
                return GetStringAtValue(26132);
        }
        return string.Empty;
    }

    /// <summary>
    /// Picks a loading tip from instance.tipDescs, with entry 0 as the fallback. The list must
    /// contain at least entry 0: the catch block also reads it, so an empty list raises an
    /// exception from that block.
    /// </summary>
    public static string GetStringTipByRandom()
    {
        int count = instance.tipDescs.Count;
        // The random index is drawn once, before the loop, and the same index is used on every
        // pass.
        int tmpRandomRange = UtilFunc.RandomRange(0, count - 1);
        try
        {
            string result = string.Empty;
            int i = 0;

            // The loop repeats while Global.IsInvalidValue reports the result invalid. On each
            // pass it reads the chosen entry, or entry 0 if that entry is null.
            while (Global.IsInvalidValue(result))
            {
                // After five passes without a valid result, entry 0 is returned as is, which ends
                // the loop even when that entry is also invalid.
                if (i == 5)
                {
                    result = instance.tipDescs[0];
                    break;
                }

                if (instance.tipDescs[tmpRandomRange] != null)
                {
                    result = instance.tipDescs[tmpRandomRange];
                }
                else
                {
                    result = instance.tipDescs[0];
                }

                ++i;

            }

            return result;
        }
        catch (Exception)
        {
            // Any exception in the lookup, such as an index outside the list, falls back to the
            // first tip.
            return instance.tipDescs[0];
        }
    }

    /// <summary>
    /// Only dungeon ID 1048592 has a dedicated tip. Every other ID returns an empty string.
    /// </summary>
    public static string GetStringTipByDungeonID(int dungeonID)
    {
        switch (dungeonID)
        {
            case 1048592:
                return GetStringAtValue(36996);
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the tooltip for a tile's movement type. Land, and any type not listed, both resolve
    /// to the UIText CommonNothing text rather than an empty string.
    /// </summary>
    public static string GetStringToolTipByMovingType(MovingType type)
    {
        switch (type)
        {
            case MovingType.Land:
                return GetString(UIText.CommonNothing);

            case MovingType.Plain:
                return GetStringAtValue(24985);

            case MovingType.Water:
                return GetStringAtValue(25088);

            case MovingType.Swamp:
                return GetStringAtValue(25089);

            case MovingType.Glacier:
                return GetStringAtValue(25090);

            case MovingType.Thornbush:
                return GetStringAtValue(25091);

            case MovingType.Lava:
                return GetStringAtValue(25092);

            case MovingType.Poison:
                return GetStringAtValue(25093);

            case MovingType.SuddenDeath:
                // SuddenDeath returns a fixed literal rather than a table lookup, so its text is
                // the same whatever the table holds.
                return "즉사";
        }

        return GetString(UIText.CommonNothing);
    }
    #endregion Get String
}
