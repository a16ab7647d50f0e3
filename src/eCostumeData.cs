/// <summary>
/// Field number of the costume code in CostumeData, for CostumeDataManager.GetDataWithValue.
/// </summary>
public static class eCostumeData
{
	public const int Code = CostumeDataFieldType.CostumeNumber;
}
