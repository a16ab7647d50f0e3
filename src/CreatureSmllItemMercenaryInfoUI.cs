/*
 * Fills a creature's skill row, slot by slot, for four skill slots. Each slot shows the skill icon
 * with its level, or a max-level label once the level reaches the table's maximum, or a lock when
 * the creature's job level can't yet cast that skill.
 */
using UnityEngine;


public class CreatureSmllItemMercenaryInfoUI : MonoBehaviour {
	[SerializeField] UILabel uiSkillLevelTitle;
	[SerializeField] UILabel[] uiSkillLevel;
	[SerializeField] UISprite[] uiSkillIcon;
	[SerializeField] UILabel[] uiSkillLevelMax;
	[SerializeField] UnityEngine.GameObject[] uiSkillLock;

	void Awake()
	{
		uiSkillLevelTitle.text = StringTableManager.GetString(UIText.CommonSkill);
	}

	void OnEnable() {
	}

	void OnDisable() {
	}

	void Start() {
	}

	void OnDestroy() {
	}

	public void UpdateDisplay(InventoryCreatureData invenCreatureData)
	{
		// Null data leaves the row unchanged.
		if(invenCreatureData == null)
			return;

		// The slot count is fixed at four, so every skill array needs at least four entries.
		for(int i = 0; i < 4; ++i)
		{
			if(GameRule.IsCastableSkillAtJobLevel(invenCreatureData, i) == true)
			{
				uiSkillLock[i].SetActive(false);

				SkillData skillData = SkillDataManager.GetDataAtIndexInCreatureData(invenCreatureData.data, i);
				SkillLevelTable skillLevelTable = SkillLevelTableManager.GetData(skillData.skillId);

				int skillLevel = GameRule.instance.GetSkillLevel(skillData, invenCreatureData);

				if (skillLevel >= skillLevelTable.maxLevel)
				{
					uiSkillLevelMax[i].gameObject.SetActive(true);
					uiSkillLevel[i].gameObject.SetActive(false);
				}
				else
				{
					uiSkillLevelMax[i].gameObject.SetActive(false);
					uiSkillLevel[i].gameObject.SetActive(true);
					uiSkillLevel[i].text = string.Format(StringTableManager.GetString(UIText.StatInteger), skillLevel);
				}

				uiSkillIcon[i].atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(skillData.iconName));
				uiSkillIcon[i].spriteName = skillData.iconName;
			}
			else
			{
				// Locked slots hide the max label, while the level label and icon keep their
				// earlier state.
				uiSkillLevelMax[i].gameObject.SetActive(false);
				uiSkillLock[i].SetActive(true);
			}
		}
	}
}
