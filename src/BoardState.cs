/// <summary>
/// Negative values are blind states, positive ones deletions, and zero is Normal.
/// </summary>
public enum BoardState
{
	BlindAdmin = -2,
	BlindAuto = -1,
	Normal = 0,
	DeleteSelf = 1,
	DeleteAdmin = 2,
}
