/// <summary>
/// Secret grade of a set equipment, as the secretegrade column holds it.
/// </summary>
public enum EquipmentSetSecreteGrade
{
	B = 1,
	A,
	S,
	SS,
}
