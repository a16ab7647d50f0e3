using UnityEngine;

/// <summary>
/// Names of the sprites that show a game value: job and combat icons, equipment backgrounds by
/// quality, reward and shop icons, guild raid and ranking marks. Sprite names are built from a
/// fixed prefix and the value, lower case, e.g. "icon_job_rock".
/// </summary>
public static class SpriteManager
{
	#region Function

	private static string Compose(string prefix, object value)
	{
		return prefix + value.ToString().ToLower();
	}

	/// <summary>
	/// Portrait sprite of a hero, in the given size variant (see GameRule.ChangeCreatureSpriteName).
	/// The costume's sprite is used when the hero wears one.
	/// </summary>
	public static string CreatureSpriteName(InventoryCreatureData invenData, CreatureData data, int index)
	{
		string icon = string.Empty;
		if (invenData != null)
		{
			icon = invenData.iconName;
		}
		else if (data != null)
		{
			icon = data.creatureIcon;
		}

		if (string.IsNullOrEmpty(icon))
		{
			return string.Empty;
		}
		return GameRule.ChangeCreatureSpriteName(icon, index);
	}

	/// <summary>
	/// An atlas table display text is "ATLASINDEX#SPRITENAME"; the sprite part is returned, or
	/// defaultName when the text has none.
	/// </summary>
	public static string GetSpriteAsAtlasTableDisplay(string display, string defaultName = "")
	{
		if (string.IsNullOrEmpty(display))
		{
			return defaultName;
		}

		string[] words = display.Split('#');
		if (words.Length < 2 || string.IsNullOrEmpty(words[1]))
		{
			return defaultName;
		}
		return words[1];
	}

	public static string GetSpriteAsShopData(ShopData shopData)
	{
		if (shopData == null)
		{
			return string.Empty;
		}
		return GetSpriteAsAtlasTableDisplay(shopData.display, shopData.name);
	}

	public static string GetSpriteAsShopData(ShopContentsData shopData)
	{
		if (shopData == null)
		{
			return string.Empty;
		}
		return GetSpriteAsAtlasTableDisplay(shopData.display);
	}

	public static string GetShopCategory(ShopData shopData)
	{
		if (shopData == null)
		{
			return string.Empty;
		}
		return Compose("shop_category_", shopData.category);
	}

	public static string GetShopMoneyIconName(RewardType rewardType)
	{
		return GetRewardType(rewardType);
	}

	public static string GetRewardType(RewardType rewardType)
	{
		return Compose("icon_reward_", rewardType);
	}

	public static string GetTitleLogoSprite()
	{
		return "title_logo";
	}

	public static string GetJobType(JobType jobType)
	{
		return Compose("icon_job_", jobType);
	}

	public static string GetCombatType(CombatType combatType)
	{
		return Compose("icon_combat_", combatType);
	}

	public static string GetMoveTypeSpriteName(MovingType movingType)
	{
		return Compose("icon_move_", movingType);
	}

	public static string GetEmoticonType(EmoticonType type)
	{
		return Compose("emoticon_", type);
	}

	public static string GetArtifactSpriteName(ExpeditionArtifactType type)
	{
		return Compose("artifact_", type);
	}

	public static string GetScoreGradeSprite(ScoreGradeType scoreGrade)
	{
		return Compose("score_grade_", scoreGrade);
	}

	public static string GetSmeltMaterialType(SmeltMaterialType smeltType)
	{
		return Compose("smelt_material_", smeltType);
	}

	public static string GetOptionChangeStoneType(OptionChangeStoneType optionType)
	{
		return Compose("option_stone_", optionType);
	}

	#endregion // Function

	#region Equipment

	public static string GetEquipBackgroundAsQuality(EquipQuality quality, bool isTranscend)
	{
		return Compose(isTranscend ? "equip_bg_transcend_" : "equip_bg_", quality);
	}

	public static string GetPlatinumEquipBackgroundAsQuality(EquipQuality quality, bool isTranscend)
	{
		return Compose(isTranscend ? "equip_bg_platinum_transcend_" : "equip_bg_platinum_", quality);
	}

	public static string GetEquipSetBackgroundAsQuality(EquipQuality quality, bool isTranscend)
	{
		return Compose(isTranscend ? "equip_bg_set_transcend_" : "equip_bg_set_", quality);
	}

	public static string GetEquipSetGradeIcon(EquipmentSetSecreteGrade grade)
	{
		return Compose("equip_set_grade_", grade);
	}

	public static string GetSetEquipSecretGrade(EquipmentSetSecreteGrade grade)
	{
		return Compose("equip_secret_grade_", grade);
	}

	/// <summary>
	/// Cost icon of a divert by the grade of the equipment.
	/// </summary>
	public static string GetDivertItemImageName(int equipGrade)
	{
		return string.Format("item_divert_{0}", equipGrade);
	}

	public static string GetPerpectDivertItemImageName()
	{
		return "item_divert_perfect";
	}

	public static string GetDiamondItemImageName()
	{
		return "icon_reward_redruby";
	}

	#endregion // Equipment

	#region Ranking

	/// <summary>
	/// Trophy of the infinity dungeon ranking: gold, silver and bronze for ranks 1 to 3, the common
	/// trophy for other ranks, none for an invalid rank.
	/// </summary>
	public static string GetInfinityRankTrophy(int rank)
	{
		if (rank <= 0)
		{
			return string.Empty;
		}
		if (rank <= 3)
		{
			return string.Format("infinity_trophy_{0}", rank);
		}
		return "infinity_trophy_etc";
	}

	public static string GetDefenseRegionSpriteName(bool isOpen, string regionName)
	{
		return string.Format(isOpen ? "defense_region_{0}" : "defense_region_{0}_lock", regionName);
	}

	public static string GetSpriteAsGuildRaidBossIllust(GuildRaidDay day)
	{
		return Compose("guildraid_boss_", day);
	}

	public static string GetSpriteAsGuildRaidDayBackground(int dayIndex)
	{
		return string.Format("guildraid_day_bg_{0}", dayIndex);
	}

	public static string GetSpriteAsGuildRaidTodayIcon(GuildRaidDay day)
	{
		return Compose("guildraid_today_", day);
	}

	public static string GetSpriteAsGuildraidLastDayIcon(GuildRaidDay day)
	{
		return Compose("guildraid_lastday_", day);
	}

	/// <summary>
	/// Flag of a guild raid rank: one per rank for ranks 1 to 3, the common flag otherwise.
	/// </summary>
	public static string GetSpriteAsGuildRaidRank(int rank)
	{
		if (rank >= 1 && rank <= 3)
		{
			return string.Format("guildraid_rank_{0}", rank);
		}
		return "guildraid_rank_etc";
	}

	public static string GetSpriteAsGuildRaidScoreGrade(GuildRaidScoreGradeType grade)
	{
		return Compose("guildraid_score_", grade);
	}

	public static string GetSpriteAsGuildRaideScoreGradePlus(GuildRaidScoreGradeType grade)
	{
		return Compose("guildraid_score_plus_", grade);
	}

	#endregion // Ranking
}
