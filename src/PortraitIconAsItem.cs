/*
 * Portrait icon that shows a reward, an expedition artifact, an event coin, an inventory item or a
 * shop category, with a count label and several overlay objects. Each UpdateDisplay overload first
 * calls the base overload, then picks an atlas and sprite through a lookup matched to its data
 * kind, and then resets the overlays. Those resets leave select, can-select and effect background
 * off and the frame on, and show the event-coin background only for event coins. Awake localizes
 * the impossible title and attaches the click handler, and OnDestroy detaches it. Selection and
 * impossible state are cached in base-class flags.
 */
using UnityEngine;

public class PortraitIconAsItem : PortraitIconBase
{
	[SerializeField]
	UILabel uiCount;
	[SerializeField]
	GameObject uiCountGroup;
	[SerializeField]
	protected UISprite uiFrame;
	[SerializeField]
	private GameObject uiSelectIcon;
	[SerializeField]
	private GameObject uiCanIcon;
	[SerializeField]
	private GameObject uiImpossibleIcon;
	[SerializeField]
	private UILabel uiImpossibleTitle;
	[SerializeField]
	private GameObject uiEffectBackground;
	[SerializeField]
	private GameObject uiOffImage;
	[SerializeField]
	private GameObject uiEvenCoinBackground;
	[SerializeField]
	private GameObject uiNormalBackground;
	[SerializeField]
	private GameObject uiEvenCoinShopBackground;
	[SerializeField]
	private GameObject uiGoodsBackground;
	

	void Awake()
	{
		uiImpossibleTitle.text = StringTableManager.GetString(UIText.EquipImpossibleTitle);
		// The handler is attached once here and removed only in OnDestroy, so it stays attached
		// while the object is disabled and re-enabled.
		UIEventListener.Get(this.gameObject).onClick += new UIEventListener.VoidDelegate(OnSelectIcon);
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	
	void Start ()
	{
	
	}

	void OnDestroy()
	{
		if( this.gameObject != null )
		{
			UIEventListener.Get(this.gameObject).onClick -= new UIEventListener.VoidDelegate(OnSelectIcon);
		}
	}
	
	/// <summary>
	/// This resets the icon but doesn't touch uiCountGroup, so the count group keeps whatever
	/// active state the last overload gave it.
	/// </summary>
	public override void UpdateDisplay()
	{
		base.UpdateDisplay();

		uiCount.text = string.Empty;
		ShowOffImage(false);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		ShowOnOffEventCoin(false);
	}
	
	public override void UpdateDisplay(RewardType type, int count, bool isCountActive = true)
	{
		base.UpdateDisplay(type, count, isCountActive);

		// The count goes through the localized StatInteger template rather than ToString, so the
		// template decides its format.
		string strCount = string.Format(StringTableManager.GetString(UIText.StatInteger), count);
		uiCount.text = strCount;

		uiCreatureIlust.atlas = AtlasManager.GetAtlasRewardType(type);
		uiCreatureIlust.spriteName = SpriteManager.GetRewardType(type);
		ShowOffImage(false);

        uiCountGroup.SetActive(isCountActive);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		ShowOnOffEventCoin(false);
	}
	
	/// <summary>
	/// Unlike the reward and coin overloads, this one doesn't call ShowOffImage, so the off image
	/// keeps its previous state; the count group is always hidden.
	/// </summary>
	public override void UpdateDisplay(ExpeditionArtifactType expeditionArtifactType)
	{
		base.UpdateDisplay(expeditionArtifactType);
		
		uiCount.text = string.Empty;
		
		uiCreatureIlust.atlas = AtlasManager.GetAtlasSelf(AtlasType.CommonIcon);
		uiCreatureIlust.spriteName = SpriteManager.GetArtifactSpriteName(expeditionArtifactType);
		
		uiCountGroup.SetActive(false);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		ShowOnOffEventCoin(false);
	}
	
	public override void UpdateDisplay(EventCoinEventInfo coinEventInfo, int count, bool isCountActive = true)
	{
		// A null event returns before the base call, so the icon keeps everything it showed
		// before.
		if( coinEventInfo == null ) { return; }
		
		base.UpdateDisplay(coinEventInfo, count, isCountActive);
		
		string strCount = string.Format(StringTableManager.GetString(UIText.StatInteger), count);
		uiCount.text = strCount;

		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(coinEventInfo.coinSpriteName);
		uiCreatureIlust.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(coinEventInfo.coinSpriteName);
		ShowOffImage(false);
        
        uiCountGroup.SetActive(isCountActive);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		// This is the only overload that turns the event-coin background on; every other one turns
		// it off.
		ShowOnOffEventCoin(true);
	}
	
	public override void UpdateDisplay ( InventoryItemData itemData, bool isCountActive)
	{
		// The cast selects the base overload for the inventory base type, and isCountActive isn't
		// passed on to it. The count comes from itemData.count.
		base.UpdateDisplay((InventoryDataBase)itemData);

		UpdateDisplayItemTable(itemData.data, itemData.count, isCountActive);
	}

	public override void UpdateDisplay (Item item, int count, bool isCountActive = true)
	{
		base.UpdateDisplay(item, count, isCountActive);
		
		UpdateDisplayItemTable(item, count, isCountActive);
	}
	
	/// <summary>
	/// This overload never writes uiCount.text, so the label keeps earlier text and isCountActive
	/// only controls whether the group is visible.
	/// </summary>
	public override void UpdateDisplay ( ShopData shopData, bool isCountActive = true)
	{
		base.UpdateDisplay(shopData, isCountActive);
		
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsShopCategory(shopData);
		uiCreatureIlust.spriteName = SpriteManager.GetShopCategory(shopData);

        uiCountGroup.SetActive(isCountActive);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		ShowOnOffEventCoin(false);
	}

	void UpdateDisplayItemTable(Item item, int count, bool isCountActive = true)
	{
		// dataID is overwritten with the item id after the base call has run.
		dataID = item.itemid;
		
		string strCount = string.Format(StringTableManager.GetString(UIText.StatInteger), count);
		uiCount.text = strCount;

		// The atlas comes from the item's function type, looked up with key 0 and the item id. The
		// sprite name is taken directly from item.itemImage.
		ItemType itemType = ItemTypeManager.GetDataWithValue(0, item.itemid);

		uiCreatureIlust.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)itemType.type);
		uiCreatureIlust.spriteName = item.itemImage;
        
