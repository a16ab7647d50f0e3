/// <summary>
/// Field numbers of the item table for ItemManager.GetDataWithValue.
/// </summary>
public static class ItemValueType
{
	public const int ItemTable = Item.iItemid;
}
