/// <summary>
/// Which compose the equipment compose check popup confirms.
/// </summary>
public enum EquipComposeCheckLogicType
{
	Divert,
	Transcend,
}
