/// <summary>
/// Where coin rewards come from; 3 equals dungeon 1 plus expedition 2.
/// </summary>
public enum CoinEventGetType
{
	CoinRewardInDungeon = 1,
	CoinRewardInExpedition = 2,
	CoinRewardInDungeonAndExpedition = 3,
}
