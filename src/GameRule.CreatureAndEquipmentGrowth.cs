/*
 * Holds static and instance rules for the growth menus: which currency fills each slot of a menu's
 * top bar, which window a menu opens, and whether creatures and equipment may be upgraded,
 * composed, smelted, transcended or worn. Most checks look up an inventory entry by instance id
 * through a singleton manager, then test it against rows from static data tables. When an `out
 * string` message is offered, it holds a localized reason only on failure and stays empty
 * otherwise. The experience helpers chain together: the predicted compose value adds up the
 * per-ingredient experience and then scales the sum by one success multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : MonoBehaviour {
    /// <summary>
    /// Maps a menu and a slot index to the currency shown in that slot. Visit mode always yields
    /// None. Many menus share the same four-slot row, but menus, slots and indexes with no case
    /// fall through to the final None.
    /// </summary>
    static public RewardType GetCostTypeInMenuAtIndex(MenuType menuType, int index) {
        // While visiting another player's content, every slot reports None, so no currency is
        // shown no matter which menu is open.
        if (GUIManager.instance.visitMode != VisitMode.None)
            return RewardType.None;

        // Each inner switch covers indexes 0 to 3, or 0 to 2 for the gold shop tabs and the guild
        // shop. An index outside these leaves the inner switch, breaks out of the outer one and
        // reaches the final None.
        switch (menuType) {
            case MenuType.Lobby:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.FriendshipPoint;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.PVPLobby:
                switch (index) {
                    case 0: return RewardType.PVPStaminaPotion;
                    case 1: return RewardType.DimensionStaminaPoint;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.WorldMap:
            case MenuType.DailyDungeon:
            case MenuType.InfinityDungeon:
            case MenuType.DungeonList:
            case MenuType.DefenseList:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.GoldShopTab1:
            case MenuType.GoldShopTab2:
                switch (index) {
                    case 0: return RewardType.DefenseCoin1;
                    case 1: return RewardType.DefenseCoin2;
                    case 2: return RewardType.DefenseCoin3;
                }
            break;
            case MenuType.GuildRaid:
                switch (index) {
                    case 0: return RewardType.SoulStone;
                    case 1: return RewardType.SoulGearChangePiece;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            // On the detail-info menus only the last slot can carry a currency. The first three
            // slots return None on purpose, so callers can treat None as an empty slot.
            case MenuType.DungeonNormalDetailInfo:
                switch (index) {
                    case 0: return RewardType.None;
                    case 1: return RewardType.None;
                    case 2: return RewardType.None;
                    case 3: return RewardType.Stamina;
                }
            break;
            case MenuType.GuildRaidDetailInfo:
                switch (index) {
                    case 0: return RewardType.None;
                    case 1: return RewardType.None;
                    case 2: return RewardType.None;
                    case 3: return RewardType.None;
                }
                break;
            case MenuType.DefenseDetailInfo:
                switch (index) {
                    case 0: return RewardType.None;
                    case 1: return RewardType.None;
                    case 2: return RewardType.None;
                    case 3: return RewardType.Stamina;
                }
            break;
            case MenuType.DimensionList:
            case MenuType.DiemnsionResult:
                switch (index) {
                    case 0: return RewardType.DimensionStaminaPoint;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.DimensionDetailInfo:
                switch (index) {
                    case 0: return RewardType.None;
                    case 1: return RewardType.None;
                    case 2: return RewardType.None;
                    case 3: return RewardType.RedRuby;
                }
                break;
            case MenuType.PVPMain:
            case MenuType.PVPHistory:
			case MenuType.PVPViewReward:
            case MenuType.PVPGetReward:
                switch (index) {
                    case 0: return RewardType.PVPStaminaPotion;
                    case 1: return RewardType.HonorCoin;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.PVPHonorShop:
                switch (index) {
                    case 0: return RewardType.PVPStaminaPotion;
                    case 1: return RewardType.HonorCoin;
                    case 2: return RewardType.Stamina;
                    case 3: return RewardType.None;
                }
            break;
            case MenuType.ExpeditionMain:
            case MenuType.ExpeditionOrganizer:
                switch (index) {
                    case 0: return RewardType.Coin;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.SubScenarioMenu:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.FriendMenu:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.FriendshipPoint;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.LordMenu:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.HeroMenu:
                switch (index) {
                    case 0: return RewardType.PerpectGene;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.EquipmentMenu:
            case MenuType.EquipmentGradeUp:
            case MenuType.EquipmentSmelt:
            case MenuType.EquipmentOptionChange:
            case MenuType.SmeltMaterialChange:
            case MenuType.EquipmentDictionary:
            case MenuType.EquipmentDictionaryJP:
            case MenuType.EquipmentDisAssemble:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.EquipmentDivert:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.CosutemGUI:
                switch (index) {
                    case 0: return RewardType.Coin;
                    case 1: return RewardType.FriendshipPoint;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
                case MenuType.Shop:
                switch (index) {
                    case 0: return RewardType.Coin;
                    case 1: return RewardType.FriendshipPoint;
                    case 2: return RewardType.Stamina;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.Laboratory:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.AchievementMenu:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.InventoryAttackTeam:
                switch (index) {
                    case 0: return RewardType.None;
                    case 1: return RewardType.None;
                    case 2: return RewardType.None;
                    case 3: return RewardType.None;
                }
            break;
            case MenuType.InventoryCreature:
            case MenuType.InventoryMonster:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.GrowStrongWayMenu:
                switch (index) {
                    case 0: return RewardType.PerpectGene;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            case MenuType.GuildManager:
            case MenuType.GuildLobby:
            case MenuType.GuildNoMember:
                switch (index) {
                    case 0: return RewardType.Stamina;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
            // The coin event shop returns None in its fourth slot. The guild shop has no fourth
            // case at all, so index 3 there also ends as None, through the fall-through path.
            case MenuType.CoinEventShop:
                switch (index) {
                    case 0: return RewardType.CoinEvent;
                    case 1: return RewardType.ManaStone;
                    case 2: return RewardType.RedRuby;
                    case 3: return RewardType.None;
                }
            break;
            case MenuType.GuildShop:
                switch (index) {
                    case 0: return RewardType.SoulStone;
                    case 1: return RewardType.SoulGearChangePiece;
                    case 2: return RewardType.RedRuby;
                }
            break;
                case MenuType.SoulGear:
                switch (index) {
                    case 0: return RewardType.SoulGearChange;
                    case 1: return RewardType.SoulStone;
                    case 2: return RewardType.Gold;
                    case 3: return RewardType.RedRuby;
                }
            break;
        }

        // Reached for menus without a case, for indexes with no case, and after the visit-mode
        // check has been passed.
        return RewardType.None;
    }

    /// <summary>
    /// Translates a menu type into the window that hosts it. Several menus share one window; for
    /// example, all four equipment sub-menus give EquipmentMenu, and the dungeon, guild raid and
    /// dimension detail menus all give DungeonInfo. Any menu not listed gives WindowType.None.
    /// </summary>
    static public WindowType GetWindowTypeAsMenuType(MenuType menuType) {
        switch (menuType) {
            case MenuType.Lobby: return WindowType.MainLobby;
            case MenuType.WorldMap: return WindowType.DungeonWorldMap;
            case MenuType.DailyDungeon: return WindowType.DungeonWorldMap;
            case MenuType.DungeonList: return WindowType.DungeonList;
            case MenuType.DefenseList: return WindowType.DefenseList;
            case MenuType.GoldShopTab1: return WindowType.GoldShop;
            case MenuType.GoldShopTab2: return WindowType.GoldShop;
            case MenuType.DefenseDetailInfo: return WindowType.DungeonInfo;
            case MenuType.GuildNoMember: return WindowType.GuildNoMemberGUI;
            case MenuType.GuildLobby: return WindowType.GuildLobbyGUI;
            case MenuType.GuildRaid: return WindowType.DungeonList;
            case MenuType.GuildRaidDetailInfo: return WindowType.DungeonInfo;
            case MenuType.InfinityDungeon: return WindowType.DungeonList;
            case MenuType.DungeonNormalDetailInfo: return WindowType.DungeonInfo;
            case MenuType.DungeonScenarioDetailInfo: return WindowType.DungeonInfo;
            case MenuType.PVPLobby: return WindowType.PVPLobby;
            case MenuType.PVPMain: return WindowType.PVP;
            case MenuType.PVPGetReward: return WindowType.PVP;
            case MenuType.PVPHonorShop: return WindowType.ContentsShop;
            case MenuType.CoinEventShop: return WindowType.EventCoinShop;
            case MenuType.ExpeditionMain: return WindowType.Expedetion;
            case MenuType.ExpeditionOrganizer: return WindowType.ExpedetionOrganizer;
            case MenuType.ExpeditionReward: return WindowType.ExpedetionReward;
            case MenuType.SubScenarioMenu: return WindowType.SubScenario;
            case MenuType.FriendMenu: return WindowType.FriendInfo;
            case MenuType.LordMenu: return WindowType.LordMenu;
            case MenuType.HeroMenu: return WindowType.HeroInfo;
            case MenuType.SmeltMaterialChange: return WindowType.SmeltMaterialChange;
            case MenuType.EquipmentMenu:
            case MenuType.EquipmentGradeUp:
            case MenuType.EquipmentSmelt:
            case MenuType.EquipmentOptionChange: return WindowType.EquipmentMenu;
            case MenuType.EquipmentDictionary: return WindowType.EquipmentDictionary;
            case MenuType.EquipmentDictionaryJP: return WindowType.EquipmentDictionaryJP;
            case MenuType.EquipmentDivert: return WindowType.EquipmentDivert;
            case MenuType.EquipmentJPDivert: return WindowType.EquipmentJPDivert;
            case MenuType.EquipmentJPDivertInven: return WindowType.EquipmentJPDivertInven;
            case MenuType.AchievementMenu: return WindowType.Achievement;
            case MenuType.CosutemGUI: return WindowType.Shop;
            case MenuType.Shop: return WindowType.Shop;
            case MenuType.Laboratory: return WindowType.LaboratoryGUI;
            case MenuType.DimensionList: return WindowType.DungeonList;
            case MenuType.DimensionDetailInfo: return WindowType.DungeonInfo;
            case MenuType.InventoryCreature: return WindowType.InventoryCreature;
            case MenuType.InventoryAttackTeam: return WindowType.InventoryAttackTeam;
            case MenuType.InventoryMonster: return WindowType.InventoryMonster;
            case MenuType.GrowStrongWayMenu: return WindowType.GrowStrongPopupGUI;
            case MenuType.GuildShop: return WindowType.GuildShop;
            case MenuType.SoulGear: return WindowType.SoulGearGUI;
            case MenuType.EventBingo: return WindowType.EventBingo;
            default: return WindowType.None;
        }
    }

    /// <summary>
    /// Reports whether the creature with this instance id can be upgraded. The only condition
    /// tested is that the creature exists in the inventory, so a missing id is the only way to get
    /// false.
    /// </summary>
    static public bool CanCreatureUpgrade(
        long instanceId, bool needDisableMessage, out string disableMessage) {
        // The out message starts empty and is filled only when the caller asks for it, so callers
        // that only need the bool skip the string table lookup.
        disableMessage = string.Empty;

        InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(instanceId);
        if (inventoryCreatureData == null) {
            if (needDisableMessage) {
                disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// A creature can receive experience from composing only if it exists and its level differs
    /// from the level cap for its rebirth count.
    /// </summary>
    static public bool CanCreatureComposeEXP(
        long instanceId, bool needDisableMessage, out string disableMessage) {
        disableMessage = string.Empty;

        InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(instanceId);
        if (inventoryCreatureData == null) {
            if (needDisableMessage) {
                disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE);
            }

            return false;
        }

        // The cap depends on rebirth count, so the same level can be open at one rebirth count and
        // capped at another.
        int maxLevelAtRebirthCount = GetMaxLevelAsRebirth(inventoryCreatureData.rebirthCount);
        // The check is for equality only: a level of exactly the cap returns false, and any other
        // level passes.
        if (inventoryCreatureData.level == maxLevelAtRebirthCount) {
            if (needDisableMessage) {
                disableMessage = StringTableManager.GetString(ClientMessage.MaxLevel);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Reports whether a monster, identified by its creature data id, may give experience to the
    /// given creature. The limited-compose table lists the hero ids each monster can feed, and a
    /// match is tested with IsSameCreature rather than plain id equality.
    /// </summary>
    static public bool CanCreatureComposeEXPAtSpecific(int monsterCreatureID, int creatureID) {
        List<int> heroList = LimitedExpComposeTableManager.GetHeroIdsAtMonsterID(monsterCreatureID);
        // A monster with no table entry, or with an empty list, never matches.
        if (heroList == null ||
            heroList.Count == 0) {
            return false;
        }

        bool result = false;
        foreach (var heroId in heroList) {
            if (IsSameCreature(heroId, creatureID)) {
                result = true;
                break;
            }
        }

        // The result is already stored in a local, so clearing the list here does not change the
        // value returned.
        heroList.Clear();
        return result;
    }

    /// <summary>
    /// Computes how much experience a monster gives when used as an ingredient. The base amount
    /// comes from the level table row for the monster's level. That amount is multiplied by the
    /// equal-job factor when the monster's job matches the target job, and by at most one
    /// special-mob factor chosen by the monster's utilization type.
    /// </summary>
    static public int GetEXPAsMonsterIngredient(int level, int dataId, JobType jobType, InventoryMonsterData invenMonsterData = null) {
        // When an inventory monster is passed, its own data is used instead of a lookup by dataId.
        // Job numbering, though, is always resolved from dataId.
        CreatureData data = null;
        if (invenMonsterData == null) {
            data = CreatureDataManager.GetDataAtDataId(dataId);
        } else {
            data = invenMonsterData.data;
        }

        // A missing creature record, a NotTakeEXP monster and a missing level row each give 0
        // experience.
        if (data == null) {
            return 0;
        }

        if (data.utilization == (int)MonsterUtilType.NotTakeEXP) {
            return 0;
        }

        // The row is found by value 0 and the monster's level. That row's exp field is the base
        // amount before any factor is applied.
        levelEnchantTable enchnatTable = levelEnchantTableManager.GetDataWithValue(0, level);
        if (enchnatTable == null) {
            return 0;
        }

        float recipeExp = enchnatTable.exp;

        CreatureNumberingInfo creatureNumbering = GetCreatureNumbering(dataId);

        // The equal-job factor and the special-mob factors below keep their fractions. For example,
        // base 100 with job factor 1.5 and special factor 1.5 gives 100 * 1.5 * 1.5 = 225, and the
        // final cast drops any remainder.
        if (jobType == creatureNumbering.jobType) {
            // A missing formula row leaves the amount unchanged and does not zero it, so a missing
            // table entry only drops the bonus.
            levelEnchantFormular exp = levelEnchantFormularManager.GetLevelEnchantFormular(EXPSuccessType.EqualJob);
            if (exp != null) {
                recipeExp *= exp.value;
            }
        }

        // TakeEXP and SpecificTakeEXP are exclusive branches, so at most one special factor is
        // ever applied. Other utilization types get no special factor.
        MonsterUtilType type = (MonsterUtilType)data.utilization;
        if (type == MonsterUtilType.TakeEXP) {
            levelEnchantFormular exp = levelEnchantFormularManager.GetLevelEnchantFormular(EXPSuccessType.SpecialMob);
            if(exp != null) {
                recipeExp *= exp.value;
            }
        } else if (type == MonsterUtilType.SpecificTakeEXP) {
            levelEnchantFormular exp = levelEnchantFormularManager.GetLevelEnchantFormular(EXPSuccessType.SpecificSpecialMob);
            if (exp != null) {
                recipeExp *= exp.value;
            }
        }

        // The cast truncates toward zero. For example, 157.8 becomes 157.
        return (int)recipeExp;
    } 
    /// <summary>
    /// Gold paid for selling a monster, read from the compose cost row for its level. A level with
    /// no row sells for 0.
    /// </summary>
    public int GetMonsterSellPrice(int monsterLevel) {
        EXPComposeCost expComposeCost = EXPComposeCostManager.GetDataWithValue(0, monsterLevel);
        if (expComposeCost == null) {
            return 0;
        }

        return expComposeCost.sellGold;
    }
    /// <summary>
    /// Marks equipment as magic when its magicequip byte is InbornEquip or one of the four increase
    /// types. Any other value, including ones not listed here, counts as non-magic.
    /// </summary>
    static public bool isMagicEquip(EquipTable data) {
        byte magicEquipType = data.magicequip;
        if (magicEquipType == (byte)EquipMagicType.InbornEquip) {
            return true;
        }

        if (magicEquipType == (byte)EquipMagicType.IncreaseMonsterComposeEXP
            || magicEquipType == (byte)EquipMagicType.IncreaseMosterSellPrice
            || magicEquipType == (byte)EquipMagicType.IncreaseDismantleMaterial
            || magicEquipType == (byte)EquipMagicType.IncreaseDismantlePoint
            ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Number of potential slots per quality tier: Rare 1, Epic 2, Unique 3, Legend 4. None, Normal
    /// and the Max sentinel all give 0, as does any value without a case.
    /// </summary>
    static public int GetPossiblePotentialCount(EquipQuality quality) {
        switch (quality) {
            case EquipQuality.None:
                return 0;
            case EquipQuality.Normal:
                return 0;
            case EquipQuality.Rare:
                return 1;
            case EquipQuality.Epic:
                return 2;
            case EquipQuality.Unique:
                return 3;
            case EquipQuality.Legend:
                return 4;
            case EquipQuality.Max:
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// Predicts the gold cost and the experience of composing the listed ingredient monsters into a
    /// creature of the given job. Cost and experience are summed per ingredient, then one success
    /// multiplier scales the total experience once.
    /// </summary>
    static public void CalEXPComposePredictedValue(JobType creatureJobType,
        List<long> ingredients, out int cost, out int exp) {
        // Both outputs start at zero, so an empty or fully unresolved ingredient list gives 0 cost
        // and 0 experience.
        cost = 0;
        exp = 0;

        bool abBonus = false;
        for (int i = 0; i < ingredients.Count; ++i) {
            // Ingredient ids that no longer resolve to an inventory monster are skipped and add
            // neither cost nor experience.
            InventoryMonsterData monsterData = InventoryMonsterManager.instance.GetItem(ingredients[i]);
            if (monsterData == null) {
                continue;
            }

            cost += EXPComposeCostManager.GetEXPComposeCost(monsterData.level);
            float prewardExp = GetEXPAsMonsterIngredient(
                monsterData.level, monsterData.dataId, creatureJobType, monsterData);

            // A single ingredient with utilization value 4 is enough to switch the whole batch to
            // the Awesome multiplier instead of the Success multiplier.
            if (monsterData.data.utilization == 4) {
                abBonus = true;
            }

            // Each ingredient's share is truncated before it is added. Rounding up happens only
            // once, on the final scaled total.
            exp += (int)prewardExp;
        }
        
        // For example, ingredient shares of 225 and 100 sum to 325; with a multiplier of 1.1 this
        // gives 357.5, which CeilToInt turns into 358.
        if (abBonus) {
            levelEnchantFormular successExp = levelEnchantFormularManager.GetLevelEnchantFormular(EXPSuccessType.Awesome);
            exp = Mathf.CeilToInt(exp * successExp.value);
        } else {
            levelEnchantFormular successExp = levelEnchantFormularManager.GetLevelEnchantFormular(EXPSuccessType.Success);
            exp = Mathf.CeilToInt(exp * successExp.value);
        }
    }

    /// <summary>
    /// Reports whether equipment can be enchanted further. The checks run in order: the item must
    /// exist, must not be magic equipment, and must still allow a grade-up. The first check that
    /// fails sets the message.
    /// </summary>
    static public bool CanEquipmentEnchantUP(long equipInstacneID, out string disableMessage) {
        disableMessage = string.Empty;

        InventoryEquipmentData invenEquipData =
            InventoryEquipmentManager.instance.GetItem(equipInstacneID);
        if (invenEquipData == null) {
            disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_BASE_EQUIP);
            return false;
        }

        // Magic equipment is refused before the grade check, so it always gets the cannot-upgrade
        // message, even when it is also at max grade.
        if (invenEquipData.isMagicEquip()) {
            disableMessage = StringTableManager.GetString(ClientMessage.CannotUprageEquipment);
            return false;
        }
        
        // When no grade-up is left, the message depends on quality, so Legend items and lower
        // items each get their own max-enchant text.
        if (false == invenEquipData.isGradeUP()) {
            if (invenEquipData.data.quality == (byte)EquipQuality.Legend) {
                disableMessage = StringTableManager.GetString(ClientMessage.MaxEnchantEquipmentLegend);
            } else {
                disableMessage = StringTableManager.GetString(ClientMessage.MaxEnchantEquipmentNotLegend);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Turns a rate into one of five fixed steps using inclusive upper bounds. For example, 0.45
    /// gives 0.6, exactly 0.3 gives 0.4, and anything above 0.9 gives 1.0. Zero and negative rates
    /// give 0.2.
    /// </summary>
    static public float GetEquipmentGradePercentValue(float rate) {
        if (rate <= 0.09f) {
            return 0.2f;
        }

        if (rate <= 0.3f) {
            return 0.4f;
        }

        if (rate <= 0.6f) {
            return 0.6f;
        }

        if (rate <= 0.9f) {
            return 0.8f;
        }

        return 1.0f;
    }

    /// <summary>
    /// Equipment can be smelted only if it exists, is below Legend quality, and has used up all its
    /// enchant steps.
    /// </summary>
    static public bool CanEquipmentSmelt(long equipInstacneID, out string disableMessage) {
        disableMessage = string.Empty;

        InventoryEquipmentData invenEquipData =
            InventoryEquipmentManager.instance.GetItem(equipInstacneID);
        if (invenEquipData == null) {
            disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_BASE_EQUIP);
            return false;
        }

        // Legend is refused first, so a Legend item never gets the grade-up-needed message.
        if (invenEquipData.data.quality == (byte)EquipQuality.Legend) {
            disableMessage = StringTableManager.GetString(ClientMessage.MaxQualityEquipmentLegend);
            return false;
        }

        // The enchant count must equal the maximum exactly. Any other count is reported as needing
        // more grade-ups.
        if (invenEquipData.enchantCount != invenEquipData.maxEnchantCount) {
            disableMessage = StringTableManager.GetString(ClientMessage.NeedGradeUpForSmelt);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Option change needs only an existing item; no quality or enchant state is checked.
    /// </summary>
    static public bool CanEquipmentChangeOption(long equipInstacneID, out string disableMessage) {
        disableMessage = string.Empty;

        InventoryEquipmentData invenEquipData =
            InventoryEquipmentManager.instance.GetItem(equipInstacneID);
        if (invenEquipData == null) {
            disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_BASE_EQUIP);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reports whether one equipment item can be used as transcend material for another. The checks
    /// run in this order: both items are present, they are different instances, the base can
    /// transcend, the material is not disassembly-locked, the material is Legend, and both items
    /// share the same equipId. Alarms are raised only when isShowAlarm is set.
    /// </summary>
    static public bool CanEquipmentTranscendMaterial(
        InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData, bool isShowAlarm = false) {
        if (baseEquipData == null ||
            materialEquipData == null) {
            return false;
        }

        // Comparing instance ids stops an item from being fed into itself, even when both
        // arguments are the same item.
        if (baseEquipData.instanceId == materialEquipData.instanceId) {
            return false;
        }

        // A base that cannot transcend fails silently, without an alarm, even when isShowAlarm is
        // set.
        if (!baseEquipData.CanTranscend()) {
            return false;
        }

        if (materialEquipData.IsDisAssemblyLock()) {
            if (isShowAlarm) {
                AlarmManager.instance.AlarmClientMessage(
                    ClientMessage.EquipmentTranscendLockArlam,
                    null);
            }

            return false;
        }

        // Quality is checked before equipId, and both failures show the same Legend-and-same
        // message, so a user sees one alarm for either reason.
        if (materialEquipData.data.quality != (byte)EquipQuality.Legend) {
            if (isShowAlarm) {
                AlarmManager.instance.AlarmClientMessage(
                    ClientMessage.EquipmentTranscendLegendAndSame,
                    null);
            }

            return false;
        }
        
        if (baseEquipData.data.equipId != materialEquipData.data.equipId) {
            if (isShowAlarm) {
                AlarmManager.instance.AlarmClientMessage(
                    ClientMessage.EquipmentTranscendLegendAndSame,
                    null);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Overload that takes a consumable item as the material instead of equipment. The base must be
    /// present and able to transcend; the item must then either have one fixed data id or match the
    /// transcend item id that ItemManager gives for the base's equip grade.
    /// </summary>
    static public bool CanEquipmentTrasncendMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData) {
        if (baseEquipData == null ||
            materialItemData == null) {
            return false;
        }

        if (!baseEquipData.CanTranscend()) {
            return false;
        }

        // This data id is accepted for any base that passed the checks above, whatever its equip
        // grade.
        if (materialItemData.dataId == 1245184) {
            return true;
        }

        if (ItemManager.instance.GetTranscendItemID(baseEquipData.data.equipGrade) != materialItemData.dataId) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks whether a smelt material may be mixed or dismantled. Its smelt type is resolved
    /// through the shared GameRule instance. Mixing refuses the three Special types and dismantling
    /// refuses the three Row types. Any other compose type, or any other material, passes.
    /// </summary>
    static public bool CanSemltMaterialCompose(int itemID, SmeltMaterialComposeType composeType, bool isShowAlarm = false) {
        SmeltMaterialType smeltType = instance.GetSmeltType(itemID);
        if (composeType == SmeltMaterialComposeType.SmeltMaterialMix) {
            if (smeltType == SmeltMaterialType.SpecialAdamantium ||
                smeltType == SmeltMaterialType.SpecialHighOrichalcon ||
                smeltType == SmeltMaterialType.SpecialMithril) {
                if (isShowAlarm) {
                    string message = StringTableManager.GetString(ClientMessage.SmeltMaterialMixFailByNot);
                    // The failure text is a format string filled with the localized name of the
                    // material type, so the alarm names the material that was refused.
                    message = string.Format(message, StringTableManager.GetString(smeltType));
                    AlarmManager.instance.AlarmClientMessage(message, null);
                }

                return false;
            }
        } else if (composeType == SmeltMaterialComposeType.SmeltMaterialDismantle) {
            if (smeltType == SmeltMaterialType.RowAdamantium ||
                smeltType == SmeltMaterialType.RowMithril ||
                smeltType == SmeltMaterialType.RowOrichalcon) {
                if (isShowAlarm) {
                    string message = StringTableManager.GetString(ClientMessage.SmeltMaterialDismantleFailByNot);
                    message = string.Format(message, StringTableManager.GetString(smeltType));
                    AlarmManager.instance.AlarmClientMessage(message, null);
                }

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Compares one stat, at the same index, across two equipment items. If either item is missing,
    /// or either value is exactly zero, the result is None, so a stat present on only one item is
    /// reported as no comparison rather than up or down.
    /// </summary>
    static public StatUpDownType CompareEquipStat(InventoryEquipmentData left, 
        InventoryEquipmentData right, int leftStatIndex) {
        if (left == null ||
            right == null) {
            return StatUpDownType.None;
        }

        float leftValue = left.GetValueAtIndex(leftStatIndex);
        float rightValue = right.GetValueAtIndex(leftStatIndex);
        if (leftValue == 0f ||
            rightValue == 0f) {
            return StatUpDownType.None;
        }

        // Up means the left item is higher. For example, left 12 and right 10 gives Up, and equal
        // values give Stay.
        if (leftValue > rightValue) {
            return StatUpDownType.Up;
        } else if (leftValue < rightValue) {
            return StatUpDownType.Down;
        }

        return StatUpDownType.Stay;
    }

    /// <summary>
    /// Fraction of the current level's bar that is filled, clamped to 0 to 1. A zero totalEXP gives
    /// 0, and a zero needEXP gives a full bar.
    /// </summary>
    static public float GetEXPPercent(float totalEXP, float curEXP, float needEXP) {
        if (totalEXP == 0) {
            return 0;
        }

        // The part of needEXP already earned is needEXP minus what is still missing, taken here as
        // totalEXP minus curEXP. For example, total 1000, current 800 and need 500 give 500 - 200
        // = 300, which is 0.6 of the bar.
        float value = needEXP - (totalEXP - curEXP);
        float percent = (needEXP == 0) ? 1.0f : (value / needEXP);
        // The clamp keeps out-of-range inputs on the bar. A value that would be negative becomes
        // 0, and one above needEXP becomes 1.
        return Mathf.Clamp(percent, 0f, 1f);
    }

    /// <summary>
    /// Raises an inventory event for each skill or love slot that the move from the old grade and
    /// level to the new one unlocks. Each flag that goes from false to true fires its own event, so
    /// a large jump can fire several events.
    /// </summary>
    static public void NotifyOpenSkill(long instanceID, 
        int oldGrade, int oldLevel, int newGrade, int newLevel) {
        // No change in grade and level means nothing can unlock.
        if (oldGrade == newGrade &&
            oldLevel == newLevel) {
            return;
        }

        var oldSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(oldGrade, oldLevel);
        var newSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(newGrade, newLevel);
        // Both lookups returning the same row means the step stays within one unlock tier, so no
        // flags can differ.
        if (oldSkillTable == newSkillTable) {
            return;
        }

        if (!oldSkillTable.skill1 && newSkillTable.skill1) {
            EventGenerator.instance.UpdateInventoryCreature(
                CreatureInventoryEventType.OpenSecondSkill, instanceID, true);
        }

        if (!oldSkillTable.skill2 && newSkillTable.skill2) {
            EventGenerator.instance.UpdateInventoryCreature(
                CreatureInventoryEventType.OpenThirdSkill, instanceID, true);
        }

        if (!oldSkillTable.skill3 && newSkillTable.skill3) {
            EventGenerator.instance.UpdateInventoryCreature(
                CreatureInventoryEventType.OpenPassiveSkill, instanceID, true);
        }

        if (!oldSkillTable.loveC2 && newSkillTable.loveC2) {
            EventGenerator.instance.UpdateInventoryCreature(
                CreatureInventoryEventType.OpenLoveC2, instanceID, true);
        }

        if (!oldSkillTable.loveC3 && newSkillTable.loveC3) {
            EventGenerator.instance.UpdateInventoryCreature(
                CreatureInventoryEventType.OpenLoveC3, instanceID, true);
        }
    }

    /// <summary>
    /// Finds which unlock the given grade and level brings, compared with the table row just before
    /// it. The first flag that newly turns on wins, in this order: skill1, skill2, skill3, loveC2,
    /// loveC3. Only one event is returned, even if several flags change.
    /// </summary>
    public CreatureInventoryEventType GetRewardAsGradeAndLevel(int currentGrade, int currentLevel) {
        LearnSkillTable currentSkill = LearnSkillTableManager.instance.GetLearnSkillTable(currentGrade, currentLevel);
        if (currentSkill == null) {
            return CreatureInventoryEventType.None;
        }

        // The table is scanned in order for the first row whose grade and level both match the
        // current row, so the position found depends on the order of the table.
        int index = -1;
        for (int i = 0; i < LearnSkillTableManager.instance.data.Length; ++i) {
            var skillTable = LearnSkillTableManager.instance.data[i];
            if (currentSkill.grade != skillTable.grade) {
                continue;
            }

            if (currentSkill.level != skillTable.level) {
                continue;
            }

            index = i;
            break;
        }

        // The first row of the table is treated as unlocking the first skill, since there is no
        // earlier row to compare against.
        if (index == 0) {
            return CreatureInventoryEventType.OpenFirstSkill;
        }

        var skillTableAsLevelManager = LearnSkillTableManager.instance.data[index - 1];
        if (!skillTableAsLevelManager.skill1 && currentSkill.skill1) {
            return CreatureInventoryEventType.OpenSecondSkill;
        }

        if (!skillTableAsLevelManager.skill2 && currentSkill.skill2) {
            return CreatureInventoryEventType.OpenThirdSkill;
        }

        if (!skillTableAsLevelManager.skill3 && currentSkill.skill3) {
            return CreatureInventoryEventType.OpenPassiveSkill;
        }

        if (!skillTableAsLevelManager.loveC2 && currentSkill.loveC2) {
            return CreatureInventoryEventType.OpenLoveC2;
        }

        if (!skillTableAsLevelManager.loveC3 && currentSkill.loveC3) {
            return CreatureInventoryEventType.OpenLoveC3;
        }
        // A row that unlocks nothing new compared with the row before it gives None.
        return CreatureInventoryEventType.None;
    }

    /// <summary>
    /// Maps the four skill-unlock events to slots 0 to 3; every other event, including the love
    /// events, gives -1.
    /// </summary>
    public int GetSkillIndexAsCretureInventoryEventType(CreatureInventoryEventType type) {
        if (type == CreatureInventoryEventType.OpenFirstSkill) {
            return 0;
        }

        if (type == CreatureInventoryEventType.OpenSecondSkill) {
            return 1;
        }

        if (type == CreatureInventoryEventType.OpenThirdSkill) {
            return 2;
        }

        if (type == CreatureInventoryEventType.OpenPassiveSkill) {
            return 3;
        }

        return -1;
    }

    /// <summary>
    /// Maps love events to indexes 1 and 2. No event gives 0, and anything else gives -1.
    /// </summary>
    public int GetFriendlyIndexAsCretureInventoryEventType(CreatureInventoryEventType type) {
        if (type == CreatureInventoryEventType.OpenLoveC2) {
            return 1;
        }

        if (type == CreatureInventoryEventType.OpenLoveC3) {
            return 2;
        }

        return -1;
    }

    /// <summary>
    /// Equipment is wearable only when Global.IsValidValue rejects its magicequip byte.
    /// </summary>
    static public bool IsEnableEquip(EquipTable equipTable) {
        if (Global.IsValidValue(equipTable.magicequip)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reports whether a creature can wear an equipment item. Both must be present, the item must
    /// pass IsEnableEquip, and the creature's grade must be at least the item's equip grade. An
    /// item with a special option also needs the option's skill to be one of the creature's skills.
    /// </summary>
    static public bool CanWeared(InventoryEquipmentData equipData, InventoryCreatureData creatureData) {
        if (equipData == null) {
            return false;
        }

        if (creatureData == null) {
            return false;
        }

        if (!IsEnableEquip(equipData.data)) {
            return false;
        }

        // Equal grades are allowed. For example, a grade 3 creature can wear grade 3 equipment but
        // not grade 4.
        if (creatureData.grade < equipData.data.equipGrade) {
            return false;
        }

        if (equipData.isSpecialOption()) {
            // A special-option item whose option id has no table row is never wearable.
            SpecialOptionTable specialOptionTable = SpecialOptionTableManager.GetData(equipData.randomSpecialOption);
            if (specialOptionTable == null) {
                return false;
            }

            bool result = false;
            // Only the first five skill slots of the creature's data are searched, and empty slots
            // are skipped. The loop does not stop early, but one match is enough.
            for (int i = 0; i < 5; ++i) {
                SkillData skillData = SkillDataManager.GetDataAtIndexInCreatureData(creatureData.data, i);
                if (skillData == null) {
                    continue;
                }

                if (specialOptionTable.skillId == skillData.skillId) {
                    result = true;
                }
            }

            if (result == false) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The newbie icon shows if any of the four newbie tabs should show. The checks short-circuit
    /// in the order listed, so later checks run only when earlier ones are false.
    /// </summary>
    public bool IsShowNewbieIcon() {
        if (IsShowNewbieTabAttendancePackageTab()) {
            return true;
        }

        if (IsShowNewbieSpecialShopTab()) {
            return true;
        }

        if (IsShowNewbieTabStarterPackageTab()) {
            return true;
        }

        if (IsShowNewbieTabLevelupPackageTab()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The attendance tab shows whenever the lord's new-user attendance data and its check list
    /// both exist. An empty check list still counts as showing.
    /// </summary>
    public bool IsShowNewbieTabAttendancePackageTab() {
        AttendanceShort attendanceData = LordUserManager.instance.lordUser.newUserAttendanceData;
        if (attendanceData == null ||
            attendanceData.check_list == null) {
            return false;
        }

        return true;
    }
}
