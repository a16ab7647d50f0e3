/// <summary>
/// Lists three agreement outcomes, numbered 0 to 2 in declared order.
/// </summary>
public enum GameAgreementEvent
{
	OK,
	ConfirmKidAge,
	ConfirmAdultAge,
}
