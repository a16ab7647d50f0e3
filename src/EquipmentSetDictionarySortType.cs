/// <summary>
/// Orderings for the set equipment dictionary list, one per member.
/// </summary>
public enum EquipmentSetDictionarySortType
{
	HighGrade,
	LowGrade,
	LowName,
	Time,
}
