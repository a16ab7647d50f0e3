/// <summary>
/// Reward type plus two int values describing one bingo reward icon.
/// </summary>
public struct BingoRewardIcon
{
    public RewardType rewardType;
    public int value1;
    public int value2;
}
