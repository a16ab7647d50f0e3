/*
 * Shows a shop reward as an icon with a count. The atlas and sprite come from a shop or
 * content-shop record looked up by ID, and the count label uses the localized item-count format.
 * Clicks are forwarded to OnSelectIcon only while the icon is enabled.
 */
using UnityEngine;

public class PortraitIconAsGacha : PortraitIconBase
{
	[SerializeField] UILabel uiCount;

	[SerializeField] GameObject uiCountGroup;
	[SerializeField] GameObject uiNormalBackground;
	[SerializeField] GameObject uiEvenCoinShopBackground;
	[SerializeField] GameObject uiEffectBackground;

	void Awake()
	{
	}

	void OnEnable()
	{
		if (gameObject != null)
		{ 
			UIEventListener.Get(gameObject).onClick += OnSelectIcon;
		}
	}

	void OnDisable()
	{
		if (gameObject != null)
		{
			UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
		}
	}

	void Start()
	{
	}

	void OnDestroy()
	{
	}

	public override void UpdateDisplay()
	{
		base.UpdateDisplay();

		uiCount.text = string.Empty;

		ShowFrame(true);
	}

	/// <summary>
	/// isCountActive goes to the base reward display and also toggles the count group. The count
	/// text is filled in even when the group is hidden.
	/// </summary>
	public void UpdateDisplay(int shopID, int count, bool isCountActive = true)
	{
		base.UpdateDisplay(RewardType.SHOP, count, isCountActive);

		uiCount.text = string.Format(StringTableManager.GetString(UIText.ItemCount), count);

		ShopData data = ShopDataManager.GetData(shopID);
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsShopData(data);
		uiCreatureIlust.spriteName = SpriteManager.GetSpriteAsShopData(data);

		uiCountGroup.SetActive(isCountActive);

		ShowFrame(true);
	}

	/// <summary>
	/// Same steps as the shop overload, but the record comes from the content-shop table.
	/// </summary>
	public void UpdateDisplayContentShop(int contentShopID, int count, bool isCountActive = true)
	{
		base.UpdateDisplay(RewardType.SHOP, count, isCountActive);

		uiCount.text = string.Format(StringTableManager.GetString(UIText.ItemCount), count);

		ShopContentsData data = ShopContentsDataManager.GetData(contentShopID);
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsShopData(data);
		uiCreatureIlust.spriteName = SpriteManager.GetSpriteAsShopData(data);

		uiCountGroup.SetActive(isCountActive);

		ShowFrame(true);		
	}

	/// <summary>
	/// The normal and event-coin-shop backgrounds are mutually exclusive: true shows only the event
	/// one, false only the normal one.
	/// </summary>
	public override void ShowBigBackground(bool isShow)
	{
		uiNormalBackground.SetActive(!isShow);
		uiEvenCoinShopBackground.SetActive(isShow);
    }

    public override void HideStatOnOff(bool isActive)
    {
        // Toggles the count label's parent, so the whole count block shows or hides together.
        uiCount.transform.parent.gameObject.SetActive(isActive);
    }

	public override void ShowFrame(bool isActive)
	{
	}
}
