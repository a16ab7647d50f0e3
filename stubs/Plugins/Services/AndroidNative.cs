// Stand-in for the Android native plug-in: account clearing and the purchase call. A purchase is
// never paid here: it reports the user cancelled, unless a test has set TestPurchase.
public static class AndroidNative
{
	public static void clearDefaultAccount()
	{
	}

	public static void purchase(string productId, string developerPayload)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(productId, developerPayload);
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		UnityEngine.Debug.Log("[AndroidNativeUtility] rating page not opened: " + url);
	}
}
