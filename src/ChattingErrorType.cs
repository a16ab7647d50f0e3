/// <summary>
/// Chat failure kinds: server connect 0, channel join 1, chatting 2.
/// </summary>
public enum ChattingErrorType : int
{
    ServerConnectFail = 0,
    ChannelJoinFail,
    ChattingFail,
}
