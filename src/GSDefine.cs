/// <summary>
/// Shared values of the game server tables.
/// </summary>
public static class GSDefine
{
	/// <summary>
	/// A yes/no column of a table: 0 is false, 1 is true.
	/// </summary>
	public enum enum_trueOrfalse
	{
		False = 0,
		True = 1,
	}
}
