/// <summary>
/// Field numbers of CostumeData for CostumeDataManager.GetDataWithValue. They follow the column
/// order of the costume table: the costume number first, then the creature it is for.
/// </summary>
public static class CostumeDataFieldType
{
	public const int CostumeNumber = 0;
	public const int CreatureDataID = 1;
}
