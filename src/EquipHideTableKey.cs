/// <summary>
/// Keys of the equipment hide table.
/// </summary>
public class EquipHideTableKey
{
	/// <summary>
	/// Value of the type column: a single piece or a set.
	/// </summary>
	public enum HideView
	{
		None = 0,
		ESingle,
		ESet,
	}
}
