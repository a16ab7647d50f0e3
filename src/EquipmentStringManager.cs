using UnityEngine;
using System.Text;

/// <summary>
/// Texts of equipment for the equipment windows: the name in its quality colour with the enchant
/// count, the stat lines at an enchant count, and the description of magic equipment. Stat lines
/// use the slot order of StringTableManager.GetEquipStatName and EquipmentBaseStat.
/// </summary>
public static class EquipmentStringManager
{
	public const int EQUIP_STAT_COUNT = 9;

	#region Name

	public static string EquipmentNameWithGradeState(EquipTable equipTable)
	{
		if (equipTable == null)
			return string.Empty;

		Color color = ResourceManager.GetEquipQualityColor((EquipQuality)equipTable.quality);
		return string.Format("[{0}]{1}[-]", UtilFunc.ColorToHexString(color), equipTable.equipName);
	}

	/// <summary>
	/// The name in the quality colour (transcended colour when transcended) with "+enchant" when
	/// enchanted.
	/// </summary>
	public static string EquipmentNameWithGradeState(InventoryEquipmentData equipData)
	{
		if (equipData == null || equipData.data == null)
			return string.Empty;

		Color color = ResourceManager.GetEquipQualityColor((EquipQuality)equipData.data.quality, equipData.IsTranscend());
		if (equipData.enchantCount > 0)
			return string.Format("[{0}]{1} +{2}[-]", UtilFunc.ColorToHexString(color), equipData.data.equipName, equipData.enchantCount);

		return string.Format("[{0}]{1}[-]", UtilFunc.ColorToHexString(color), equipData.data.equipName);
	}
	#endregion // Name

	#region Stat

	public static string EquipmentAllStatString(InventoryEquipmentData equipData)
	{
		if (equipData == null || equipData.data == null)
			return string.Empty;

		return EquipmentStatString(equipData.data, equipData.enchantCount);
	}

	/// <summary>
	/// The stat lines one enchant further, plus additionalEnchantCount more.
	/// </summary>
	public static string EquipmentAllStatStringWithNextEnchant(InventoryEquipmentData equipData, int additionalEnchantCount = 0)
	{
		if (equipData == null || equipData.data == null)
			return string.Empty;

		return EquipmentStatString(equipData.data, equipData.enchantCount + 1 + additionalEnchantCount);
	}

	/// <summary>
	/// One line per stat that is not zero, as "name value".
	/// </summary>
	public static string EquipmentStatString(EquipTable equipTable, int enchantCount)
	{
		if (equipTable == null)
			return string.Empty;

		EquipmentBaseStat baseStat = new EquipmentBaseStat();
		baseStat.BuildBaseStat(equipTable, enchantCount);

		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < EQUIP_STAT_COUNT; ++i)
		{
			float value = baseStat.GetValueAtIndex(i);
			if (Mathf.Abs(value) < 0.00001f)
				continue;

			if (builder.Length > 0)
				builder.Append('\n');

			builder.Append(StringTableManager.GetEquipStatName(i));
			builder.Append(' ');
			builder.Append(StatValueString(i, value));
		}

		return builder.ToString();
	}

	/// <summary>
	/// HP and AP (slots 0 and 1) are whole numbers; the other slots are rates shown as percent.
	/// </summary>
	public static string StatValueString(int statIndex, float value)
	{
		if (statIndex <= 1)
			return string.Format(StringTableManager.GetString(UIText.StatInteger), Mathf.RoundToInt(value));

		return string.Format("{0:0.##}%", value * 100f);
	}
	#endregion // Stat

	#region Magic

	/// <summary>
	/// The description of the skill that the equipment's special option gives; empty when it has
	/// none.
	/// </summary>
	public static string EquipmentMagicString(EquipTable equipTable)
	{
		if (equipTable == null || Global.IsInvalidValue(equipTable.specialoptionId))
			return string.Empty;

		SpecialOptionTable specialOption = SpecialOptionTableManager.GetData(equipTable.specialoptionId);
		if (specialOption == null)
			return string.Empty;

		SkillData skillData = SkillDataManager.GetData(specialOption.skillId);
		if (skillData == null)
			return string.Empty;

		return skillData.tooltip;
	}
	#endregion // Magic
}
