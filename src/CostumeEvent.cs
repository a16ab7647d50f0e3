/// <summary>
/// Costume events raised through EventGenerator.CostumeEvent: choosing a costume in the list,
/// buying one, and the server's answer to putting one on or off.
/// </summary>
public enum CostumeEvent
{
	SelectCostumeListItem = 0,
	TryPurchasedCostume,
	PurchasedCostume,
	PutCostumeOnServer,
	PutCostumeOffServer,
	CreatureNotFoundCostume,
}
