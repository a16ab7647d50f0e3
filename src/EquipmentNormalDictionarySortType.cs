/// <summary>
/// Sort orders of the normal equipment dictionary.
/// </summary>
public enum EquipmentNormalDictionarySortType
{
	Grade,
	Quality,
	Kind,
}
