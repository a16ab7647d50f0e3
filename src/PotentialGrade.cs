/// <summary>
/// Potential grades. None is 0, so Grade1 to Grade5 map to 1 to 5.
/// </summary>
public enum PotentialGrade
{
	None,
	Grade1,
	Grade2,
	Grade3,
	Grade4,
	Grade5
}
