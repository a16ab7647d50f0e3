/// <summary>
/// Lord gender; the value is the row of the lord gender table.
/// </summary>
public enum LordGender
{
	MALE,
	FEMALE,
}
