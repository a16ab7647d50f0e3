/// <summary>
/// Rock, Scissor and Paper are 0 to 2; Count is 3.
/// </summary>
public enum CoocooDungeonType
	{
		Rock,
		Scissor,
		Paper,
		Count,
}
