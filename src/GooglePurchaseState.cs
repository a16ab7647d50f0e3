/// <summary>
/// Purchase states with fixed codes: PURCHASED 0, CANCELED 1, REFUNDED 2.
/// </summary>
public enum GooglePurchaseState
{
    PURCHASED = 0,
    CANCELED = 1,
    REFUNDED = 2,
}
