/// <summary>
/// Result of the age check on purchase.
/// </summary>
public enum AgeLimitAgreementType
{
	InputFail,
	Kid,
	Adult,
}
