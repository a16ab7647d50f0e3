/// <summary>
/// Restore triggers, numbered 0 to 2, with None last.
/// </summary>
public enum RestorationPurchaseType
{
	Auto,
	UserRequest,
	None
}
