/*
 * Shows a confirmation popup that lists the goods inside a package. SetShopitem reads the
 * package's shop IDs, builds one row per dictionary entry and lays the rows out along the gap
 * offset. OnEnable and OnDisable wire and unwire the button clicks and the popup back action.
 * OnDisable also destroys the rows, so each opening needs a new SetShopitem call. Pressing OK
 * closes the window and then raises OnClickOKButtonEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NPA;

public class ShopCheckPackages : WindowGUI
{

    [SerializeField] UILabel titleLabel;
    [SerializeField] UILabel shopItemNameLabel;            
    [SerializeField] UILabel priceLabel;
    [SerializeField] SpriteOnOff showSpecialTradeLowButton;
    [SerializeField] SpriteOnOff showPurchaseTradeLowButton;
    [SerializeField] UIButton OKButton;
    /// <summary>
    /// Offset added for each row after the first; its x also sets how far the first row is shifted
    /// from the prefab position.
    /// </summary>
    [SerializeField] Vector3 gap = new Vector3(-5f, 0f, 0f);

    [SerializeField] GameObject itemParents;

    /// <summary>
    /// Rows built by SetShopitem; OnDisable destroys them and sets this back to null.
    /// </summary>
    private ShopCheckPackagesItem[] items;



    protected override void Awake()
    {
        base.Awake();

        titleLabel.text = StringTableManager.GetString(UIText.ShopCheckItem);
        showSpecialTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowSpecialTradeLow));
        showPurchaseTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowPurchaseTradeLow));

        OKButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Ok);

    }

    public delegate void OnClickOKButtonHandler();
    public OnClickOKButtonHandler OnClickOKButtonEvent;

	protected override void OnEnable()
	{
        // Registers OnClickOKButton as the popup's back action, so backing out acts like OK;
        // OnDisable removes it again.
        InputController.instance.PushPopup(OnClickOKButton,false);

        UIEventListener.Get(showSpecialTradeLowButton.gameObject ).onClick += OnClickShowSpecialTradeLowButton;
        UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick += OnClickShowPurchaseTradeLowButton;
        UIEventListener.Get(OKButton.gameObject ).onClick += OnClickOKButton;
    }

    protected override void OnDisable()
    {

        InputController.instance.RemoveAtPopupAction(OnClickOKButton);

        // Each button is checked before unsubscribing, so a missing reference skips its handler
        // instead of throwing.
        if (showSpecialTradeLowButton != null)
        {
            UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick -= OnClickShowSpecialTradeLowButton;
        }
        if (showPurchaseTradeLowButton != null)
        {
            UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick -= OnClickShowPurchaseTradeLowButton;
        }
        if (OKButton != null)
        {
            UIEventListener.Get(OKButton.gameObject).onClick -= OnClickOKButton;
        }       

        // Destroys every row from the last SetShopitem call so the next call starts from an empty
        // list.
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++ )
            {            
                UtilFunc.Destroy(items[i].gameObject);
            }
        }

        items = null;
    }


    public void SetShopitem(string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount, int packageId = -1)
    {          
        PackageProductData package = null;
        PackageData pData = null;

        int tempShopID = 0;

        pData = PackageDataManager.GetData(packageId);
        // With the default packageId of -1 or any unknown ID, the method returns before building
        // rows or setting the labels.
        if (pData != null)
        {
            package = new PackageProductData(null);
        }
        else
        {
            return;
        }

        // Package columns 3 through 22 hold up to 20 shop IDs; each is parsed with int.Parse,
        // which throws on a non-numeric column, and only valid IDs are added.
        for (int i = 3; i <= 22; ++i)
        {
            tempShopID = int.Parse(pData.GetValueAtIndex(i).ToString());
            if(Global.IsValidValue(tempShopID))
                package.AddItemShopData(ShopDataManager.GetData(tempShopID));
        }

        int idx = 0;
        // The array holds one slot for each dictionary entry, matching the foreach below.
        items = new ShopCheckPackagesItem[package.itemShopDataDic.Count];

        Vector3 targetPos;
        targetPos = new Vector3();

        foreach (KeyValuePair<ShopData, PackageProductData.CountInfo> element in package.itemShopDataDic)
        {            
            ShopData shopData = element.Key;
            WidgetGUIPrefabs gui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            ShopCheckPackagesItem itemPrefab = gui.shopCheckPackagesItem;

            items[idx] = GameObject.Instantiate(itemPrefab) as ShopCheckPackagesItem;             
            UtilFunc.SetTransform(items[idx].gameObject, itemParents.transform, itemPrefab.transform);
            items[idx].Setitem(shopData, element.Value.itemCount, element.Value.bonusCount);
            items[idx].gameObject.SetActive(true);
                                
            // The first row starts at its own position shifted by -gap.x/2 per row; with gap.x -5
            // and 4 rows that is +10, and each later row adds -5, giving x offsets +10, +5, 0, -5.
            if(idx!=0)
            {
                targetPos += gap;
            }
            else
            {
                targetPos = items[idx].transform.localPosition;
                targetPos.x += (-1f * (gap.x / 2) * package.itemShopDataDic.Count);            
            }
                       
            items[idx].transform.localPosition = targetPos;

            idx++;
           
        }

		// Labels are set only after the rows are built, so the early return leaves them unchanged.
		shopItemNameLabel.text = shopItemName;
		priceLabel.text = price;
	}


    public void OnClickShowSpecialTradeLowButton(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Opens a terms page in a web view titled with the button's on label.
		NPAccount.Instance.ShowWeb(showSpecialTradeLowButton.GetOnLabel(),"http://m.terms.example/terms/45");
    }

    public void OnClickShowPurchaseTradeLowButton(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NPAccount.Instance.ShowWeb(showPurchaseTradeLowButton.GetOnLabel(),"http://m.terms.example/terms/43");
    }

    public void OnClickOKButton(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The window is closed before the listener runs, so any handler sees it already closed.
		GUIManager.instance.CloseWindow(WindowType.ShopCheckPackages);        

        OnClickOKButtonHandler delegateMethod = OnClickOKButtonEvent;
        if (delegateMethod != null)
        {
            delegateMethod();
        }
    }
}
