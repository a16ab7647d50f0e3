/// <summary>
/// Purchase restoration steps. None is last at 6, so the default value is Checking.
/// </summary>
public enum PurchaseRestorationEvent
{
	Checking,
	FoundPurchased,
	NotFoundPurchased,
	ProceedRestore,
	Complete,
	Fail,
	None,
}
