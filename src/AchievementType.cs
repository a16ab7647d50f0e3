/// <summary>
/// Achievement tabs, in the order of AchieveData.achieveTap. Max counts them and also means no tab.
/// </summary>
public enum AchievementType
{
	Daily,
	Dungeon,
	Battle,
	Hero,
	Enchant,
	Misc,
	Max,
	daily = Daily,
}
