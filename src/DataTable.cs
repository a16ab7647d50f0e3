/// <summary>
/// Common field numbers of the data tables: the id is the first column of every table.
/// </summary>
public static class DataTable
{
	public const int ID = 0;
}
