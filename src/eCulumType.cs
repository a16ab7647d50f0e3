/// <summary>
/// Column numbers of the lord level table for LordLevelTableManager.GetDataWithValue.
/// </summary>
public enum eCulumType
{
	LEVEL = LordLevelTable.iLevel,
}
