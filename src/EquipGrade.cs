/// <summary>
/// Equipment grade, from white (1) to rainbow (6), as the equipGrade column holds it.
/// </summary>
public enum EquipGrade
{
	White = 1,
	Green,
	Blue,
	Red,
	Gold,
	Rainbow,
}
