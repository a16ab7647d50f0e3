/*
 * Shows one reward's icon, name and description in a popup. UpdateDisplay stores the reward type
 * and id, clears any previous icon and fills the view. Currency-like rewards use a fixed sprite
 * from the common icon atlas. Items, gachas and genes get a portrait icon instantiated from
 * prefabs held by the WidgetGUIPrefabs window. Both the close button and the OK button (also
 * pushed as the popup's input action) close the window and destroy the instantiated icon.
 */
using UnityEngine;

// 보상 상세 창 
public class RewardDetailPopup : WindowGUI {
    [SerializeField]
    private GameObject iconParent;
    [SerializeField]
    private GameObject iconCustom;
    [SerializeField]
    private UILabel itemNameLabel;
    [SerializeField]
    private UILabel descriptionLabel;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private UIButton confirmButton;    
    /// <summary>
    /// Its meaning depends on curRewardType: item id for Item, shop id for Gacha or GachaSet, gene
    /// and creature id for Gene; the default of -1 is left for types that need no id.
    /// </summary>
    private int curDataId;
    private RewardType curRewardType;
    /// <summary>
    /// Created by CreateIcon for non-custom types and destroyed by ClearIcon, so at most one
    /// instance lives under iconParent at a time.
    /// </summary>
    private PortraitIconBase rewardIcon;
    /// <summary>
    /// Cached on the first UpdateDisplay from iconCustom, with its atlas assigned once; later calls
    /// only change spriteName.
    /// </summary>
    private UISprite customIcon;    
    private Item curItemData;

