/*
 * Shows the red ruby capsule popup for an event set-equipment shop, which offers a single capsule
 * and a set capsule. Awake creates one list item per three-set slot and sets the price sprite
 * before the base subscription. SetShopData fills labels, images and set items from the event's
 * ShopEventSetEquip, places the items in the three- or two-slot layout, and starts a coroutine
 * that refreshes the remaining time. The capsule buttons pass their ShopData and price label text
 * to the base AskUseCapsule. OnEnable and OnDisable add and remove the button handlers and the
 * back-key popup action as a pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopEquipPopupBlack : ShopEquipPopup
{
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    protected UILabel periodLabel;
    [SerializeField]
    protected UILabel shopNameLabel;

    [SerializeField]
    protected GameObject set3EquipParent;
    [SerializeField]
    protected GameObject[] set3SetEquipParents;
    [SerializeField]
    protected GameObject set2EquipParent;
    [SerializeField]
    protected GameObject[] set2SetEquipParents;

    [SerializeField]
    protected UILabel setRateExplainLabel;

    [SerializeField]
    protected UISprite[] shopDataImage;

    [SerializeField]
    private UILabel explain10TimesCapsume;

    [SerializeField]
    protected UILabel oneCapsulePriceLabel;
    [SerializeField]
    protected UILabel setCapsulePriceLabel;

    [SerializeField]
    protected UIButton oneCapsuleButton;
    [SerializeField]
    protected UIButton setCapsuleButton;
    [SerializeField]
    protected UIButton detailButton;
    [SerializeField]
    private GameObject eventShopProduct;

    [SerializeField]
    private GameObject detailInfoParent;
    [SerializeField]
    protected UILabel detailTitleLabel; // 이벤트 제목.
    [SerializeField]
    protected UILabel detailExplainLabel; // 이벤트 설명.

    protected ShopEventSetEquip shopEventSetEquip;

    /// <summary>
    /// Both are set by SetShopData and read by the capsule button handlers, so they are null until
    /// SetShopData runs.
    /// </summary>
    private ShopData oneCapsuleShopData;
    private ShopData setCapsuleShopData;

    private ShopEventInfo currentShopEventInfo;

    /// <summary>
    /// Sized to set3SetEquipParents.Length. SetShopData uses indexes 0 to 2, so at least three
    /// parents must be assigned.
    /// </summary>
    private ShopEquipPopupBlackListItem[] equipListItem;

    protected override void Awake()
    {        
        // 아이템 리스트 아이템은 이 팝업에서 인스턴스화 하여 생성. pool처럼 미리 만든다.
        WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // Items are created without a parent here; SetShopData later moves them under the slot
        // parents.
        equipListItem = new ShopEquipPopupBlackListItem[set3SetEquipParents.Length];
        for (int i = 0; i < set3SetEquipParents.Length; i++)
        {
            GameObject createdGameObject = Instantiate(widgetPrefab.shopEquipPopupBlackListItem.gameObject) as GameObject;
            equipListItem[i] = createdGameObject.GetComponent<ShopEquipPopupBlackListItem>();
        }
        // Set before base.Awake so the price sprite is ready before any purchase flow starts.
        purchaseType = RewardType.RedRuby;
        priceSpriteName = SpriteManager.GetShopMoneyIconName(purchaseType);
        base.Awake();
    }

    protected override void OnEnable()
    {
        InputController.instance.PushPopup(OnClickCloseButton, false);
        UIEventListener.Get(oneCapsuleButton.gameObject).onClick += OnClickOneCapsuleButton;
        UIEventListener.Get(setCapsuleButton.gameObject).onClick += OnClickSetCapsuleButton;
        UIEventListener.Get(detailButton.gameObject).onPress += OnPressDetailButton;
        UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        // Hides the detail panel so it does not stay open if the popup closes while the detail
        // button is held.
        detailInfoParent.SetActive(false);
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
            UIEventListener.Get(detailButton.gameObject).onPress -= OnPressDetailButton;
        }
        UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
    }

    /// <summary>
    /// Calls the base method so the buy-complete event handler is removed.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// 1회 캡슐, 10회 캡슐 순으로 넘어와야 함.
    /// </summary>
    public void SetShopData(ShopEventInfo shopEventInfo, ShopData oneCapsuleShopData, ShopData setCapsuleShopData)
    {        
        // Both ShopData values are stored before the lookup below, so the buttons keep their data
        // even if that lookup fails.
        this.oneCapsuleShopData = oneCapsuleShopData;
        this.setCapsuleShopData = setCapsuleShopData;

        currentShopEventInfo = shopEventInfo;

        // The event entry is found by the single capsule's shopId. When none matches, the method
        // returns before any label changes or timer start, so the earlier contents stay on screen.
        shopEventSetEquip = ShopManager.instance.GetEventSetEquip(oneCapsuleShopData.shopId);
        
        // 맞는 데이터가 없는 경우는 return..
        if (shopEventSetEquip == null) { return; }

        // shopData 기반으로 초기화..
        UIAtlas mainImageAtlas = AtlasManager.GetAtlasAsAtalsTableSprite(shopEventSetEquip.eventImage);
        string mainImageSpriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(shopEventSetEquip.eventImage);
        // Every image in shopDataImage gets the same event sprite.
        for (int i = 0; i < shopDataImage.Length; i++)
        {
            shopDataImage[i].atlas = mainImageAtlas;
            shopDataImage[i].spriteName = mainImageSpriteName;
        }

        // 세트 확률 관련 텍스트..
        setRateExplainLabel.text = StringTableManager.instance.GetDataId(shopEventSetEquip.titleID);

        // 상점 명.
        shopNameLabel.text = oneCapsuleShopData.name;

        // 구매 프라이스 텍스트들..
        oneCapsulePriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), oneCapsuleShopData.gamecashPrice);
        // These formatted label texts are later passed to AskUseCapsule as the price text for the
        // confirm box.
        setCapsulePriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), setCapsuleShopData.gamecashPrice);

        // 갯수 관련 텍스트.
        string oneCapsuleCountText = string.Format(StringTableManager.GetString(UIText.StatInteger), oneCapsuleShopData.count);
        string setCapsuleCountText = string.Format(StringTableManager.GetString(UIText.StatInteger), setCapsuleShopData.count);
        // Button titles are the formatted count prefixed by "X ".
        oneCapsuleButton.titleText = string.Format("X {0}", oneCapsuleCountText);
        setCapsuleButton.titleText = string.Format("X {0}", setCapsuleCountText);
        explain10TimesCapsume.text = setCapsuleShopData.desc;

        // 상세보기 텍스트.
        detailTitleLabel.text = StringTableManager.instance.GetDataId(shopEventSetEquip.eventTitleStringID);
        detailExplainLabel.text = StringTableManager.instance.GetDataId(shopEventSetEquip.eventDescriptionStringID);        

        #region 세트별 표시..
        // SetEquipmentInfo shows an item and returns true only for a valid group ID, so
        // activeCount is the number of valid set groups.
        int activeCount = 0;
        if (equipListItem[0].SetEquipmentInfo(shopEventSetEquip.setGroupID1)) { activeCount++; }
        if (equipListItem[1].SetEquipmentInfo(shopEventSetEquip.setGroupID2)) { activeCount++; }
        if (equipListItem[2].SetEquipmentInfo(shopEventSetEquip.setGroupID3)) { activeCount++; }

        // With one or zero valid groups neither branch runs, and both layout parents keep their
        // previous active state.
        if (activeCount == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                Transform tr = equipListItem[i].transform;
                // Setting Transform.parent keeps the world transform, so scale and position are
                // set again afterwards in the slot's local space.
                tr.parent = set3SetEquipParents[i].transform;
                tr.localScale = new Vector3(1f, 1f, 1f);
                tr.localPosition = new Vector3(1f, 1f, 1f);
            }
            set3EquipParent.SetActive(true);
            set2EquipParent.SetActive(false);
        }
        else if (activeCount == 2)
        {
            for (int i = 0; i < 2; i++)
            {
                Transform tr = equipListItem[i].transform;
                tr.parent = set2SetEquipParents[i].transform;
                tr.localScale = new Vector3(1f, 1f, 1f);
                tr.localPosition = new Vector3(1f, 1f, 1f);
            }
            set3EquipParent.SetActive(false);
            set2EquipParent.SetActive(true);
        }
        #endregion

        // 이벤트중인 상품인 경우 활성화..
        if (oneCapsuleShopData.iconTag == 3)
        {
            eventShopProduct.SetActive(true);
        }
        else
        {
            eventShopProduct.SetActive(false);
        }

        // 남은 시간 루틴...
        StopAllCoroutines();
        // The StopAllCoroutines call just before this ends any earlier timer, so calling
        // SetShopData again leaves only one refresh loop running.
        StartCoroutine(SetLeftTime());
    }

    /// <summary>
    /// Refreshes the remaining-time label every 0.2 seconds from currentShopEventInfo.endTime, so
    /// it needs SetShopData first. Once the time string reports the event as expired,
    /// StopAllCoroutines ends the loop at its next yield, and the last text stays shown.
    /// </summary>
    IEnumerator SetLeftTime()
    {
        while(true)
        {
            bool isExpired;
            periodLabel.text = string.Format("{0} {1}", StringTableManager.GetString(UIText.CommonLeftTime), GameRule.instance.GetDestTimeString(currentShopEventInfo.endTime, out isExpired));
            if (isExpired) { StopAllCoroutines(); }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Also registered in OnEnable as the back-key action through PushPopup.
    /// </summary>
    public void OnClickCloseButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupBlack);
    }

    void OnClickOneCapsuleButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        AskUseCapsule(oneCapsuleShopData, oneCapsulePriceLabel.text);
    }

    void OnClickSetCapsuleButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        AskUseCapsule(setCapsuleShopData, setCapsulePriceLabel.text);
    }

    /// <summary>
    /// The panel gets the press state: true while the button is held and false on release, so the
    /// details show only during the press.
    /// </summary>
    void OnPressDetailButton(GameObject go, bool state)
    {
        detailInfoParent.SetActive(state);
    }
}
