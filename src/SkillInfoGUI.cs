using UnityEngine;

/// <summary>
/// Skill tooltip of the battle action buttons: shown while a skill button is held, with the
/// skill's icon, name and description. Character skills, lord skills and guild skills each fill it.
/// </summary>
public class SkillInfoGUI : WindowGUI
{
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private UILabel uiName;
	[SerializeField]
	private UILabel uiDesc;

	public void UpdateSkillInfo(Skill skill, Character owner)
	{
		if (skill == null || skill.data == null)
			return;

		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(skill.data.iconName));
		uiIcon.spriteName = skill.data.iconName;
		uiName.text = skill.data.skillName;
		uiDesc.text = skill.description;

		OpenWindow();
	}

	public void UpdateLordSkillInfo(ActiveData data)
	{
		if (data == null)
			return;

		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = data.iconString;
		uiName.text = data.name;
		uiDesc.text = string.Empty;

		OpenWindow();
	}

	public void UpdateGuildSkillInfo(GuildSkillInfo data)
	{
		if (data == null)
			return;

		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = data.skillIcon;
		uiName.text = data.skillName;
		uiDesc.text = data.skillDesc;

		OpenWindow();
	}

	/// <summary>
	/// Hides the tooltip when the press ends.
	/// </summary>
	public void HideSkillInfo()
	{
		CloseWindow();
	}
}
