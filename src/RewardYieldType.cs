/// <summary>
/// Resource type values of the reward rows (byte fields), as the server numbers them.
/// </summary>
public static class RewardYieldType
{
	public const byte CASH = (byte)ServerResourceType.Cash;
	public const byte GOLD = (byte)ServerResourceType.Gold;
	public const byte CREATURE = (byte)ServerResourceType.Creature;
}
