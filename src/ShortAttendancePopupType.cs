/// <summary>
/// Popup codes of short-term attendance books that are told apart by code rather than by length.
/// </summary>
public enum ShortAttendancePopupType
{
	newUserType = 3,
}