        uiCountGroup.SetActive(isCountActive);

		UpdateDisplayAtSelect(false);
		UpdateDisplayAtCan(false);
		ShowFrame(true);
		UpdateDisplayAtBackground(false);
		ShowOnOffEventCoin(false);
	}
	
	public override void HideStatOnOff(bool isActive)
	{
		// This toggles the count label's parent object, not the label itself or uiCountGroup.
		uiCount.transform.parent.gameObject.SetActive(isActive);
	}
	
	public override void ShowFrame(bool isActive)
	{
		uiFrame.gameObject.SetActive(isActive);
	}

	public override void UpdateDisplayAtSelect(bool selected)
	{
		// The early return needs both the cached flag and the object's activeSelf to match. If
		// isSelected is false but the icon was activated elsewhere, the call still goes through
		// and hides it.
		if (isSelected == selected && (isSelected == uiSelectIcon.activeSelf))
		{
			return;
		}
		
		isSelected = selected;
		uiSelectIcon.SetActive(isSelected);
	}

	public override void UpdateDisplayAtCan(bool can)
	{
		// There is no cached flag here, so the state is applied on every call.
		uiCanIcon.SetActive(can);
	}

	public override void UpdateDisplayAtImpossible(bool impossible)
	{
		if (isImpossibleSelected == impossible && (isImpossibleSelected == uiImpossibleIcon.activeSelf))
		{
			return;
		}
		
		isImpossibleSelected = impossible;
		uiImpossibleIcon.SetActive(isImpossibleSelected);
	}
	
	public void UpdateDisplayAtBackground ( bool background )
	{
		uiEffectBackground.SetActive(background);
	}
	
	/// <summary>
	/// Plain ToString is used here, without the localized template that the UpdateDisplay overloads
	/// apply.
	/// </summary>
	public void UpdateDisplayAtCount(int count)
	{
		uiCount.text = count.ToString();
	}

	public void ShowOffImage(bool isShow)
	{
		uiOffImage.SetActive(isShow);
	}
	
	public void ShowOnOffEventCoin ( bool isShow )
	{
		uiEvenCoinBackground.SetActive(isShow);
	}
	
	/// <summary>
	/// The two backgrounds are exclusive: true shows the event-coin shop background and hides the
	/// normal one, and false does the reverse.
	/// </summary>
	public override void ShowBigBackground(bool isShow)
	{
		uiNormalBackground.SetActive(!isShow);
		uiEvenCoinShopBackground.SetActive(isShow);
	}
	
	public override void ShowGoodsBackground (bool isShow)
	{
		uiGoodsBackground.SetActive(isShow);
	}
}
