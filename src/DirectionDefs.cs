/*
 * Timing constants for camera moves, pauses after in-game actions and turn changes, read by
 * callers as plain floats.
 */
using UnityEngine;

public class DirectionDefs 
{
	public const float CameraMovingTimeAtStartTurn = 0.5f;
	
	public const float CameraMovingTimeAtStartTurnAfterReadyActionTimingSkill = 1f;
	
	public const float CameraMovingTimeAtDialog = 0.1f;
	
	/// <summary>
	/// Zero, so co-op play adds no delay.
	/// </summary>
	public const float CoopPlayDelay = 0.0f;
	
	public const float TakeItemOnTile = 0.2f;
	
	public const float TakeSkillFromTile = 0.2f;
	
	public const float KillOpponent = 1f;
	
	public const float LevelDelay = 0.8f;
	
	public const float dummyDelay = 0.03f;
	
	public const float TurnChangingDelayAfterEndOfPassiveAttacks = 1f;
	
	public const float CounterAttackStartDelay = 0.5f;
}
