using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the package shop popups and pages. PackageShopManager gives it the popup's sale data
/// and its products (SetPackageSaleData, SetPackageProductDatas); subclasses lay the products out
/// (PreparePackageProductInfo) and fill them (RefreshPackageProductInfo). Buying goes through the
/// list items and the store; only the server's buy answer (EventGenerator.OnShopBuyComplete) for a
/// product of this popup is taken as bought.
/// </summary>
public class PackageShopBaseGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	protected UILabel						uiTitleLabel;
	[SerializeField]
	protected GameObject					uiCloseButton;

	protected PackageSaleData				_packageSaleData		= null;
	protected List<PackageProductData>		_packageProductDatas	= null;
	#endregion // Variable_Member

	#region Property

	public PackageSaleData packageSaleData { get { return _packageSaleData; } }

	public List<PackageProductData> packageProductDatas { get { return _packageProductDatas; } }
	#endregion // Property

	#region Window

	protected override void Awake()
	{
		base.Awake();

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
	}

	/// <summary>
	/// Counts the popup as shown and listens for buy answers.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();

		if (_packageSaleData != null)
			PackageShopManager.instance.UpdatePopupShowData(_packageSaleData.popupId, true, false, _packageSaleData.canShowAgainInLobby);

		EventGenerator.instance.OnShopBuyComplete += OnPackageProductBuyComplete;
		RefreshPackageProductInfo();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (_packageSaleData != null)
			PackageShopManager.instance.UpdatePopupShowData(_packageSaleData.popupId, false, true, _packageSaleData.canShowAgainInLobby);

		if (EventGenerator.instance != null)
			EventGenerator.instance.OnShopBuyComplete -= OnPackageProductBuyComplete;
	}
	#endregion // Window

	#region Data

	public virtual void SetPackageSaleData(PackageSaleData packageSaleData)
	{
		_packageSaleData = packageSaleData;

		if (uiTitleLabel != null && packageSaleData != null)
			uiTitleLabel.text = packageSaleData.popupTitle;
	}

	public virtual void SetPackageProductDatas(List<PackageProductData> packageProductDatas)
	{
		_packageProductDatas = packageProductDatas;

		PreparePackageProductInfo();
		RefreshPackageProductInfo();
	}

	/// <summary>
	/// Makes the list items the products need.
	/// </summary>
	protected virtual void PreparePackageProductInfo()
	{
	}

	/// <summary>
	/// Fills the list items with the products.
	/// </summary>
	protected virtual void RefreshPackageProductInfo()
	{
	}

	protected bool IsProductOfThisPopup(int shopId)
	{
		if (_packageProductDatas == null)
			return false;

		return _packageProductDatas.Exists(e => e != null && e.packageShopData != null && e.packageShopData.shopId == shopId);
	}
	#endregion // Data

	#region Event

	/// <summary>
	/// The server answered a purchase of one of this popup's products: the items show the new
	/// state and the player is told, whose answer goes to OnNotifyBuyCompleteMessageResult.
	/// </summary>
	protected virtual void OnPackageProductBuyComplete(int shopId, Result_SHOP_BUY buyResult)
	{
		if (IsProductOfThisPopup(shopId) == false)
			return;

		RefreshPackageProductInfo();

		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageText = StringTableManager.GetString(ShopPopupMessage.CompletedItemBuyWithMail);
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
		messageBoxData.OnResultHandler += OnNotifyBuyCompleteMessageResult;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	protected virtual void OnNotifyBuyCompleteMessageResult(MessageBoxResult result)
	{
		CloseWindow();
	}

	protected virtual void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
	#endregion // Event
}
