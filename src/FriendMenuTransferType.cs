/// <summary>
/// Where the friend window returns to when it closes.
/// </summary>
public enum FriendMenuTransferType
{
	FriendMenuToLobby,
	FriendMenuToPVPMenu,
	ExpeditionOrganizer,
}
