/// <summary>
/// Panel type of a status effect: none, buff or debuff.
/// </summary>
public enum BuffLevelType
{
	None = 0,
	Buff,
	Debuff,
}
