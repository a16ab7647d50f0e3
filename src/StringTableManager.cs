/*
 * Looks up display text by numeric id in a table asset chosen by the configured language, and maps
 * many game enums and small numbers to fixed ids in that table. The singleton is loaded lazily
 * from an asset bundle, falls back to the Korean table when that load returns null, and is dropped
 * and loaded again when the language-update event fires. GetStringAtValue is the main lookup path.
 * It builds a shared static map from id to row index when needed, falls back to a linear scan, and
 * passes ids listed in TimeStringListDefineManager through date-time culturizing. The rows can
 * also be saved to and restored from a JSON cache entry, and a list of tip texts is gathered from
 * two id ranges when the instance is first loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class StringTableManager : ScriptableObject
{
    #region Core Members.

    /// <summary>
    /// Read-only view of the serialized rows. Every static lookup reads instance.data, so this is
    /// the array whose positions the static id map stores.
    /// </summary>
    public StringTable[] data
    {
        get
        {
            return this._data;
        }
    }
   
    /// <summary>
    /// Unity serializes this array as part of the asset. It starts empty rather than null, so a
    /// table with no rows makes every lookup miss and return an empty string or null instead of
    /// failing on a null array. LoadDataCache replaces it as a whole.
    /// </summary>
    [SerializeField]
    private StringTable[] _data = new StringTable[0];
    /// <summary>
    /// Writes every row, in its current order, as one JSON string under the cache name.
    /// LoadDataCache reads the same name back into _data.
    /// </summary>
    public void SaveDataCache()
    {
        string cacheText = UtilFunc.JsonSerialize(this._data);
        // Save, load and the existence check all get the name from GetCacheFileName, so the three
        // always agree on which entry they use.
        string fileName = GetCacheFileName();
        ES2.Save(cacheText, fileName);
    }

    /// <summary>
    /// No file means nothing to load, and the current data is left unchanged. The id-to-index map
    /// is reset after a load, so it is rebuilt on the next lookup.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (ES2.Exists(fileName) == false)
        {
            return;
        }

        string cacheText = ES2.Load<string>(fileName);
        // The deserialized array replaces the rows entirely, so row order and row count now follow
        // the cache rather than the asset.
        this._data = UtilFunc.JsonDeserialize<StringTable[]>(cacheText);
        // The static map holds row positions from the old array. If the new array has the same
        // length, the count check in GetStringAtValue would keep the stale map, so it has to be
        // cleared here.
        StringTableManager.cacheTable = null;
    }

    /// <summary>
    /// Checks the same name that LoadDataCache reads. A true result means LoadDataCache will go on
    /// to load and replace the rows rather than return early.
    /// </summary>
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    /// <summary>
    /// The name is a constant and does not depend on GameConfig.instance.language, so one cache
    /// entry is shared by whichever language table is loaded.
    /// </summary>
    private string GetCacheFileName()
    {
        string fileName = "StringTableJapan";
        return fileName;
    }

    /// <summary>
    /// Resolves an id to text in two stages: a dictionary hit on the static map, then a linear scan
    /// on field 0 as a fallback. Both stages apply the same date-time culturizing to the result.
    /// Ids that appear in no row end up as an empty string, which is still passed through
    /// culturizing when the id is listed as a time string.
    /// </summary>
    public static string GetStringAtValue(int id)
    {
        // Invalid ids return before the map is built or the table is touched. Because of this, a
        // call made only with invalid ids never forces the singleton to load.
        if (Global.IsInvalidValue(id) == true)
        {
            return string.Empty;
        }

        #region ADD CACHE.
        // The id-to-index map is rebuilt whenever its count differs from the table length. Loading
        // the cache or changing language resets the map, so it is also rebuilt after a reload.
        if (StringTableManager.cacheTable == null || StringTableManager.cacheTable.Count != StringTableManager.instance.data.Length)
        {
            // The capacity is set to the row count. Dictionary.Add throws ArgumentException on a
            // repeated key, so every row id must be unique or the first lookup after a load fails.
            // Example: with 120 rows the map gets 120 entries, and it is reused while data.Length
            // stays 120.
            StringTableManager.cacheTable = new Dictionary<int, int>(StringTableManager.instance.data.Length);
            for (int i = 0; i < StringTableManager.instance.data.Length; ++i)
            {
                // The value stored is the row position i, not the row itself, so the map is only
                // valid for the array it was built from.
                StringTableManager.cacheTable.Add(StringTableManager.instance.data[i].id, i);
            }
        }

        string str = string.Empty;
        if (StringTableManager.cacheTable != null)
        {
            int index = -1;
            // A miss here is not final, because the scan below can still find the id when field 0
            // matches it.
            if (StringTableManager.cacheTable.TryGetValue(id, out index) == true)
            {
                StringTable data = null;
                // GetDataAtIndex returns null for a position outside the array, and that case also
                // falls through to the scan.
                if ((data = StringTableManager.GetDataAtIndex(index)) != null)
                {
                    str = data.text;
                    // Ids that TimeStringListDefineManager lists under 1 have their text rewritten
                    // for the culture name of the current language. All other text is returned
                    // unchanged.
                    return TimeStringListDefineManager.HasData(id, 1) == true ? UtilFunc.CulturizeDateTimeString(str, EnumFunctions.instance.GetLanguageCultureName(GameConfig.instance.language)) : str;
                }
            }
        }
        #endregion

        // This line is reached when the id is not in the map or its row could not be fetched. The
        // scan compares the text of each row's field 0 with the text of the id.
        str = StringTableManager.GetStringAtValueNoCache(id);
        // The same culturizing rule as the map path, so the caller sees the same result whichever
        // path found the row.
        return TimeStringListDefineManager.HasData(id, 1) == true ? UtilFunc.CulturizeDateTimeString(str, EnumFunctions.instance.GetLanguageCultureName(GameConfig.instance.language)) : str;
    }

    /// <summary>
    /// Uses neither the static map nor culturizing. It costs one pass over all rows per call, and
    /// returns an empty string when no row's field 0 matches the id.
    /// </summary>
    public static string GetStringAtValueNoCache(int id)
    {
        var newStringTable = StringTableManager.GetDataWithValue(0, id);
        if (newStringTable == null)
        {
            return string.Empty;
        }

        var str = newStringTable.text;
        return str;
    }
    #endregion

    #region static members.
    /// <summary>
    /// Each listed effect value maps to one fixed id, resolved through GetStringAtValue. Values not
    /// listed return an empty string without a lookup.
    /// </summary>
    public static string GetString(EffectStringVFXType stringVfxType)
    {
        switch (stringVfxType)
        {
            case EffectStringVFXType.KnockDown:
                {
                    return StringTableManager.GetStringAtValue(0x3001);
                }
            case EffectStringVFXType.DotDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3002);
                }
            case EffectStringVFXType.DrainHp:
                {
                    return StringTableManager.GetStringAtValue(0x3003);
                }
            case EffectStringVFXType.DrainByTarget:
                {
                    return StringTableManager.GetStringAtValue(0x3004);
                }
            case EffectStringVFXType.ReflectionDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3005);
                }
            case EffectStringVFXType.CriticalDamageUp:
                {
                    return StringTableManager.GetStringAtValue(0x3006);
                }
            case EffectStringVFXType.DamageDependsOnMaxHp:
                {
                    return StringTableManager.GetStringAtValue(0x3007);
                }
            case EffectStringVFXType.RecoveryHp:
                {
                    return StringTableManager.GetStringAtValue(0x3008);
                }
            case EffectStringVFXType.ReportHeight:
                {
                    return StringTableManager.GetStringAtValue(0x3009);
                }
            case EffectStringVFXType.ReportJobType:
                {
                    return StringTableManager.GetStringAtValue(0x3010);
                }
            case EffectStringVFXType.Dodge:
                {
                    return StringTableManager.GetStringAtValue(0x3011);
                }
            // Uses the same id as SkillEffectType.IgnoreDamageOfMovingType, so both show the same
            // text.
            case EffectStringVFXType.Ignore:
                {
                    return StringTableManager.GetStringAtValue(0x3077);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Covers only two effect values. The ids differ from those that GetString(EffectStringVFXType)
    /// uses for the same values, and every other value gives an empty string.
    /// </summary>
    public static string GetStringByLord(EffectStringVFXType stringVfxType)
    {
        switch (stringVfxType)
        {
            case EffectStringVFXType.RecoveryHp:
                {
                    return StringTableManager.GetStringAtValue(0x3012);
                }
            case EffectStringVFXType.DotDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3013);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Positions 0 to 3 have their own ids. Any other index, including negatives, gives an empty
    /// string.
    /// </summary>
    public static string GetStringBySkillIndex(int index)
    {
        switch (index)
        {
            case 0:
                {
                    return StringTableManager.GetStringAtValue(0x3068);
                }
            case 1:
                {
                    return StringTableManager.GetStringAtValue(0x3069);
                }
            case 2:
                {
                    return StringTableManager.GetStringAtValue(0x3070);
                }
            case 3:
                {
                    return StringTableManager.GetStringAtValue(0x3071);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Maps each listed target type to its id. Unlisted values give an empty string.
    /// </summary>
    public static string GetString(SkillTargetType type)
    {
        switch (type)
        {
            case SkillTargetType.All:
                {
                    return StringTableManager.GetStringAtValue(0x3014);
                }
            case SkillTargetType.AllWithoutCaster:
                {
                    return StringTableManager.GetStringAtValue(0x3015);
                }
            case SkillTargetType.Caster:
                {
                    return StringTableManager.GetStringAtValue(0x3016);
                }
            case SkillTargetType.Oppoenent:
                {
                    return StringTableManager.GetStringAtValue(0x3017);
                }
            case SkillTargetType.Party:
                {
                    return StringTableManager.GetStringAtValue(0x3018);
                }
            case SkillTargetType.PartyWithoutCaster:
                {
                    return StringTableManager.GetStringAtValue(0x3019);
                }
            case SkillTargetType.Tile:
                {
                    return StringTableManager.GetStringAtValue(0x3020);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Most effect types have their own id, but several share one: HPRegen with Heal, both
    /// HP-utility damage types with each other, and IgnoreDamageOfMovingType with the VFX Ignore
    /// text. Changing one of those table rows changes every effect that shares it.
    /// </summary>
    public static string GetString(SkillEffectType type)
    {
        switch (type)
        {
            case SkillEffectType.Damage:
                {
                    return StringTableManager.GetStringAtValue(0x3021);
                }
            case SkillEffectType.Heal:
                {
                    return StringTableManager.GetStringAtValue(0x3022);
                }
            case SkillEffectType.DamageAndHeal:
                {
                    return StringTableManager.GetStringAtValue(0x3023);
                }
            case SkillEffectType.DamageDividing:
                {
                    return StringTableManager.GetStringAtValue(0x3024);
                }
            case SkillEffectType.HitTheWall:
                {
                    return StringTableManager.GetStringAtValue(0x3025);
                }
            case SkillEffectType.DotDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3026);
                }
            case SkillEffectType.NoAttack:
                {
                    return StringTableManager.GetStringAtValue(0x3027);
                }
            case SkillEffectType.Invincible:
                {
                    return StringTableManager.GetStringAtValue(0x3028);
                }
            case SkillEffectType.Stun:
                {
                    return StringTableManager.GetStringAtValue(0x3029);
                }
            case SkillEffectType.Confusion:
                {
                    return StringTableManager.GetStringAtValue(0x3030);
                }
            case SkillEffectType.Charmed:
                {
                    return StringTableManager.GetStringAtValue(0x3031);
                }
            case SkillEffectType.RecallParty:
                {
                    return StringTableManager.GetStringAtValue(0x3032);
                }
            case SkillEffectType.MoveDown:
                {
                    return StringTableManager.GetStringAtValue(0x3033);
                }
            case SkillEffectType.MoveUp:
                {
                    return StringTableManager.GetStringAtValue(0x3034);
                }
            case SkillEffectType.Agrro:
                {
                    return StringTableManager.GetStringAtValue(0x3035);
                }
            case SkillEffectType.CRUpConst:
                {
                    return StringTableManager.GetStringAtValue(0x3036);
                }
            case SkillEffectType.DamageGrade:
                {
                    return StringTableManager.GetStringAtValue(0x3037);
                }
            case SkillEffectType.APUpConst:
                {
                    return StringTableManager.GetStringAtValue(0x3038);
                }
            case SkillEffectType.APDownConst:
                {
                    return StringTableManager.GetStringAtValue(0x3039);
                }
            case SkillEffectType.ReplaceAttacked:
                {
                    return StringTableManager.GetStringAtValue(0x3040);
                }
            case SkillEffectType.DrainHp:
                {
                    return StringTableManager.GetStringAtValue(0x3041);
                }
            case SkillEffectType.DrainByTarget:
                {
                    return StringTableManager.GetStringAtValue(0x3042);
                }
            case SkillEffectType.Weakness:
                {
                    return StringTableManager.GetStringAtValue(0x3043);
                }
            case SkillEffectType.DRUpConst:
                {
                    return StringTableManager.GetStringAtValue(0x3044);
                }
            case SkillEffectType.ReflectionDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3045);
                }
            case SkillEffectType.DamageUpWithTargetNum:
                {
                    return StringTableManager.GetStringAtValue(0x3046);
                }
            case SkillEffectType.HPUpConst:
                {
                    return StringTableManager.GetStringAtValue(0x3047);
                }
            case SkillEffectType.CriticalDamageUp:
                {
                    return StringTableManager.GetStringAtValue(0x3048);
                }
            case SkillEffectType.DamageDependsOnMaxHp:
                {
                    return StringTableManager.GetStringAtValue(0x3049);
                }
            case SkillEffectType.HealDependsOnMaxHp:
                {
                    return StringTableManager.GetStringAtValue(0x3050);
                }
            case SkillEffectType.CastBuff:
                {
                    return StringTableManager.GetStringAtValue(0x3051);
                }
            case SkillEffectType.DRDownConst:
                {
                    return StringTableManager.GetStringAtValue(0x3052);
                }
            case SkillEffectType.CRDownConst:
                {
                    return StringTableManager.GetStringAtValue(0x3053);
                }
            case SkillEffectType.SuddenDeath:
                {
                    return StringTableManager.GetStringAtValue(0x3054);
                }
            case SkillEffectType.ReplaceAttackedTarget:
                {
                    return StringTableManager.GetStringAtValue(0x3055);
                }
            case SkillEffectType.APUpRate:
                {
                    return StringTableManager.GetStringAtValue(0x3066);
                }
            case SkillEffectType.APDownRate:
                {
                    return StringTableManager.GetStringAtValue(0x3067);
                }
            case SkillEffectType.SuddenDeathBuff:
                {
                    return StringTableManager.GetStringAtValue(0x3073);
                }
            case SkillEffectType.Provoked:
                {
                    return StringTableManager.GetStringAtValue(0x3074);
                }
            case SkillEffectType.Sleep:
                {
                    return StringTableManager.GetStringAtValue(0x3075);
                }
            case SkillEffectType.Sleep2:
                {
                    // Builds the text from the Sleep entry with the digit 2 appended. If the Sleep
                    // text is "S", the result is "S2". If that id is missing, the result is just
                    // "2".
                    return string.Format("{0}{1}", StringTableManager.GetStringAtValue(0x3075), 2);
                }
            case SkillEffectType.Protection:
                {
                    return StringTableManager.GetStringAtValue(0x3076);
                }
            case SkillEffectType.DespellAll:
                {
                    return StringTableManager.GetStringAtValue(0x3078);
                }
            case SkillEffectType.DespellBuff:
                {
                    return StringTableManager.GetStringAtValue(0x3079);
                }
            case SkillEffectType.DespellDebuff:
                {
                    return StringTableManager.GetStringAtValue(0x3080);
                }
            // Both utility variants fall through to one body and so share a single id.
            case SkillEffectType.DamageDependsOnMaxHpUtility:
            case SkillEffectType.DamageDependsOnCurHpUtility:
                {
                    return StringTableManager.GetStringAtValue(0x3081);
                }
            case SkillEffectType.PushTarget:
                {
                    return StringTableManager.GetStringAtValue(0x3082);
                }
            case SkillEffectType.PullTarget:
                {
                    return StringTableManager.GetStringAtValue(0x3083);
                }
            case SkillEffectType.PositionSwap:
                {
                    return StringTableManager.GetStringAtValue(0x3084);
                }
            case SkillEffectType.IgnoreHellfireDamage:
                {
                    return StringTableManager.GetStringAtValue(0x3085);
                }
            // Reuses the id returned for EffectStringVFXType.Ignore.
            case SkillEffectType.IgnoreDamageOfMovingType:
                {
                    return StringTableManager.GetStringAtValue(0x3077);
                }
            case SkillEffectType.DRUpRate:
                {
                    return StringTableManager.GetStringAtValue(0x3086);
                }
            case SkillEffectType.DRDownRate:
                {
                    return StringTableManager.GetStringAtValue(0x3087);
                }
            case SkillEffectType.HPRegen:
                {
                    // Same id as SkillEffectType.Heal, so regeneration and heal show identical
                    // text.
                    return StringTableManager.GetStringAtValue(0x3022);
                }
            case SkillEffectType.Seal:
                {
                    return StringTableManager.GetStringAtValue(0x3088);
                }
            case SkillEffectType.Curse:
                {
                    return StringTableManager.GetStringAtValue(0x3089);
                }
            case SkillEffectType.CopyBuff:
                {
                    return StringTableManager.GetStringAtValue(0x3090);
                }
            case SkillEffectType.DoubleAttack:
                {
                    return StringTableManager.GetStringAtValue(0x3091);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Maps each listed affected type to its id. Unlisted values give an empty string.
    /// </summary>
    public static string GetString(SkillAffectedType type)
    {
        switch (type)
        {
            case SkillAffectedType.Damage:
                {
                    return StringTableManager.GetStringAtValue(0x3056);
                }
            case SkillAffectedType.Heal:
                {
                    return StringTableManager.GetStringAtValue(0x3057);
                }
            case SkillAffectedType.DamageNHeal:
                {
                    return StringTableManager.GetStringAtValue(0x3058);
                }
            case SkillAffectedType.Buff:
                {
                    return StringTableManager.GetStringAtValue(0x3059);
                }
            case SkillAffectedType.Debuff:
                {
                    return StringTableManager.GetStringAtValue(0x3060);
                }
            case SkillAffectedType.Utility:
                {
                    return StringTableManager.GetStringAtValue(0x3061);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Battle messages come from several separate id ranges, not one contiguous block, so a new
    /// entry's id cannot be inferred from its neighbours.
    /// </summary>
    public static string GetString(BattleString stringId)
    {
        switch (stringId)
        {
            case BattleString.ConfirmEndTurn:
                {
                    return StringTableManager.GetStringAtValue(0x5001);
                }
            case BattleString.TakeSkillFromTile:
                {
                    return StringTableManager.GetStringAtValue(0x5002);
                }
            case BattleString.AutoPlayStart:
                {
                    return StringTableManager.GetStringAtValue(0x5003);
                }
            case BattleString.AutoPlayEnd:
                {
                    return StringTableManager.GetStringAtValue(0x5004);
                }
            case BattleString.LackMana:
                {
                    return StringTableManager.GetStringAtValue(0x5005);
                }
            case BattleString.LackHp:
                {
                    return StringTableManager.GetStringAtValue(0x5006);
                }
            case BattleString.AlramLastTurn:
                {
                    return StringTableManager.GetStringAtValue(0x5020);
                }
            case BattleString.CantAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x5048);
                }
            case BattleString.CantAutoPlayInSubMissionDungeon:
                {
                    return StringTableManager.GetStringAtValue(0x5049);
                }
            case BattleString.OnlyAutoPlayInPVP:
                {
                    return StringTableManager.GetStringAtValue(0x5050);
                }
            case BattleString.CantMenuButtonsInTutorialMap:
                {
                    return StringTableManager.GetStringAtValue(0x5051);
                }
            case BattleString.CantTopMenuButtonOnLordSkill:
                {
                    return StringTableManager.GetStringAtValue(0x5052);
                }
            case BattleString.CantLordSkillOnAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x5053);
                }
            case BattleString.ReserveLordSkillOnAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x5071);
                }
            case BattleString.CancelLordSkillOnAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x5072);
                }
            case BattleString.ReserveTagCharacter:
                {
                    return StringTableManager.GetStringAtValue(0x5073);
                }
            case BattleString.CancelReserveTagCharacter:
                {
                    return StringTableManager.GetStringAtValue(0x5074);
                }
            case BattleString.RevivalCharacter:
                {
                    return StringTableManager.GetStringAtValue(0x5075);
                }
            case BattleString.TurnOverMissionFail:
                {
                    return StringTableManager.GetStringAtValue(0x5095);
                }
            case BattleString.ChangePreSpawnCharacter:
                {
                    return StringTableManager.GetStringAtValue(0x5096);
                }
            case BattleString.ChangeMercenaryAfterEndTurn:
                {
                    return StringTableManager.GetStringAtValue(0x5097);
                }
            case BattleString.CannotUsePortalTileBlock:
                {
                    return StringTableManager.GetStringAtValue(0x5098);
                }
            case BattleString.CannotUsePortalLinkedBlock:
                {
                    return StringTableManager.GetStringAtValue(0x5099);
                }
            case BattleString.CancelMercenaryPreCharacterRespawn:
                {
                    return StringTableManager.GetStringAtValue(0x5100);
                }
            case BattleString.TutorialSkipContents:
                {
                    return StringTableManager.GetStringAtValue(0x9463);
                }
            case BattleString.TutorialButtonTitle:
                {
                    return StringTableManager.GetStringAtValue(0x9462);
                }
            case BattleString.TutorialDetailBox:
                {
                    return StringTableManager.GetStringAtValue(0x9309);
                }
            case BattleString.NoTileLordCharacterSpawnTile:
                {
                    return StringTableManager.GetStringAtValue(0x5139);
                }
            case BattleString.TurnOverMissionAllAlive:
                {
                    return StringTableManager.GetStringAtValue(0x2364);
                }
            case BattleString.TurnOverMissionOneAlive:
                {
                    return StringTableManager.GetStringAtValue(0x2365);
                }
            case BattleString.ReserveGuildSkillOnAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x16313);
                }
            case BattleString.CancelGuildSkillOnAutoPlay:
                {
                    return StringTableManager.GetStringAtValue(0x16314);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Maps each message box kind to the id of its text. Kinds not listed return an empty string
    /// without a lookup.
    /// </summary>
    public static string GetString(MessageBoxType kind)
    {
        switch (kind)
        {
            case MessageBoxType.Cost:
                {
                    return StringTableManager.GetStringAtValue(0x5007);
                }
            case MessageBoxType.Gold:
                {
                    return StringTableManager.GetStringAtValue(0x5008);
                }
            case MessageBoxType.Cash:
                {
                    return StringTableManager.GetStringAtValue(0x5009);
                }
            case MessageBoxType.ChargeStamina:
                {
                    return StringTableManager.GetStringAtValue(0x5010);
                }
            case MessageBoxType.Quit:
                {
                    return StringTableManager.GetStringAtValue(0x5011);
                }
            case MessageBoxType.AttackTeam:
                {
                    return StringTableManager.GetStringAtValue(0x5012);
                }
            case MessageBoxType.Sell:
                {
                    return StringTableManager.GetStringAtValue(0x5013);
                }
            case MessageBoxType.RevivalItemMessage:
                {
                    return StringTableManager.GetStringAtValue(0x5110);
                }
            case MessageBoxType.GiveUp:
                {
                    return StringTableManager.GetStringAtValue(0x5015);
                }
            case MessageBoxType.PVPConfirmComposeTeam:
                {
                    return StringTableManager.GetStringAtValue(0x7253);
                }
            case MessageBoxType.PVPNotRegistered:
                {
                    return StringTableManager.GetStringAtValue(0x5054);
                }
            case MessageBoxType.PVPTeam:
                {
                    return StringTableManager.GetStringAtValue(0x5055);
                }
            case MessageBoxType.ChargePVPStamina:
                {
                    return StringTableManager.GetStringAtValue(0x5056);
                }
            case MessageBoxType.PVPConfirmResetMatching:
                {
                    return StringTableManager.GetStringAtValue(0x10011);
                }
            case MessageBoxType.PVPConfirmRevenge:
                {
                    return StringTableManager.GetStringAtValue(0x5057);
                }
            case MessageBoxType.TutorialRegion:
                {
                    return StringTableManager.GetStringAtValue(0x5058);
                }
            case MessageBoxType.ConfirmApplyGameSnapShot:
                {
                    return StringTableManager.GetStringAtValue(0x5059);
                }
            case MessageBoxType.ConfirmApplyGameSnapShotForPVP:
                {
                    return StringTableManager.GetStringAtValue(0x5126);
                }
            case MessageBoxType.PVPHasBeenDefeated:
                {
                    return StringTableManager.GetStringAtValue(0x5127);
                }
            case MessageBoxType.ConfirmDeleteMyDungeonBoardContent:
                {
                    return StringTableManager.GetStringAtValue(0x5060);
                }
            case MessageBoxType.UseStaminaPotion:
                {
                    return StringTableManager.GetStringAtValue(0x5061);
                }
            case MessageBoxType.SetLordSkill:
                {
                    return StringTableManager.GetStringAtValue(0x5062);
                }
            case MessageBoxType.SetLordAttackSkill:
                {
                    return StringTableManager.GetStringAtValue(0x5063);
                }
            case MessageBoxType.UsePVPStaminaPotion:
                {
                    return StringTableManager.GetStringAtValue(0x5077);
                }
            case MessageBoxType.BoardContentReported:
                {
                    return StringTableManager.GetStringAtValue(0x5078);
                }
            case MessageBoxType.DimensionTeamNotPlayable:
                {
                    return StringTableManager.GetStringAtValue(0x5079);
                }
            case MessageBoxType.DimensionConfirmRestart:
                {
                    return StringTableManager.GetStringAtValue(0x5080);
                }
            case MessageBoxType.DimensionConfirmReMatching:
                {
                    return StringTableManager.GetStringAtValue(0x5081);
                }
            case MessageBoxType.DimensionConfirmGiveUp:
                {
                    return StringTableManager.GetStringAtValue(0x5082);
                }
            case MessageBoxType.PVPConfirmGiveUP:
                {
                    return StringTableManager.GetStringAtValue(0x5083);
                }
            case MessageBoxType.ReChargeStaminaInTopMenu:
                {
                    return StringTableManager.GetStringAtValue(0x6947);
                }
            case MessageBoxType.ReChargePVPStaminaInTopMenu:
                {
                    return StringTableManager.GetStringAtValue(0x6948);
                }
            case MessageBoxType.FullStamina:
                {
                    return StringTableManager.GetStringAtValue(0x6949);
                }
            case MessageBoxType.FullPVPStamina:
                {
                    return StringTableManager.GetStringAtValue(0x6952);
                }
            case MessageBoxType.TutorialSkipContents:
                {
                    return StringTableManager.GetStringAtValue(0x9461);
                }
            case MessageBoxType.TutorialButtonTitle:
                {
                    return StringTableManager.GetStringAtValue(0x9460);
                }
            case MessageBoxType.PackageShopCloseConfirm:
                {
                    return StringTableManager.GetStringAtValue(0x2111);
                }
            case MessageBoxType.PackageShopCloseShowAgainInLobby:
                {
                    return StringTableManager.GetStringAtValue(0x2155);
                }
            case MessageBoxType.PackageShopBuyMonthlyDeliveryComplete:
                {
                    return StringTableManager.GetStringAtValue(0x2112);
                }
            case MessageBoxType.PackageShopMonthlyDeliveryAlreadyApplied:
                {
                    return StringTableManager.GetStringAtValue(0x2113);
                }
            case MessageBoxType.ChangeServerNode:
                {
                    return StringTableManager.GetStringAtValue(0x2276);
                }
            case MessageBoxType.PotentialRestore:
                {
                    return StringTableManager.GetStringAtValue(0x2354);
                }
            case MessageBoxType.GuildRaidGiveUp:
                {
                    return StringTableManager.GetStringAtValue(0x16318);
                }
            case MessageBoxType.ConfirmApplyGameSnapShotForDefense:
                {
                    return StringTableManager.GetStringAtValue(0x13069);
                }
            case MessageBoxType.DefenseQuitMessage:
                {
                    return StringTableManager.GetStringAtValue(0x13109);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Unlike most mappers here, the default case still performs a lookup, so an unlisted sort type
    /// shows table text rather than nothing. None has its own id, separate from the default.
    /// </summary>
    public static string GetString(InventoryCreatureSortType type)
    {
        switch (type)
        {
            case InventoryCreatureSortType.Grade:
                {
                    return StringTableManager.GetStringAtValue(0x6001);
                }
            case InventoryCreatureSortType.Level:
                {
                    return StringTableManager.GetStringAtValue(0x6002);
                }
            case InventoryCreatureSortType.Name:
                {
                    return StringTableManager.GetStringAtValue(0x6003);
                }
            case InventoryCreatureSortType.JobType:
                {
                    return StringTableManager.GetStringAtValue(0x6004);
                }
            case InventoryCreatureSortType.Time:
                {
                    return StringTableManager.GetStringAtValue(0x6005);
                }
            case InventoryCreatureSortType.None:
                {
                    return StringTableManager.GetStringAtValue(0x6006);
                }
            default:
                {
                    return StringTableManager.GetStringAtValue(0x6014);
                }
        }
    }

    /// <summary>
    /// isGuild changes only the Add case. Every other sort type returns the same text whether or
    /// not it is for a guild.
    /// </summary>
    public static string GetString(FriendSortType type, bool isGuild = false)
    {
        switch (type)
        {
            case FriendSortType.Add:
                {
                    // With isGuild set to true, Add reads the guild id. Otherwise it reads the
                    // friend id.
                    return isGuild == true ? StringTableManager.GetStringAtValue(0x16069) : StringTableManager.GetStringAtValue(0x2185);
                }
            case FriendSortType.DecreaseGrade:
                {
                    return StringTableManager.GetStringAtValue(0x2181);
                }
            case FriendSortType.IncreaseGrade:
                {
                    return StringTableManager.GetStringAtValue(0x2182);
                }
            case FriendSortType.LastLoginTime:
                {
                    return StringTableManager.GetStringAtValue(0x2184);
                }
            case FriendSortType.Name:
                {
                    return StringTableManager.GetStringAtValue(0x6003);
                }
            case FriendSortType.Rock:
                {
                    return StringTableManager.GetStringAtValue(0x6858);
                }
            case FriendSortType.Scissor:
                {
                    return StringTableManager.GetStringAtValue(0x6859);
                }
            case FriendSortType.Paper:
                {
                    return StringTableManager.GetStringAtValue(0x6860);
                }
            case FriendSortType.Power:
                {
                    // Delegates to the UIText overload rather than reading a numeric id directly.
                    return StringTableManager.GetString(UIText.CommonPowerPoint);
                }
            case FriendSortType.GuildRaidRecommend:
                {
                    return StringTableManager.GetStringAtValue(0x23009);
                }
            default:
                {
                    break;
                }
        }

        // Reached only from the default case, through its break, so an unlisted sort type gives an
        // empty string.
        return string.Empty;
    }

    /// <summary>
    /// Only Time is mapped. Every other guild sort type gives an empty string.
    /// </summary>
    public static string GetString(GuildSortType type)
    {
        switch (type)
        {
            case GuildSortType.Time:
                {
                    return StringTableManager.GetStringAtValue(0x16076);
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Grade reuses the id that FriendSortType.DecreaseGrade uses, so both labels change together.
    /// </summary>
    public static string GetString(EquipmentNormalDictionarySortType type)
    {
        switch (type)
        {
            case EquipmentNormalDictionarySortType.Quality:
                {
                    return StringTableManager.GetStringAtValue(0x4029);
                }
            case EquipmentNormalDictionarySortType.Grade:
                {
                    return StringTableManager.GetStringAtValue(0x2181);
                }
            case EquipmentNormalDictionarySortType.Kind:
                {
                    return StringTableManager.GetStringAtValue(0x4030);
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// LowGrade and HighGrade reuse the ids of FriendSortType.IncreaseGrade and DecreaseGrade
    /// respectively.
    /// </summary>
    public static string GetString(EquipmentSetDictionarySortType type)
    {
        switch (type)
        {
            case EquipmentSetDictionarySortType.LowGrade:
                {
                    return StringTableManager.GetStringAtValue(0x2182);
                }
            case EquipmentSetDictionarySortType.HighGrade:
                {
                    return StringTableManager.GetStringAtValue(0x2181);
                }
            case EquipmentSetDictionarySortType.LowName:
                {
                    return StringTableManager.GetStringAtValue(0x4033);
                }
            case EquipmentSetDictionarySortType.Time:
                {
                    return StringTableManager.GetStringAtValue(0x4028);
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Grade, Time and None share their ids with the creature sort labels. DataID, Quality and
    /// Enchant have ids of their own.
    /// </summary>
    public static string GetString(InventoryEquipSortType type)
    {
        switch (type)
        {
            case InventoryEquipSortType.Grade:
                {
                    return StringTableManager.GetStringAtValue(0x6001);
                }
            case InventoryEquipSortType.DataID:
                {
                    return StringTableManager.GetStringAtValue(0x6007);
                }
            case InventoryEquipSortType.Time:
                {
                    return StringTableManager.GetStringAtValue(0x6005);
                }
            case InventoryEquipSortType.None:
                {
                    return StringTableManager.GetStringAtValue(0x6006);
                }
            case InventoryEquipSortType.Quality:
                {
                    return StringTableManager.GetStringAtValue(0x6866);
                }
            case InventoryEquipSortType.Enchant:
                {
                    return StringTableManager.GetStringAtValue(0x6097);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Time, Level, Name, JobType and None share ids with the creature sort labels. Unlisted values
    /// give an empty string.
    /// </summary>
    public static string GetString(InventoryMonsterSortType type)
    {
        switch (type)
        {
            case InventoryMonsterSortType.Time:
                {
                    return StringTableManager.GetStringAtValue(0x6005);
                }
            case InventoryMonsterSortType.Utilization:
                {
                    return StringTableManager.GetStringAtValue(0x6008);
                }
            case InventoryMonsterSortType.Level:
                {
                    return StringTableManager.GetStringAtValue(0x6002);
                }
            case InventoryMonsterSortType.Name:
                {
                    return StringTableManager.GetStringAtValue(0x6003);
                }
            case InventoryMonsterSortType.JobType:
                {
                    return StringTableManager.GetStringAtValue(0x6004);
                }
            case InventoryMonsterSortType.None:
                {
                    return StringTableManager.GetStringAtValue(0x6006);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Unlisted moving types fall to a default id rather than an empty string. SuddenDeath is the
    /// only case that does not read the table.
    /// </summary>
    public static string GetString(MovingType type)
    {
        switch (type)
        {
            case MovingType.Plain:
                {
                    return StringTableManager.GetStringAtValue(0x1004);
                }
            case MovingType.Water:
                {
                    return StringTableManager.GetStringAtValue(0x1005);
                }
            case MovingType.Swamp:
                {
                    return StringTableManager.GetStringAtValue(0x1006);
                }
            case MovingType.Glacier:
                {
                    return StringTableManager.GetStringAtValue(0x1007);
                }
            case MovingType.Thornbush:
                {
                    return StringTableManager.GetStringAtValue(0x1008);
                }
            case MovingType.Lava:
                {
                    return StringTableManager.GetStringAtValue(0x1009);
                }
            case MovingType.Poison:
                {
                    return StringTableManager.GetStringAtValue(0x1010);
                }
            case MovingType.Sky:
                {
                    return StringTableManager.GetStringAtValue(0x1011);
                }
            case MovingType.SuddenDeath:
                {
                    // This literal is returned as is for every language, because it bypasses both
                    // the table and culturizing.
                    return "즉사";
                }
            default:
                {
                    return StringTableManager.GetStringAtValue(0x1012);
                }
        }
    }

    /// <summary>
    /// Only Damage has text. Other values give an empty string.
    /// </summary>
    public static string GetString(MovingTypeStringType type)
    {
        switch (type)
        {
            case MovingTypeStringType.Damage:
                {
                    return StringTableManager.GetStringAtValue(0x1013);
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Joins the two texts with nothing between them. If the second part has no text, the result is
    /// the moving type's text alone. For Damage it is the moving type's text followed by the Damage
    /// text.
    /// </summary>
    public static string GetString(MovingType type, MovingTypeStringType stringType)
    {
        var movingTypeString = StringTableManager.GetString(type);
        var movingTypeStringType = StringTableManager.GetString(stringType);
        return string.Format("{0}{1}", movingTypeString, movingTypeStringType);
    }

    /// <summary>
    /// The ids are not in enum order, so each case has to be checked on its own when the enum
    /// changes.
    /// </summary>
    public static string GetString(LordActiveSkillIndex type)
    {
        switch (type)
        {
            case LordActiveSkillIndex.Ifrit:
                {
                    return StringTableManager.GetStringAtValue(0x3064);
                }
            case LordActiveSkillIndex.Angel:
                {
                    return StringTableManager.GetStringAtValue(0x3065);
                }
            case LordActiveSkillIndex.Ares:
                {
                    return StringTableManager.GetStringAtValue(0x3063);
                }
            case LordActiveSkillIndex.Athena:
                {
                    return StringTableManager.GetStringAtValue(0x3062);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Maps each lord skill target to its id. Unlisted values reach the final empty return through
    /// break.
    /// </summary>
    public static string GetString(LordSkillTartgetType type)
    {
        switch (type)
        {
            case LordSkillTartgetType.All:
                {
                    return StringTableManager.GetStringAtValue(0x5025);
                }
            case LordSkillTartgetType.Enemy_All:
                {
                    return StringTableManager.GetStringAtValue(0x5026);
                }
            case LordSkillTartgetType.Enemy:
                {
                    return StringTableManager.GetStringAtValue(0x5027);
                }
            case LordSkillTartgetType.Party:
                {
                    return StringTableManager.GetStringAtValue(0x5028);
                }
            case LordSkillTartgetType.Party_All:
                {
                    return StringTableManager.GetStringAtValue(0x5029);
                }
            case LordSkillTartgetType.Cell:
                {
                    return StringTableManager.GetStringAtValue(0x5030);
                }
            case LordSkillTartgetType.Cell4:
                {
                    return StringTableManager.GetStringAtValue(0x5031);
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Only 1 to 10 have their own ids. Zero, negatives and anything above 10 all share the default
    /// id, so they show the same text.
    /// </summary>
    public static string NumberToRoma(int num)
    {
        switch (num)
        {
            case 1:
                {
                    return StringTableManager.GetStringAtValue(0x5032);
                }
            case 2:
                {
                    return StringTableManager.GetStringAtValue(0x5033);
                }
            case 3:
                {
                    return StringTableManager.GetStringAtValue(0x5034);
                }
            case 4:
                {
                    return StringTableManager.GetStringAtValue(0x5035);
                }
            case 5:
                {
                    return StringTableManager.GetStringAtValue(0x5036);
                }
            case 6:
                {
                    return StringTableManager.GetStringAtValue(0x5037);
                }
            case 7:
                {
                    return StringTableManager.GetStringAtValue(0x5038);
                }
            case 8:
                {
                    return StringTableManager.GetStringAtValue(0x5039);
                }
            case 9:
                {
                    return StringTableManager.GetStringAtValue(0x5040);
                }
            case 10:
                {
                    return StringTableManager.GetStringAtValue(0x5041);
                }
            default:
                {
                    return StringTableManager.GetStringAtValue(0x5042);
                }
        }
    }

    /// <summary>
    /// Although this is an instance method, it reads the singleton's rows, not this object's. It
    /// returns the first row whose id equals the argument, without culturizing, and an empty string
    /// when no row matches.
    /// </summary>
    public string GetDataId(int id)
    {
        foreach (StringTable stringTable in StringTableManager.instance.data)
        {
            if (stringTable.id.Equals(id) == true)
            {
                return stringTable.text;
            }
        }

        return string.Empty;
    }

/// <summary>
/// Compares values by their string form, so an int field holding 42 matches the argument 42, and a
/// string field holding "42" matches it too. Rows are scanned in order, the first match is
/// returned, and the result is null when nothing matches. Each call costs a full pass in the worst
/// case.
/// </summary>
public static StringTable GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < StringTableManager.instance.data.Length; i++)
        {
            object newValue = StringTableManager.instance.data[i].GetValueAtIndex(fieldNo);
            if (newValue.ToString().Equals(value.ToString()) == true)
            {
                return StringTableManager.instance.data[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Each region id listed maps to one fixed row id. The row's text is read straight from
    /// GetDataWithValue, without the static map and without culturizing. Region ids not listed
    /// return an empty string.
    /// </summary>
    public static string GetExpeditionWorkComment(int regionID)
    {
        switch (regionID)
        {
            case 0x101:
                {
                    var stringTable = GetDataWithValue(0, 0x8001);
                    return stringTable.text;
                }
            case 0x102:
                {
                    var stringTable = GetDataWithValue(0, 0x8030);
                    return stringTable.text;
                }
            case 0x103:
                {
                    var stringTable = GetDataWithValue(0, 0x8060);
                    return stringTable.text;
                }
            case 0x104:
                {
                    var stringTable = GetDataWithValue(0, 0x8090);
                    return stringTable.text;
                }
            case 0x105:
                {
                    var stringTable = GetDataWithValue(0, 0x8120);
                    return stringTable.text;
                }
            case 0x106:
                {
                    var stringTable = GetDataWithValue(0, 0x8150);
                    return stringTable.text;
                }
            case 0x107:
                {
                    var stringTable = GetDataWithValue(0, 0x8180);
                    return stringTable.text;
                }
            case 0x108:
                {
                    var stringTable = GetDataWithValue(0, 0x8210);
                    return stringTable.text;
                }
            case 0x109:
                {
                    var stringTable = GetDataWithValue(0, 0x8240);
                    return stringTable.text;
                }
            case 0x110:
                {
                    var stringTable = GetDataWithValue(0, 0x8270);
                    return stringTable.text;
                }
            case 0x111:
                {
                    var stringTable = GetDataWithValue(0, 0x8300);
                    return stringTable.text;
                }
            default:
                {
                    break;
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Null rows are skipped rather than compared. The result is -1 when no row matches, and
    /// GetDataAtIndex turns that -1 into null.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        StringTable[] dataUnit = StringTableManager.instance.data;

        for (int i = 0; i < dataUnit.Length; i++)
        {
            if (dataUnit[i] == null)
            {
                continue;
            }

            object newValue = dataUnit[i].GetValueAtIndex(fieldNo);
            if (newValue.ToString().Equals(value.ToString()) == true)
            {
                return i;
            }
        }

        return -1;
    }

    public static StringTable GetDataAtIndex(int index)
    {
        // The bounds check is what lets GetStringAtValue pass a stored position or -1 without
        // checking it first.
        if (index >= 0 && index < StringTableManager.instance.data.Length)
        {
            return StringTableManager.instance.data[index];
        }
        return null;
    }

    /// <summary>
    /// Fills tipDescs once. If the list already holds entries it returns at once, so repeated calls
    /// do not add duplicates.
    /// </summary>
    public void CreateTipDesce()
    {
        if (this.tipDescs.Count > 0)
        {
            return;
        }

        // First range: up to 99 candidate ids, each looked up with a full scan. Missing ids are
        // skipped, so the list holds only rows that exist, in increasing i order.
        for (int i = 1; i <= 99; ++i)
        {
            // D3 pads i to three digits: i = 1 gives "9001" and i = 42 gives "9042". The value
            // converted from that text is the field-0 key that is searched.
            string id = string.Format("9{0:D3}", i);
            int hexValue = DataFunc.ConvertHexU32(id);
            StringTable data = StringTableManager.GetDataWithValue(0, hexValue);
            if (data == null)
            {
                continue;
            }
            this.tipDescs.Add(data.text);
        }

        // Second range, appended after the first: i = 5 gives "24005" and i = 999 gives "24999".
        // The two loops together make up to 1098 full scans of the table, so this runs only at
        // load time.
        for (int i = 1; i <= 999; ++i)
        {
            string id = string.Format("24{0:D3}", i);
            int hexValue = DataFunc.ConvertHexU32(id);
            StringTable data = StringTableManager.GetDataWithValue(0, hexValue);
            if (data == null)
            {
                continue;
            }
            this.tipDescs.Add(data.text);
        }
    }

    /// <summary>
    /// Created empty in the constructor and filled by CreateTipDesce right after the singleton
    /// loads.
    /// </summary>
    private List<string> tipDescs;
    #endregion

    #region Create Instance
    /// <summary>
    /// Cleared by OnUnload, so the next access to instance loads the table again.
    /// </summary>
    private static StringTableManager _instance = null;

    /// <summary>
    /// Every access goes through LoadInstance, so the first read after a clear can trigger an asset
    /// bundle load.
    /// </summary>
    public static StringTableManager instance
    {
        get
        {
            return StringTableManager.LoadInstance();
        }
    }

    /// <summary>
    /// Loads the table for the configured language and, when that returns null, the Korean table.
    /// Only a newly created instance gets the event hook and its tip list. A second call with the
    /// singleton already set just returns it.
    /// </summary>
    private static StringTableManager LoadInstance()
    {
        if (StringTableManager._instance == null)
        {
            // The language is read at load time, so after OnUnload clears the singleton, the next
            // load follows whatever GameConfig.instance.language holds then.
            StringTableManager._instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (StringTableManager._instance == null)
            {
                // 빈 곳이 있으면 한국어로 대체한다.
                StringTableManager._instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            }

            // If neither load succeeded, no handler is attached and _instance stays null, so the
            // next access tries again.
            if (StringTableManager._instance != null)
            {
                // 언어 변경 시 Unload가 구현됨으로 적당한 메모리 관리가 가능해진다.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
                // Tips are built right after the hook is added, so they come from the rows of the
                // language just loaded.
                _instance.CreateTipDesce();
            }
        }

        return StringTableManager._instance;
    }

    /// <summary>
    /// Korean uses the base name "stringtable". Any other language appends its enum name, so a
    /// value named X gives "stringtableX". LoadInstance treats a null result as that language's
    /// table being unavailable.
    /// </summary>
    private static StringTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string fileName = language == VALRITOLanguage.Korean ? "stringtable" : "stringtable" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName, false);

        return ResourceManager.LoadResourceFromAssetBundle<StringTableManager>(assetBundlePath, fileName, false, false);
    }

    /// <summary>
    /// Handler for the language-update event. It detaches itself so a dropped instance is not
    /// called again, clears the singleton and the id map, asks Unity to unload unused assets, and
    /// then loads a fresh instance at once.
    /// </summary>
    private void OnUnload()
    {
        if (StringTableManager._instance != null)
        {
            // 언어 변경 시 Unload가 구현됨으로 적당한 메모리 관리가 가능해진다.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

            StringTableManager._instance = null;
            // The map's positions belong to the rows being dropped, so it must be cleared together
            // with the instance.
            StringTableManager.cacheTable = null;

            // Runs after the static references are cleared, so the old table asset is no longer
            // referenced from this class when Unity looks for unused assets.
            Resources.UnloadUnusedAssets();
        }

        // 다음을 위해 다시 로드
        StringTableManager.LoadInstance();
    }
    #endregion
    /// <summary>
    /// Shared across instances, and reset when the table is reloaded. It is also rebuilt when the
    /// row count changes.
    /// </summary>
    private static Dictionary<int, int> cacheTable = null;

    /// <summary>
    /// Starts with no rows and an empty tip list, so CreateTipDesce passes its early-return check
    /// on the first call and fills the list.
    /// </summary>
    public StringTableManager()
    {
        this._data = new StringTable[0];
        this.tipDescs = new List<string>();
    }
}
