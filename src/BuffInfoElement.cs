/*
 * Fills one buff slot with an icon sprite, a remaining-turn label and a description, taken from a
 * status effect, a lord active skill or a guild skill effect.
 */
using UnityEngine;

public class BuffInfoElement : MonoBehaviour 
{
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	public UILabel uiCount;
	[SerializeField]
	private UILabel uiBuffDesc;
	
	private void Awake()
	{
	}
	
	private void OnEnable()
	{

	}
	
	private void OnDisable()
	{

	}
	
	private void Start()
	{
	}


	private void OnDestroy()
	{
	}

	public void UpdateIconSkill(SkillEffectTable effect, int remainTurn, bool isShowTurn = true)
	{		
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(effect.effectIcon));
		// Renames the icon's game object with the effect text and id; this does not change what is
		// drawn.
		uiIcon.name = string.Format("{0} - {1}", effect.effectString, effect.skillEffectId);
		uiIcon.spriteName = effect.effectIcon;
		
		string effectTargetType	= UtilFunc.GetEnumName(typeof(EffectTargetType), effect.effectTarget);
		
		// Effects whose target enum name contains "Tile" show a tile-occupy text instead of a turn
		// count. Otherwise isShowTurn chooses between the turn count and an empty label.
		if (effectTargetType.Contains("Tile")) 
		{
			uiCount.text = StringTableManager.GetString(UIText.SkillTileOccupyEffect);
		}
        else if(isShowTurn)
        {
		    uiCount.text = string.Format("{0} : {1}", StringTableManager.GetString(UIText.RemainTurn), remainTurn);
        }
        else
        {
		    uiCount.text = string.Empty;
        }
		
		uiBuffDesc.text = effect.effectString;	
	}
	
	public void UpdateIconLordSkill(LordActiveSkill lordSkill)
	{
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = lordSkill.activeData.iconString;

		// Adds 1 to the stored remainTurn, so a lord skill with remainTurn 0 shows 1 turn left.
		uiCount.text = string.Format("{0} : {1}", StringTableManager.GetString(UIText.RemainTurn), lordSkill.remainTurn + 1);
		uiBuffDesc.text = lordSkill.activeData.name;
	}

	public void UpdateIconGuildSkill(GuildSkillEffect guildSkillEffect)
	{
        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = guildSkillEffect.dataInfo.skillIcon;

        // Only these two effect ids change the labels. For any other id only the sprite changes,
        // and both labels keep their previous text.
        if (guildSkillEffect.data.guildSkillEffectId == 1048583)
        {
    		uiBuffDesc.text = guildSkillEffect.dataInfo.skillName;
		    uiCount.text = string.Format("{0} : {1}", StringTableManager.GetString(UIText.RemainTurn), guildSkillEffect.remainTurn + 1);
        }
        else if (guildSkillEffect.data.guildSkillEffectId == 1048579)
        {
    		uiBuffDesc.text = guildSkillEffect.dataInfo.skillName;
            uiCount.text = string.Empty;
        }
	}
}
