/// <summary>
/// Guild membership state of the player.
/// </summary>
public enum GuildState
{
	NormalState,
	Guild_Succeed,
}
