/// <summary>
/// First digit of a creature data id (0x1xxxxx are players, the lord among them).
/// </summary>
public enum CreatureGroupType : byte
{
	None = 0,
	Player = 1,
	Monster = 2,
	PlayerOther = 3,
	MonsterOther = 4,
	Main = 5,
}
