/// <summary>
/// Field numbers of the item type table.
/// </summary>
public enum ItemKeyType
{
	ID = 0,
}
