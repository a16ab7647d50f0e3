/// <summary>
/// Battle buttons that a tutorial event points at; the event data gives the value as a byte.
/// </summary>
public enum TutorialActionBtnPhase : byte
{
	None = 0,
	Move,
	SkillFirst,
	SkillSec,
	SkillThird,
	End,
	NormalCenter,
	CloseDetailCreatureInfo,
	UseLordSkillButton,
	MercenaryButton,
	FullScreen,
	AllActionUIButtonsActive,
	AllActionUIButtonsInActive,
}
