using UnityEngine;

public enum InfinityDungeonEvent
{
	/// <summary>
	/// Events of the infinity dungeon screen.
	/// </summary>
	ChangeLevelType,
	UpdateInifnityData,
	UpdateScheduleData,
	EnterInfinityDungeonRegion,
	EnterPreventByNotUpdate,
	RankingRequest,
	UpdateClearList,
	ReceiveMyRank,

	// The level changed: the screen loads the data of the new level.
	Init = ChangeLevelType,
}