    protected override void Awake() {
        this.confirmButton.titleText = StringTableManager.GetString(UIText.OK);
    }
    protected override void OnEnable() {
        // Registers OK as the popup's input action while enabled; OnDisable removes the same
        // delegate, so the pair must stay symmetric or a stale action remains on the controller.
        InputController.instance.PushPopup(OnClickOKButton);
        UIEventListener.Get(this.closeButton.gameObject).onClick += this.OnClickClose;
        UIEventListener.Get(this.confirmButton.gameObject).onClick += this.OnClickOKButton;        
    }
    protected override void OnDisable() {        
        InputController.instance.RemoveAtPopupAction(OnClickOKButton);        
        // The null checks cover teardown, when Unity's overloaded equality reports destroyed
        // button objects as null.
        if(this.closeButton != null) {
            UIEventListener.Get(this.closeButton.gameObject).onClick -= this.OnClickClose;
        }
        if(this.confirmButton != null) {
            UIEventListener.Get(this.confirmButton.gameObject).onClick -= this.OnClickOKButton;
        }
    }
    public void UpdateDisplay(RewardType rewardType, int dataId = -1) {
        this.curRewardType = rewardType;
        this.curDataId = dataId;
        // Lazy setup so the atlas is looked up only once, on first display rather than in Awake.
        if(this.customIcon == null) {
            this.customIcon = this.iconCustom.GetComponent<UISprite>();
            this.customIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.CommonIcon);
        }
        // Must run before UpdateInfo: CreateIcon returns early when rewardIcon is non-null, so an
        // icon of the previous reward's type would otherwise be reused, for example an item icon
        // shown for a gene.
        this.ClearIcon();
        this.UpdateInfo();
        this.OpenWindow();
    }
    /// <summary>
    /// 동적 생성이 필요한 아이콘
    /// </summary>
    private void CreateIcon() {
        // Guard against stacking a second instance; relies on ClearIcon having been called for a
        // new reward type.
        if(this.rewardIcon != null) {
            return;
        }
        WidgetGUIPrefabs widgetPrefabWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconBase resourcePrefab = null;
        // Maps reward type to prefab; any other type returns without creating an icon, leaving
        // rewardIcon null.
        switch(this.curRewardType) {
            case RewardType.Item: 
                resourcePrefab = widgetPrefabWindow.itemIconPrefab;
                break;
            case RewardType.Gacha: 
            case RewardType.GachaSet:
                resourcePrefab = widgetPrefabWindow.gachaIconPrefab;
                break;
            case RewardType.Gene:
                resourcePrefab = widgetPrefabWindow.playerIconPrefab;
                break;
            default: 
                return;
        }
        this.rewardIcon = GameObject.Instantiate(resourcePrefab) as PortraitIconBase;
        // Parents the new instance under iconParent using the prefab's transform values, then
        // centres it locally.
        UtilFunc.SetTransform(this.rewardIcon.gameObject, this.iconParent.transform, resourcePrefab.transform);
        this.rewardIcon.transform.localPosition = Vector3.zero;
    }
    private void ClearIcon() {
        if(this.rewardIcon != null) {
            GameObject.Destroy(this.rewardIcon.gameObject);
            this.rewardIcon = null;
        }
    }
    private bool IsCustomIcon() {
        // These six types show the fixed sprite from SpriteManager instead of an instantiated
        // icon; the same set has text-only cases in UpdateInfo.
        switch(this.curRewardType) {
            case RewardType.Gold:
            case RewardType.RedRuby:
            case RewardType.ManaStone:
            case RewardType.FriendshipPoint:
            case RewardType.Stamina:
            case RewardType.Coin:
                return true;
            default:
                return false;
        }
    }
    private void UpdateInfo() {
        if(this.IsCustomIcon()) {            
            this.iconCustom.SetActive(true);                
            this.customIcon.spriteName = SpriteManager.GetRewardType(this.curRewardType);
        } else {            
            this.iconCustom.SetActive(false);    
            this.CreateIcon();
        }
        // A type with no case here, such as one outside both icon sets, leaves both labels holding
        // the previous reward's text.
        switch(this.curRewardType) {
            case RewardType.Item: 
                // The following cast assumes CreateIcon built an item icon prefab of type
                // PortraitIconAsItem; if the prefab were another type the cast yields null and the
                // call throws.
                this.curItemData = ItemManager.GetItem(this.curDataId);
                (this.rewardIcon as PortraitIconAsItem).UpdateDisplay(this.curItemData, 1);
                this.itemNameLabel.text = this.curItemData.name;
                this.descriptionLabel.text = this.curItemData.desc;
                break;
            case RewardType.Gacha: 
            // GachaSet shares the Gacha branch and the gacha icon prefab created by CreateIcon.
            case RewardType.GachaSet:
                // The gacha icon is updated from the shop id itself, while the labels come from
                // the fetched ShopData.
                ShopData gachaData = ShopDataManager.GetData(this.curDataId);
                (this.rewardIcon as PortraitIconAsGacha).UpdateDisplay(this.curDataId, 1);
                this.itemNameLabel.text = gachaData.name;
                this.descriptionLabel.text = gachaData.desc;
                break;
            case RewardType.Gene:
                // The same curDataId is used both as a gene id here and as a creature id below, so
                // the label names the creature whose gene is rewarded.
                GeneData geneData = GeneDataManager.instance.GetGeneData(this.curDataId);
                (this.rewardIcon as PortraitIconAsPlayer).UpdateDisplay(geneData, false, false);
                CreatureData creatureData = CreatureDataManager.GetData(this.curDataId);                
                this.itemNameLabel.text = string.Format(StringTableManager.GetString(UIText.GetCreatureGene), creatureData.name);
                this.descriptionLabel.text = string.Format(StringTableManager.GetString(UIText.HeroGeneRewardDesc), creatureData.name);                
                break;
            case RewardType.Gold:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonGold);
                this.descriptionLabel.text = StringTableManager.GetString(UIText.DetailDescriptionGold);
                break;
            case RewardType.RedRuby:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonCash);
                this.descriptionLabel.text = StringTableManager.GetString(UIText.DetailDescriptionCash);
                break;
            case RewardType.ManaStone:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonManaStone);
                this.descriptionLabel.text = StringTableManager.GetString(UIText.DetailDescriptionManastone);
                break;
            case RewardType.Stamina:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonEnergy);
                this.descriptionLabel.text = StringTableManager.GetString(UIText.DetailDescriptionStamina);
                break;
            case RewardType.FriendshipPoint:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonMailFriendshipBox);
                this.descriptionLabel.text = StringTableManager.GetString(UIText.DetailDescriptionFriendshipPoint);
                break;   
            case RewardType.Coin:
                this.itemNameLabel.text = StringTableManager.GetString(UIText.CommonCoin);
                // Unlike the other cases, the Coin description is read from the string table by
                // numeric value rather than by a UIText key.
                this.descriptionLabel.text = StringTableManager.GetStringAtValue(36883);
                break; 
        }        
    }
    /// <summary>
    /// Differs from OnClickOKButton only in the sound played; the icon is destroyed after the
    /// window closes so the next UpdateDisplay starts empty.
    /// </summary>
    private void OnClickClose(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);        
        GUIManager.instance.CloseWindow(WindowType.RewardDetailPopup);
        this.ClearIcon();
    }
    private void OnClickOKButton(GameObject go) {        
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.CloseWindow(WindowType.RewardDetailPopup);
        this.ClearIcon();
    }
}
