/// <summary>
/// Same steps as PurchaseRestorationEvent, but Count is 6, right after Fail, and None is 7.
/// </summary>
public enum RestorationPurchaseState
{
	Checking,
	FoundPurchased,
	NotFoundPurchased,
	ProceedRestore,
	Complete,
	Fail,
	Count,
	None
}
