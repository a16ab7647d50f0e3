/// <summary>
/// Potential popup events, with separate ready and show values for the 1 and 10 result kinds.
/// </summary>
public enum PotentialPopupEventType
{
	None,
	ClosePopup,
	ResultGrade1Ready,
	ResultGrade10Ready,
	ResultGrade1Show,
	ResultGrade10Show,
	ShowReady
}
