/*
 * Shows, as one reward direction step, the partner creature that IntimacyDataManager lists for an
 * owned creature at a given index. UpdateFriendly resolves that partner and fills its
 * illustration, title and name. It returns false when the owned creature or the partner data is
 * missing. PlayDirect plays the sound and tween, and OnCompleteDisappearTweenPosition reports the
 * end through OnCompleteDirect.
 */
using System.Text;
using UnityEngine;
public class RebirthRewardDirectFriendlyElement : LevelUPRewardDirectBaseElement
{
    [SerializeField]
    private UISprite uiFriendSprite;
    [SerializeField]
    private UILabel uiCreatureTitle;
    [SerializeField]
    private UILabel uiCreatureName;
	[SerializeField]
	private UILabel uiPopupTitle;

	//------------------------------------------------------------------------------------
	//Unity base function
	//------------------------------------------------------------------------------------
	void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.CommonFriendly);
	}
	void OnEnable() {
	}
	void OnDisable() {
	}
	void Start() {
	}
	void OnDestroy() {
	}
    //------------------------------------------------------------------------------------
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.CreatureFriendly;
    }
    public bool UpdateFriendly(long instanceID,int index)
    {
		InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(instanceID);
		
		if (invenData == null)
		{
			return false;
		}
		
		// The partner is looked up by the owned creature's dataId, not by its instance id.
		int friendlyID = IntimacyDataManager.GetCreatureIDAtIndex(invenData.dataId, index);
		CreatureData creatureData = CreatureDataManager.GetData(friendlyID);
		if (creatureData == null)
		{
			return false;
		}

		InventoryCreatureData friendData = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
		// If the player owns that creature, its inventory illustration is used; otherwise the
		// sprite name is built from the creature's table icon.
		string imagePath = (friendData != null)?friendData.illustName:GameRule.GetCreatureIllustSpriteName(creatureData.creatureIcon, 1);
		uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, imagePath);
		uiFriendSprite.spriteName = imagePath;
		uiCreatureTitle.text = creatureData.title;
		uiCreatureName.text = creatureData.name;

        return true;
    }
	private string GetIllustSpriteName(InventoryCreatureData invenData)
	{
		string name = (invenData != null)?invenData.illustName:GameRule.GetCreatureIllustSpriteName(invenData.data.creatureIcon, 1);
		
		return name;
	}
    public override void PlayDirect()
    {
        base.PlayDirect();
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        AnimationUtil.PlayTween(gameObject, true, 0, true);
    }
    public void OnCompleteDisappearTweenPosition()
    {
        OnCompleteDirect();
    }
}
