using UnityEngine;

/// <summary>
/// Small buff or debuff icon over a character in battle, with the remaining turns. Normal skill
/// effects, lord skills and guild skills each fill it their own way.
/// </summary>
public class BuffDebuffIcon : MonoBehaviour
{
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private UILabel uiTurn;

	/// <summary>
	/// isSkill is false for passive effects, which show no turn count.
	/// </summary>
	public void UpdateIconSkill(SkillEffectTable effect, int remainTurn, bool isSkill)
	{
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(effect.effectIcon));
		uiIcon.spriteName = effect.effectIcon;

		uiTurn.text = isSkill ? remainTurn.ToString() : string.Empty;
	}

	public void UpdateIconLordSkill(LordActiveSkill lordSkill)
	{
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = lordSkill.activeData.iconString;

		// The stored remainTurn counts the current turn as 0.
		uiTurn.text = (lordSkill.remainTurn + 1).ToString();
	}

	public void UpdateIconGuildSkill(GuildSkillEffect guildSkillEffect)
	{
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = guildSkillEffect.dataInfo.skillIcon;

		uiTurn.text = (guildSkillEffect.remainTurn + 1).ToString();
	}
}
