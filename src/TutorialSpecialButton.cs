/// <summary>
/// Battle buttons that the tutorial lets the player press only while the current hero waits for input.
/// </summary>
public enum TutorialSpecialButton
{
	SpecialSkill,
	LordSkill,
}
