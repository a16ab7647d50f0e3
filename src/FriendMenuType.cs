/// <summary>
/// Tabs of the friend menu, in the order of its tab buttons.
/// </summary>
public enum FriendMenuType
{
	GameFriend = 0,
	FindFriend,
	MakeFriend,
}
