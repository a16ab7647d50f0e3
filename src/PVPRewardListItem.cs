/*
 * Builds one row of the PVP reward list: a header for the reward type and up to four reward icons
 * borrowed from PVPRewardIconManager. SetItemData first returns the row's current icons to the
 * shared cache, then looks up the reward row, sets the header and places that row's cached icons
 * into the slots, so rows can be reused for different rewards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPRewardListItem : MonoBehaviour {
    [SerializeField] private SpriteOnOff    uiRankJoinOnOff;
    [SerializeField] private UILabel        uiRankTitle;
    [SerializeField] private UILabel        uiJoinDesc;
    [SerializeField] private UILabel        uiJoinTitle;
    [SerializeField] private UISprite       uiGradeIcon;
    [SerializeField] private UILabel        uiGradeTitle;
    
    /// <summary>
    /// Holds at most four icon slots; icons of a reward tier beyond the slot count are not placed
    /// by SetItemData.
    /// </summary>
    [SerializeField] private GameObject[]   ui4IconParent = new GameObject[4];

    void Awake() {
        uiJoinTitle.text = StringTableManager.GetString(UIText.PVPJoinTitle);
    }

	void OnEnable() {
	}

	void OnDisable() {
	}

	void OnDestroy() {
	}

    /// <summary>
    /// A missing reward row hides the whole item and returns, leaving its slots empty from the
    /// flush. Success and RankRate share the rank header, and Join uses the join header with its
    /// title replaced. Grade uses neither header (None) and adds a grade icon when a guide exists
    /// for pvpId.
    /// </summary>
    public void SetItemData(PVPRewardType type, int index) {
        FlushIconsToCache();

        PvpReward pvpRewardData = PvpRewardManager.instance.GetDataAtIndex(type, index);
        if(pvpRewardData == null) {
            gameObject.SetActive(false);
            return;
        }

        if(type == PVPRewardType.Success || type == PVPRewardType.RankRate) {    // 승리 랭크.
            uiRankJoinOnOff.state       = ButtonState.On;
            uiRankTitle.text            = pvpRewardData.title;
        }
        else if(type == PVPRewardType.Join) {    // 등록.
            uiRankJoinOnOff.state       = ButtonState.Off;
            uiJoinDesc.text             = pvpRewardData.title;
            uiJoinTitle.text            = StringTableManager.GetString(UIText.PVPOffenseReward);
        }
        else if(type == PVPRewardType.Grade) {    // 등급
            uiRankJoinOnOff.state       = ButtonState.None;
            uiGradeTitle.text           = pvpRewardData.title;

            PvPGradeGuide data          = PvPGradeGuideManager.GetData(pvpRewardData.pvpId);
            if(data != null) {
                uiGradeIcon.atlas       = AtlasManager.GetAtlasAsAtalsTableSprite(data.gradeIcon);
				uiGradeIcon.spriteName	= SpriteManager.GetSpriteAsAtlasTableDisplay(data.gradeIcon);
            }

        }

        // RewardIcon load
        List<RewardIcon> iconList = PVPRewardIconManager.instance.GetRewardIcons(pvpRewardData);

        if (iconList != null && iconList.Count > 0) {
            GameObject[] iconParentArray = ui4IconParent;

            // Example: a row with gold and cash fills slots 0 and 1, while slots 2 and 3 stay
            // hidden from the flush.
            for (int i = 0; i < iconList.Count && i < iconParentArray.Length; i++) {
                UtilFunc.SetTransform(iconList[i].gameObject, iconParentArray[i].transform, PVPRewardIconManager.instance.iconOriginTransform);
                iconList[i].gameObject.SetActive(true);
                iconParentArray[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 아이콘 캐시로 플러쉬
    /// </summary>
    private void FlushIconsToCache() {
        // Moves only children carrying a RewardIcon back to the manager's cache and then hides
        // every slot, so SetItemData can reactivate just the slots it fills.
        List<GameObject> iconParentList = new List<GameObject>(10);
        iconParentList.AddRange(ui4IconParent);

        foreach (GameObject iconParent in iconParentList) {
            foreach (Transform trf in iconParent.transform) {
                if (trf.GetComponent<RewardIcon>() != null) {
                    UtilFunc.SetTransform(trf.gameObject, PVPRewardIconManager.instance.iconCacheTransform, PVPRewardIconManager.instance.iconOriginTransform);
                    trf.gameObject.SetActive(false);
                }
            }
            iconParent.gameObject.SetActive(false);
        }
    }
}
