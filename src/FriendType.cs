/// <summary>
/// Friend lists kept by FriendManager; COUNT_MAX is the number of lists.
/// </summary>
public enum FriendType
{
	Game,
	Search,
	MakeFriend,
	FriendList,
	DungeonRecommendMercenary,
	COUNT_MAX,
}
