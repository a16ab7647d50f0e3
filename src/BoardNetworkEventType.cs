/// <summary>
/// Board network results paired per action: each even value is a success and the odd value after it
/// the matching failure.
/// </summary>
public enum BoardNetworkEventType
{
	ReadBoardContentsSucceeded = 0,
	ReadBoardContentsFailed,
	LikeBoardContentSucceeded,
	LikeBoardContentFailed,
	ReportBoardContentSucceeded,
	ReportBoardContentFailed,
	RegisterBoardContentSucceeded,
	RegisterBoardContentFailed,
	DeleteBoardContentSucceeded,
	DeleteBoardContentFailed,
}
