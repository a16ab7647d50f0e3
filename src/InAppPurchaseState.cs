/// <summary>
/// Purchase outcomes with fixed codes: Purchased 0, Failed 1, Deferred 2, Restored 3.
/// </summary>
public enum InAppPurchaseState
{
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3
}
