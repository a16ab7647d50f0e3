// Stand-in for the Android in-app billing plug-in. Nothing is ever paid: the store is unavailable
// unless a test sets BillingAvailable, and a purchase reports the user cancelled unless a test sets
// TestPurchase. The inventory holds only what such a test purchase put in it.
using System.Collections.Generic;

public class BillingResult
{
	public int response;
	public string message = string.Empty;
	public GooglePurchaseTemplate purchase;

	public bool isSuccess { get { return response == 0; } }

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
}

public class GoogleProductTemplate
{
	public string SKU = string.Empty;
	public string price = string.Empty;
	public long priceAmountMicros;
	public string priceCurrencyCode = string.Empty;
	public string title = string.Empty;
	public string description = string.Empty;
}

public class GooglePurchaseTemplate
{
	public string orderId = string.Empty;
	public string packageName = string.Empty;
	public string SKU = string.Empty;
	public string developerPayload = string.Empty;
	public string signature = string.Empty;
	public string token = string.Empty;
	public long time;
	public string originalJson = "{}";
	public GooglePurchaseState state = GooglePurchaseState.CANCELED;
}

public class AndroidInventory
{
	readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
	readonly Dictionary<string, GooglePurchaseTemplate> purchases = new Dictionary<string, GooglePurchaseTemplate>();

	public GoogleProductTemplate GetProductDetails(string productId)
	{
		GoogleProductTemplate product;
		return products.TryGetValue(productId, out product) ? product : null;
	}

	public bool IsProductPurchased(string productId)
	{
		return purchases.ContainsKey(productId);
	}

	public GooglePurchaseTemplate GetPurchaseDetails(string productId)
	{
		GooglePurchaseTemplate purchase;
		return purchases.TryGetValue(productId, out purchase) ? purchase : null;
	}

	internal void AddProduct(string productId)
	{
		if (!products.ContainsKey(productId))
			products[productId] = new GoogleProductTemplate { SKU = productId };
	}

	internal void AddPurchase(GooglePurchaseTemplate purchase)
	{
		purchases[purchase.SKU] = purchase;
	}

	internal bool RemovePurchase(string productId, out GooglePurchaseTemplate purchase)
	{
		if (purchases.TryGetValue(productId, out purchase))
		{
			purchases.Remove(productId);
			return true;
		}
		return false;
	}
}

public class AndroidInAppPurchaseManager : EventDispatcherBase
{
	const int BILLING_RESPONSE_RESULT_OK = 0;
	const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
	const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
	const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;

	/// <summary>
	/// Set by a test to let the store connect. Off by default.
	/// </summary>
	public static bool BillingAvailable { get; set; }

	/// <summary>
	/// Set by a test to make the next purchase complete with this receipt. Null by default, and
	/// cleared once used.
	/// </summary>
	public static GooglePurchaseTemplate TestPurchase { get; set; }

	readonly AndroidInventory _inventory = new AndroidInventory();
	public AndroidInventory inventory { get { return _inventory; } }

	public bool IsConnectd { get; private set; }

	public void addProduct(string productId)
	{
		_inventory.AddProduct(productId);
	}

	public void loadStore()
	{
		if (BillingAvailable)
		{
			IsConnectd = true;
			// Listeners run inside this call, before it returns; the plug-in reports results
			// later, through a message from Java.
			dispatch("on_billing_setup_finished", new BillingResult(BILLING_RESPONSE_RESULT_OK, "Setup successful."));
		}
		else
		{
			IsConnectd = false;
			dispatch("on_billing_setup_finished", new BillingResult(BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "Billing service unavailable on device."));
		}
	}

	public void retrieveProducDetails()
	{
		if (IsConnectd)
			dispatch("on_retrieve_produc_finished", new BillingResult(BILLING_RESPONSE_RESULT_OK, "Inventory refresh done."));
		else
			dispatch("on_retrieve_produc_finished", new BillingResult(BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "Billing service unavailable on device."));
	}

	internal void Purchase(string productId, string developerPayload)
	{
		GooglePurchaseTemplate purchase = TestPurchase;
		TestPurchase = null;

		// The test receipt is used up even when the store is not connected, so a later purchase
		// cancels unless a test sets one again.
		if (!IsConnectd || purchase == null)
		{
			dispatch("on_product_purchased", new BillingResult(BILLING_RESPONSE_RESULT_USER_CANCELED, "User canceled."));
			return;
		}

		// The requested product and payload replace the test receipt's own, so it is stored and
		// consumed under that product; the plug-in takes them from Google's receipt.
		purchase.SKU = productId;
		purchase.developerPayload = developerPayload;
		_inventory.AddPurchase(purchase);
		dispatch("on_product_purchased", new BillingResult(BILLING_RESPONSE_RESULT_OK, "Success", purchase));
	}

	public void consume(string productId)
	{
		GooglePurchaseTemplate purchase;
		// Only a purchase stored by Purchase, while connected, can be consumed; the plug-in asks
		// Google instead.
		if (IsConnectd && _inventory.RemovePurchase(productId, out purchase))
			dispatch("on_product_consumed", new BillingResult(BILLING_RESPONSE_RESULT_OK, "Successful consume", purchase));
		else
			dispatch("on_product_consumed", new BillingResult(BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED, "Item not owned."));
	}
}
