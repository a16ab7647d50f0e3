/// <summary>
/// Illustration forms passed to GameRule.GetCreatureIllustSpriteName as the form index; 1 is the
/// default illustration.
/// </summary>
public enum CreatureFormType
{
	Square = 2,
}
