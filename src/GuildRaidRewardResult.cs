/// <summary>
/// Holds the guild raid rewards for a day. IsReceiveReward is true when any of the three reward
/// infos is set, and Clear resets only those three.
/// </summary>
public class GuildRaidRewardResult
{
    public GuildRaidDay rewardDay;
    public GuildRaidRewardInfo dailyReward;
    public GuildRaidRewardInfo dailyGuildReward;
    public GuildRaidRewardInfo weekReward;

    public GuildRaidRewardResult()
    {
    }

    public void Clear()
    {
        dailyReward = null;
        dailyGuildReward = null;
        weekReward = null;
    }

    public bool IsReceiveReward()
    {
        return (dailyReward != null || weekReward != null || dailyGuildReward != null);
    }
}
