/*
 * Keeps a prebuilt set of reward icons for every PVP reward row, so list items can borrow them
 * instead of instantiating their own. CreateRewardIcons must run first: it takes the widget
 * prefabs, stores the cache node, and fills a dictionary keyed by each PvpReward with hidden icons
 * parented under that node. Consumers fetch a row's list with GetRewardIcons, reparent the icons
 * to show them, and return them with FlushIconsToCache or their own flush; DestroyRewardIcons
 * drops everything. The icons are shared objects, so one row's icons can appear in only one place
 * at a time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 아이콘 미리 캐싱
/// </summary>
public class PVPRewardIconManager {
    WidgetGUIPrefabs        widgetGUIPrefabs;
    GameObject              iconCacheNode;
    /// <summary>
    /// Maps each reward row to its icons in a fixed order: gold, mana stone, cash, coin, stamina,
    /// item, first gacha, second gacha. A field that fails Global.IsValidValue gets no icon, so a
    /// list holds zero to eight icons.
    /// </summary>
    Dictionary<PvpReward, List< RewardIcon > >   rewardIconsDic = new Dictionary<PvpReward, List<RewardIcon>>();
    
    /// <summary>
    /// Null before CreateRewardIcons and after DestroyRewardIcons clears widgetGUIPrefabs. It is
    /// passed as the layout template whenever icons are reparented.
    /// </summary>
    public Transform iconOriginTransform {
        get {
            if (widgetGUIPrefabs == null) {
                return null;
            }
            return widgetGUIPrefabs.rewardIconPrefab.transform;
        }
    }
    public Transform iconCacheTransform {
        get {
            if (iconCacheNode == null) {
                return null;
            }
            return iconCacheNode.transform;
        }
    }

    #region singleton
    /// <summary>
    /// Created eagerly when the type is first used; the private constructor keeps this the only
    /// instance.
    /// </summary>
    static readonly PVPRewardIconManager _instance = new PVPRewardIconManager();
    PVPRewardIconManager() { }

    public static PVPRewardIconManager instance {
        get { return _instance; }
    }
    #endregion

    #region public method

    /// <summary>
    /// 컨트롤러 초기화.
    /// </summary>
    public void CreateRewardIcons(GameObject iconCacheNode) {
        // Must run after the WidgetGUIPrefabs window exists, because every icon is cloned from its
        // rewardIconPrefab.
        widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        this.iconCacheNode = iconCacheNode;

        foreach(PvpReward data in PvpRewardManager.instance.data) {
            List<RewardIcon> rewardIconList = new List<RewardIcon>();

            if(Global.IsValidValue(data.gold)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                // Each clone is configured once here with its amount and then hidden, so showing
                // it later only needs reparenting and SetActive(true).
                clone.ShowIconAsCost(RewardType.Gold, data.gold, true, false, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.manastoneNum)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsCost(RewardType.ManaStone, data.manastoneNum, true, false, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.cashNum)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsCost(RewardType.RedRuby, data.cashNum, true, false, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.coin)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsCost(RewardType.Coin, data.coin, true, false, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.stamina)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsCost(RewardType.PVPStaminaPotion, data.stamina, true, false, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.itemCode)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
				// Item rewards look up the item by itemCode and use itemCount as the amount.
				clone.ShowIconAsItem(ItemManager.GetItem(data.itemCode), data.itemCount, true, true, false);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.gacha1)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsGacha(RewardType.Gacha, data.gacha1, data.gacha1Num, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }
            if(Global.IsValidValue(data.gacha2)) {
                RewardIcon clone = Object.Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(clone.gameObject, iconCacheTransform, iconOriginTransform);
                clone.ShowIconAsGacha(RewardType.Gacha, data.gacha2, data.gacha2Num, true);
                clone.gameObject.SetActive(false);

                rewardIconList.Add(clone);
            }

            // Dictionary에 아이콘 리스트 초기화.
            rewardIconsDic.Add(data, rewardIconList);
        }
    }

    /// <summary>
    /// 현제 아이콘을 모두 파괴함. 모든 아이콘을 삭제하기 때문에 평소에는 사용 X
    /// </summary>
    public void DestroyRewardIcons() {
        // Destroys icons wherever they are currently parented, including inside list items. The
        // null checks skip icons whose objects were already destroyed elsewhere, and iconCacheNode
        // is kept.
        foreach(List<RewardIcon> list in rewardIconsDic.Values) {
            foreach(RewardIcon icon in list) {
                if (icon != null && icon.gameObject != null) {
                    GameObject.Destroy(icon.gameObject);
                }
            }
        }
        rewardIconsDic.Clear();
        widgetGUIPrefabs    = null;
    }

    /// <summary>
    /// 팔요한 아이콘을 얻는다.
    /// </summary>
    public List<RewardIcon> GetRewardIcons(PvpReward pvpRewardData) {
        List<RewardIcon> createdRewardIconList;

        // Returns the shared cached list rather than a copy, or null for a row that was never
        // registered.
        if (rewardIconsDic.TryGetValue(pvpRewardData, out createdRewardIconList)) {
            return createdRewardIconList;
        }
        return null;
    }

    /// <summary>
    /// 현제 아이콘을 캐쉬로 돌림.
    /// </summary>
    public void FlushIconsToCache() {
        // Moves every icon back under the cache node and hides it. Every icon must still exist,
        // since this loop has no null check.
        foreach(List<RewardIcon> list in rewardIconsDic.Values) {
            foreach(RewardIcon icon in list) {
                UtilFunc.SetTransform(icon.gameObject, iconCacheTransform, iconOriginTransform);
                icon.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
