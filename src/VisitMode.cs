/// <summary>
/// Visit contexts; None is declared last, so its value is six, not zero.
/// </summary>
public enum VisitMode
{
	Friend,
	PVP,
	PVPResult,
	ChattingFriend,
	InfinityRanking,
    VisitGuildMember,
	None,
}
