/// <summary>
/// Empty is 0, so an unset quest slot reads as Empty; None is 4.
/// </summary>
public enum ChallengeQuestState : byte		
{
	Empty = 0,                      // No Quest
	Lock,                           // Not Clear-State, Previous Quest Require 
	Open,                           // Ready To CHallenge Quest
	Clear,                          // Already CLear-State.
	None,
}
