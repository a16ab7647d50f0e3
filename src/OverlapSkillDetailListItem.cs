/*
 * Builds one row of a skill enchant-level list. Awake clones a skill icon prefab under a fixed
 * parent. SetOverlapSkill later fills that icon, the level and effect labels, and a marker that
 * shows only when the row's enchant count equals the current count. Awake must run before
 * SetOverlapSkill, because the icon that SetOverlapSkill fills is created in Awake.
 */
using UnityEngine;

public class OverlapSkillDetailListItem : WindowGUI
{
	[SerializeField]
	private GameObject						currentEnchantImage;
	[SerializeField]
	private Transform						overlapSkillParent;
	private CreatureSkillIcon				overlapSkillIcon;
	[SerializeField]
	private UILabel							overlabSkillLevelLabel;
	[SerializeField]
	private UILabel							overlabSkillEffectLabel;

	/// <summary>
	/// 초기화 (초기화 시점)
	/// </summary>
	protected override void Awake()
	{
		WidgetGUIPrefabs widgetGUI			= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		PortraitIconAsSoulGear g_SoulGearIcon	= widgetGUI.soulGearIconPrefab;

		// The icon is cloned from the prefab held by the widget prefab window, so each row gets
		// its own instance under overlapSkillParent.
		overlapSkillIcon					= Instantiate(widgetGUI.creatureSkillIconPrefab) as CreatureSkillIcon;
		UtilFunc.SetTransform(overlapSkillIcon.gameObject, overlapSkillParent, widgetGUI.creatureSkillIconPrefab.transform);
		overlapSkillIcon.gameObject.SetActive(true);
		overlapSkillIcon.HideBoxCollider(true);
	}

	/// <summary>
	/// 스킬에 대한 정보를 아이템으로 설정
	/// </summary>
	public void SetOverlapSkill(int currentEnchant, int skillLevel, OverlapSKillDetailInfo detailInfo)
	{
		overlapSkillIcon.UpdateDisplay(detailInfo.skillData);
		// The icon's level shows the row's enchant count, while the level label below shows the
		// skillLevel the caller passes in.
		overlapSkillIcon.UpdateLevel(detailInfo.enchantCount);

		overlabSkillLevelLabel.text			= string.Format(StringTableManager.GetString(UIText.LvPlusValue), skillLevel);
		overlabSkillEffectLabel.text		= detailInfo.skillExplain;

		// Example: with currentEnchant 3, only the row whose enchantCount is 3 shows the marker. A
		// current count of 0 matches none of the rows the popup builds, because those start at 1.
		if (currentEnchant == detailInfo.enchantCount)
		{
			currentEnchantImage.SetActive(true);
		}
		else
		{
			currentEnchantImage.SetActive(false);	
		}
	}
}
