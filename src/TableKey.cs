/// <summary>
/// Field numbers shared by the hide tables.
/// </summary>
public static class TableKey
{
	public const int TableId = 0;
}
