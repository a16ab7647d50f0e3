/*
 * Reasons repeat play stops. None is 0 and is the default value.
 */
using UnityEngine;

public enum RepeatPlayStopReason
{
	None,
	SystemError,
	UserRequest,
	Tutorial,
	DungeonAnnihilation,
	ServerResponse,
	DungeonFail,
	CompleteRepeat
}
