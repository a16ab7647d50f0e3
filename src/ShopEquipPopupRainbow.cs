/*
 * Shows a time-limited event capsule popup with a single offer and a set offer, both priced in
 * RedRuby. Awake clones one list item per set-slot parent and loads two notice sprites from an
 * asset bundle. SetShopData looks up the event's set-equipment record by the single offer's
 * shopId. It then fills banners, labels, prices and three set list items, switches between the
 * event and normal layouts, and starts a coroutine that keeps the remaining-time label current.
 * Buttons send purchases to the inherited AskUseCapsule, open a detail window filtered by the
 * event number, show a web page, or close. Handlers and the back action are attached in OnEnable
 * and detached in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopEquipPopupRainbow : ShopEquipPopup
{
    [SerializeField] UIButton closeButton;
    [SerializeField] UIButton infoButton;

    [SerializeField] protected UILabel periodLabel;
    [SerializeField] protected UILabel shopNameLabel;
    [SerializeField] protected GameObject set3EquipParent;
    [SerializeField] protected GameObject[] set3SetEquipParents;
    [SerializeField] protected UILabel setRateExplainLabel;
    [SerializeField] protected UILabel setListExplainLabel;
    [SerializeField] protected UISprite[] shopDataImage;

    [SerializeField] UILabel explain10TimesCapsume;
    [SerializeField] protected UILabel oneCapsulePriceLabel;
    [SerializeField] protected UILabel setCapsulePriceLabel;
    [SerializeField] protected UIButton oneCapsuleButton;
    [SerializeField] protected UIButton setCapsuleButton;
    [SerializeField] protected UIButton detailButton;
    [SerializeField] GameObject eventShopProduct;
    [SerializeField] protected GameObject normalImageGroup;
    [SerializeField] UISprite normalSprite;

    [SerializeField] UISprite[] noticeSprite;

    /// <summary>
    /// Set by SetShopData. OnClickDetailButton reads isOnEvent and the event string ids from it, so
    /// it must be non-null by the time the detail button can be clicked.
    /// </summary>
    protected ShopEventSetEquip shopEventSetEquip = null;

    private ShopData oneCapsuleShopData;
    private ShopData setCapsuleShopData;
    private ShopEventInfo currentShopEventInfo;

    private ShopEquipPopupRainbowListItem[] equipListItem;

    protected override void Awake()
    {
        // add item. 
        WidgetGUIPrefabs widgetGui = (WidgetGUIPrefabs)GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs);

        // Makes one list item per slot parent. SetShopData indexes items 0 to 2 directly, so the
        // inspector array needs at least three parents.
        equipListItem = new ShopEquipPopupRainbowListItem[set3SetEquipParents.Length];
        for (int i = 0; i < set3SetEquipParents.Length; i++)
        {
            // Clones the template held by the shared widget prefab window. The clones stay
            // unparented until SetShopData moves them under their slots.
            GameObject obj = (GameObject)Instantiate(widgetGui.shopEquipPopupRainbowListItem.gameObject);
            equipListItem[i] = obj.GetComponent<ShopEquipPopupRainbowListItem>();
        }

        purchaseType = RewardType.RedRuby;
        priceSpriteName = SpriteManager.GetShopMoneyIconName(purchaseType);
        
        string assetBundle = "/Resources/Atlas/Icon/GUI_JP_ImageFont_01";
        // The resolved bundle path is split on '/' to take its last segment and then cut at the
        // first '.', so "dir/Name.ext" gives the atlas name "Name".
        assetBundle = ResourceManager.GetAssetBundlePath(assetBundle);

        string[] splitStringPath = assetBundle.Split(new char[] { '/' });
        string atlasFileName = splitStringPath[splitStringPath.Length - 1];
        atlasFileName = atlasFileName.Split(new char[] { '.' })[0];

        // Both notice sprites load the same atlas from the bundle and differ only in sprite name.
        noticeSprite[0].atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(assetBundle, atlasFileName);
        noticeSprite[0].spriteName = "ImgFontJP_Notice_01";

        noticeSprite[1].atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(assetBundle, atlasFileName);
        noticeSprite[1].spriteName = "ImgFontJP_Notice_02";

        base.Awake();
    }

    protected override void OnEnable()
    {
        // Registers OnClickCloseButton as the back action so a back input closes the popup.
        // OnDisable removes it.
        InputController.instance.PushPopup(OnClickCloseButton, false);

        UIEventListener.Get(oneCapsuleButton.gameObject).onClick += OnClickOneCapsuleButton;
        UIEventListener.Get(setCapsuleButton.gameObject).onClick += OnClickSetCapsuleButton;
        UIEventListener.Get(detailButton.gameObject).onClick += OnClickDetailButton;
        UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
        UIEventListener.Get(infoButton.gameObject).onClick += OnClickInfoButton;
    }

    protected override void OnDisable()
    {
            // Teardown checks the controller and the purchase and detail buttons for null, because
            // they may already be gone when OnDisable runs.
            if (InputController.instance != null)
            {
                InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
            }

            if (oneCapsuleButton != null)
            {
                UIEventListener.Get(oneCapsuleButton.gameObject).onClick -= OnClickOneCapsuleButton;
            }

            if (setCapsuleButton != null)
            {
                UIEventListener.Get(setCapsuleButton.gameObject).onClick -= OnClickSetCapsuleButton;
            }

            if (detailButton != null)
            {
                UIEventListener.Get(detailButton.gameObject).onClick -= OnClickDetailButton;
            }

            UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
            UIEventListener.Get(infoButton.gameObject).onClick -= OnClickInfoButton;
    }

    void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Must run after Awake, which creates the list items used below. If there is no set-equipment
    /// record for the single offer's shopId, the method returns right after storing the offers and
    /// event info. In that case no labels change and no timer starts.
    /// </summary>
    public void SetShopData(ShopEventInfo shopEventInfo, ShopData oneCapsuleShopData, ShopData setCapsuleShopData)
    {
        this.oneCapsuleShopData = oneCapsuleShopData;
        this.setCapsuleShopData = setCapsuleShopData;

        currentShopEventInfo = shopEventInfo;
        shopEventSetEquip = ShopManager.instance.GetEventSetEquip(oneCapsuleShopData.shopId);
        if (shopEventSetEquip == null)
        {
            return;
        }

        // The event image always goes to shopDataImage[0]. The banner goes to shopDataImage[1] in
        // the event layout or to normalSprite otherwise, matching the group that is made visible
        // further down.
        shopDataImage[0].atlas = AtlasManager.GetAtlasAsAtalsTableSprite(shopEventSetEquip.eventImage, string.Empty);
        shopDataImage[0].spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(shopEventSetEquip.eventImage, string.Empty);

        // normal shopdata를 사용할 때
        if (Global.IsValidValue(shopEventSetEquip.isOnEvent))
        {
            shopDataImage[1].atlas = AtlasManager.GetAtlasAsAtalsTableSprite(shopEventSetEquip.bannerImage, string.Empty);
            shopDataImage[1].spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(shopEventSetEquip.bannerImage, string.Empty);
        }
        else
        {
            normalSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(shopEventSetEquip.bannerImage, string.Empty);
            normalSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(shopEventSetEquip.bannerImage, string.Empty);
        }

        // "이벤트 확률 한정"
        setRateExplainLabel.text = StringTableManager.GetString(UIText.RainbowGachaExplain);
        setRateExplainLabel.text = StringTableManager.instance.GetDataId(shopEventSetEquip.titleID);

        // "획득가능한 Set 리스트"
        setListExplainLabel.text = StringTableManager.GetString(UIText.RainbowGachaSetList);

        // "Rainbow Capsule"
        shopNameLabel.text = oneCapsuleShopData.name;

        // These formatted price strings are the ones later passed to AskUseCapsule.
        oneCapsulePriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), oneCapsuleShopData.gamecashPrice);
        setCapsulePriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), setCapsuleShopData.gamecashPrice);

        string capsuleOneCount = string.Format(StringTableManager.GetString(UIText.StatInteger), oneCapsuleShopData.count);
        string capsuleSetCount = string.Format(StringTableManager.GetString(UIText.StatInteger), setCapsuleShopData.count);
        // Button captions read "X " followed by the offer's count formatted with StatInteger.
        oneCapsuleButton.titleText = string.Format("X {0}", capsuleOneCount);
        setCapsuleButton.titleText = string.Format("X {0}", capsuleSetCount);

        // The explanation text comes from the set offer's description.
        explain10TimesCapsume.text = setCapsuleShopData.desc;

        // setGroupID 3개 셋팅.
        int setCount = 0;
        // Each item fills itself from one of the three set group ids, with this popup's GameObject
        // passed along. A true return is counted.
        if (equipListItem[0].SetEquipmentInfo(shopEventSetEquip.setGroupID1, this.gameObject))
        {
            setCount++;
        }

        if (equipListItem[1].SetEquipmentInfo(shopEventSetEquip.setGroupID2, this.gameObject))
        {
            setCount++;
        }

        if (equipListItem[2].SetEquipmentInfo(shopEventSetEquip.setGroupID3, this.gameObject))
        {
            setCount++;
        }

        // Moves each item under its slot with unit scale. The count is fixed at three to match the
        // three group ids.
        for (int i = 0; i < 3; i++)
        {
            Transform t = equipListItem[i].transform;
            t.parent = set3SetEquipParents[i].transform;
            t.localScale = new Vector3(1, 1, 1);
            t.localPosition = new Vector3(1, 1, 1);

        }

        // The set container is turned on in both layouts.
        set3EquipParent.SetActive(true);

        // normal shopdata를 사용할 때
        if (Global.IsValidValue(shopEventSetEquip.isOnEvent))
        {
            // Event layout: the normal image group is hidden and the event product and detail
            // button are shown. The detail button is only reachable here, when isOnEvent is valid.
            normalImageGroup.SetActive(false);

            eventShopProduct.SetActive(true);
            detailButton.gameObject.SetActive(true);
        }
        else
        {
            // Normal layout: only the normal image group shows, and the detail button is hidden.
            normalImageGroup.SetActive(true);

            eventShopProduct.SetActive(false);
            detailButton.gameObject.SetActive(false);
        }

        // Stops any earlier timer first, so calling SetShopData again leaves a single countdown
        // running.
        StopAllCoroutines();
        StartCoroutine(SetLeftTime());

    }

    /// <summary>
    /// Every 0.2 seconds, writes the left-time prefix and the remaining time until
    /// currentShopEventInfo.endTime. When GetDestTimeString reports expiry, it stops all coroutines
    /// on this component, which ends the loop.
    /// </summary>
    IEnumerator SetLeftTime()
    {
        while (true)
        {
            bool isExpired;

            periodLabel.text = string.Format("{0} {1}", StringTableManager.GetString(UIText.CommonLeftTime), GameRule.instance.GetDestTimeString(currentShopEventInfo.endTime, out isExpired));

            if (isExpired)
            {
                StopAllCoroutines();
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnClickCloseButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupRainbow);
    }

    /// <summary>
    /// Opens an in-app web page titled with the set list label text.
    /// </summary>
    public void OnClickInfoButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        NPA.NPAccount.Instance.ShowWeb(setListExplainLabel.text, "http://m.forum.example/forum/thread/7940");
    }

    void OnClickOneCapsuleButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Passes the single offer and its displayed price text to the inherited confirmation flow.
        AskUseCapsule(oneCapsuleShopData, oneCapsulePriceLabel.text);
    }

    void OnClickSetCapsuleButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Passes the set offer and its displayed price text.
        AskUseCapsule(setCapsuleShopData, setCapsulePriceLabel.text);
    }

    /// <summary>
    /// Collects SpecialGachaList rows whose listNo equals the event's isOnEvent value. If none
    /// match, nothing opens. Otherwise it opens the event window, loads the rows and event strings,
    /// and only then calls OpenWindow.
    /// </summary>
    void OnClickDetailButton(GameObject go)
    {
        List<SpecialGachaList> specialGachaList = new List<SpecialGachaList>();
        foreach (SpecialGachaList data in SpecialGachaListManager.instance.data)
        {
            if (data.listNo == shopEventSetEquip.isOnEvent)
            {
                specialGachaList.Add(data);
            }
        }

        if (specialGachaList.Count <= 0)
        {
            return;
        }
        ShopEquipPopupEventGUI eventGUI = (ShopEquipPopupEventGUI)GUIManager.instance.OpenAndReturnWindow(WindowType.ShopEquipPopupEventGUI);
        eventGUI.InitDataTable(specialGachaList);
        eventGUI.SetEventString(shopEventSetEquip.eventTitleStringID, shopEventSetEquip.eventDescriptionStringID);
        eventGUI.OpenWindow();
    }

    /// <summary>
    /// Tutorial hook. ShopGachaFirstListItemButton maps to the single-capsule button, which is
    /// registered only while active. Other phases register nothing.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject registerEventButton = null;

        switch (uiType)
        {
            case TutorialUIBtnPhase.ShopGachaFirstListItemButton:
                registerEventButton = oneCapsuleButton.gameObject;
                break;
            default:
                break;
        }

        if (registerEventButton != null && registerEventButton.activeSelf)
        {
            evnetbtn.SetEventGameObject(registerEventButton, registerEventButton.transform.parent, -1);
        }
    }
}
