/// <summary>
/// Contract for reward popup data, through which each implementer reports its RewardType.
/// </summary>
public interface RewardPopupData
{
	RewardType GetRewardType();
}
