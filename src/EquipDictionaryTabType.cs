/// <summary>
/// Tabs of the equipment dictionary.
/// </summary>
public enum EquipDictionaryTabType
{
	Normal,
	Platinum,
	Set,
}
