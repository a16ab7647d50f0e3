/// <summary>
/// Potential grade kinds. None is last at 5, unlike PotentialGrade, where None is 0.
/// </summary>
public enum PotentialGradeType
{
	UnLock,
	Normal,
	Best,
	Perfect,
	Lock,
	None
}
