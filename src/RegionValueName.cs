/// <summary>
/// Field numbers of the region table for RegionDataManager.GetDataWithValue.
/// </summary>
public static class RegionValueName
{
	public const int RegionID = RegionData.iRegionId;
	public const int RegionType = RegionData.iRegionType;
	public const int RegionNo = RegionData.iRegionNo;
}
