/// <summary>
/// Tutorial GUI objects; the name is the prefab name under TutorialGroup. None stands for all of them.
/// </summary>
public enum TutorialGUIRes
{
	None,
	FadeScreen,
	FadeScreenTrans,
	HoleFadeView,
	MarkCircle,
	UIExplainText,
	ExplainContent,
	MiniDialogue,
	ArrowNormal,
	ArrowNormalGui,
	ArrowAniSprite,
	NoTouchMessage,
	ShowMessageBoxGui,
	AutoGridBox,
	AutoGridBoxGui,
	FingerMark,
	HandObject,
	TutorialKeepButton,
	TutorialSkipButton,
	DestinationMark,
	DirectDestinationMark,
	TutorialSystemMessage,
}
