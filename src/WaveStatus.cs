/// <summary>
/// Wave states with None at -1, HoldOnLastTurn at zero and FinishLastTurn at one.
/// </summary>
public enum WaveStatus
{
	None = -1,
	HoldOnLastTurn,
	FinishLastTurn,
}
