public enum PVPBattleType
{
	/// <summary>
	/// Max counts the battle types and is not itself a battle type.
	/// </summary>
	AllOffense,
	AllDefense,
	OnlyRevengeOffense,
	OnlyRevengeDefense,
	Max,

	// Names that other screens use for the same lists.
	All = AllOffense,
	OffenseAll = AllOffense,
	DefenseAll = AllDefense,
	OnlyDeffense = AllDefense,
	OffenseRevenge = OnlyRevengeOffense,
	DefenseRevenge = OnlyRevengeDefense,
	OnlyRevengeDefence = OnlyRevengeDefense,
}
