/// <summary>
/// Field number of the reward code in BingoLineReward, for BingoLineRewardManager.GetDataWithValue.
/// </summary>
public static class eBingoLineRewardData
{
	public const int code = BingoLineReward.iRewardId;
}
