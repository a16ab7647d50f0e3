/// <summary>
/// Field number of the costume id in CostumeData, for CostumeDataManager.GetDataWithValue.
/// </summary>
public static class CostumeIDIndex
{
	public const int Index_ICD_CostumeID = 0;
}
