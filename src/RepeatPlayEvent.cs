using UnityEngine;

public enum RepeatPlayEvent
{
	/// <summary>
	/// These are the events raised while repeat play is running.
	/// </summary>
	StartRepeat,
	StopRepeat,
	NextStep,
	ChangeRepeatCount,
	ShowBackground,
	EnableControlButton,
	DisableControlButton,
	BackButtonOnRepeat,
	RegisterBackButtonToTheTop,
	ChangeAutoSelectMercenary,
	/// <summary>
	/// The dungeon detail has loaded again and the next round may enter.
	/// </summary>
	FinishLoad
}
