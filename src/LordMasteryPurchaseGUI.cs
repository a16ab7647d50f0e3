using UnityEngine;

/// <summary>
/// Pop-up that sells mastery points for gems: battle mastery or util mastery, with the price of the
/// next point. The price tier follows the points already bought.
/// </summary>
public class LordMasteryPurchaseGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitle;
	[SerializeField]
	private UILabel uiPrice;
	[SerializeField]
	private UIButton uiPurchaseButton;
	[SerializeField]
	private UIButton uiCloseButton;

	private LordMasteryType _selectedType = LordMasteryType.None;
	private ShopData _selectedShopData = null;

	public LordMasteryType selectedType { get { return _selectedType; } }
	public ShopData selectedShopData { get { return _selectedShopData; } }

	protected override void OnEnable()
	{
		UIEventListener.Get(uiPurchaseButton.gameObject).onClick += OnPurchaseButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnDisable()
	{
		if (uiPurchaseButton != null)
			UIEventListener.Get(uiPurchaseButton.gameObject).onClick -= OnPurchaseButtonPressed;
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
	}

	public void OnClickPurchaseBattleMasteryButton(GameObject go)
	{
		ShopData shopData;
		int price = GameRule.instance.GetBattlePointPurchasePrice(out shopData);
		Select(LordMasteryType.BattleMastery, shopData, price);
	}

	public void OnClickPurchaseUtilMasteryButton(GameObject go)
	{
		ShopData shopData;
		int price = GameRule.instance.GetUtilPointPurchasePrice(out shopData);
		Select(LordMasteryType.SupportMastery, shopData, price);
	}

	private void Select(LordMasteryType type, ShopData shopData, int price)
	{
		_selectedType = type;
		_selectedShopData = shopData;

		uiTitle.text = type.ToString();
		uiPrice.text = price.ToString();

		// Nothing is left to buy once the shop has no row for the next point.
		uiPurchaseButton.isEnabled = (shopData != null);
	}

	/// <summary>
	/// The price check shows the shortage message itself when gems are short.
	/// </summary>
	private void OnPurchaseButtonPressed(GameObject go)
	{
		if (_selectedShopData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShopManager.instance.IsEnablePurchasePrice(_selectedShopData);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
