public enum PVPBattleType
{
	/// <summary>
	/// Max counts the battle types and is not itself a battle type.
	/// </summary>
	AllOffense,
	AllDefense,
	OnlyRevengeOffense,
	OnlyRevengeDefense,
	Max
}
