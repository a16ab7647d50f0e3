/// <summary>
/// What a monster can be used for, as the utilization column holds it.
/// </summary>
public enum CreatureUtilizationType
{
	Battle = 1,
	Reserve,
	ExpComposition,
	ExpCompositionSpecificID,
	HuntingPartyComposition,
}
