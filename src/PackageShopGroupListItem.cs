/*
 * Drives one row of the package group list. UpdateDisplay shows the popup title, the first
 * generated description line, the banner sprite, and an end date only when every shop in the
 * package group shares one event end time. SetData stores the popup id and close handler. A click
 * opens that popup through PackageShopManager, and the click listener is added on enable and
 * removed on disable, so the subscription is held only while the row is active.
 */
using UnityEngine;

public class PackageShopGroupListItem : MonoBehaviour
{
    [SerializeField]
    private UILabel uiPackageName;
    [SerializeField]
    private UILabel uiPackageDescription;
    [SerializeField]
    private UILabel uiPacakgeDate;
    [SerializeField]
    private UISprite uiPacakgeSprite;

    /// <summary>
    /// Starts at -1 until SetData gives the row a real id.
    /// </summary>
    private int _packagePopupId = -1;

    public WindowGUI.OnCloseHandler onClosePopup;

    int packagePopupId
    {
        get { return this._packagePopupId; }
        set { this._packagePopupId = value; }
    }

    void Awake()
    {
        uiPackageName.text = string.Empty;
        uiPackageDescription.text = string.Empty;
        uiPacakgeDate.text = string.Empty;
    }

    void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += OnClickListItem;
    }

    void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnClickListItem;
    }

    public void UpdateDisplay(string name, string desc = null, string date = null)
    {
        uiPackageName.text = name;
        uiPackageDescription.text = desc;
        uiPacakgeDate.text = date;
    }

    public void UpdateDisplay(PackagePopUpTable popupTable)
    {
        // The name and description are shown only when their flags equal 1; any other value blanks
        // the label.
        if (popupTable.nameon == 1)
        {
            uiPackageName.text = popupTable.popupTite;
        }
        else
        {
            uiPackageName.text = string.Empty;
        }

        if (popupTable.descon == 1)
        {
            string[] strs = PackageShopManager.instance.GeneratePackageSaleDesc(popupTable.popupId);
            // Only the first string generated for the popup id is displayed.
            uiPackageDescription.text = strs[0];
        }
        else
        {
            uiPackageDescription.text = string.Empty;
        }

         uiPacakgeSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(popupTable.banner, string.Empty);
                uiPacakgeSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(popupTable.banner, string.Empty);

        ShopData[] shopDatas = ShopDataManager.instance.GetAllShopDatasByPackageGroupId(popupTable.packagegroupId);
        ShopEventInfo shopEventInfo = ShopManager.instance.GetPackageEventInfo(shopDatas[0].shopId);

        // When the first shop has no event info, the date is blanked and the loop is skipped.
        if (shopEventInfo == null)
        {
            uiPacakgeDate.text = string.Empty;
            return;
        }

        // The first shop's end time is the reference. The loop checks every shop, including the
        // first again, and any shop without event info or with a different end time sets
        // DateTime.MinValue as a "no common date" marker. For example, three shops ending at the
        // same moment show that time, but if one differs the label is left blank.
        System.DateTime dateTime = ShopManager.instance.GetPackageEventInfo(shopDatas[0].shopId).endTime;

        for (int i = 0; i < shopDatas.Length; i++)
        {
            shopEventInfo = ShopManager.instance.GetPackageEventInfo(shopDatas[i].shopId);
            if (shopEventInfo == null || dateTime != shopEventInfo.endTime)
            {
                dateTime = System.DateTime.MinValue;
                break;
            }
        }

        if (dateTime == System.DateTime.MinValue)
        {
            uiPacakgeDate.text = string.Empty;
        }
        else
        {
            // The format string receives month, day, hour and minute, in that order.
            uiPacakgeDate.text = string.Format(StringTableManager.GetString(UIText.InfinityDungeonRankingRegTime), dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);
        }
    }

    public void SetData(int id, WindowGUI.OnCloseHandler onClosePopup = null)
    {
        packagePopupId = id;
        this.onClosePopup = onClosePopup;
    }

    private void OnClickListItem(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Clicks are ignored while the stored id counts as invalid, as with the initial -1.
        if (Global.IsInvalidValue(packagePopupId))
            return;

        PackageShopManager.instance.ShowPopup(packagePopupId, onClosePopup);
    }
}
