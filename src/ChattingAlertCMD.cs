/// <summary>
/// Alert commands: System at -1, FriendPoint at 0, the rest counting up.
/// </summary>
public enum ChattingAlertCMD : int
{
    System = -1,
    FriendPoint = 0,
    Mail,
    Event,
    Friend_Req,
    Friend_Made,
    Notice,
    Toast,
    Reward,
    GuildJoined,
    GuildEliminate,
    GuildTakeOver,
}
