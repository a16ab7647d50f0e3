/// <summary>
/// Player AI goal codes with explicit numbers that are not in declaration order. Implicit members
/// follow their predecessor, so KILL_ALLMOB_IN_TURN is 1002 and the last three TARGET_ members are
/// 8002 to 8004.
/// </summary>
public enum PLAYERAITYPE
{
	NONE = 0,
	KILL_EPICMONSTER_IN_TURN = 1001,
	KILL_ALLMOB_IN_TURN,
	KILL_MOB_AFTER_TURN = 1004,
	COLLECTED_ITEM = 1003,
	NO_COLLECTED_ITEM = 2003,
	ALL_OCCUPY_SKILLTILE = 2002,
	NO_OCCUPY_SKILLTILE = 2001,
	ALL_OCCUPY_TILE = 2004,
	ATTACK_DEFAULT_SKILL = 4001,
	KILL_LAST_BOSS = 5001,
	USE_LORD_SKILL_LASTMONSTER = 6002,
	TARGET_EPICMAPOBJECT_PROTECT = 8001,
	TARGET_EPICMAPOBJECT_DESTROY,
	TARGET_ALLMAPOBJECT_DESTROY,
	TARGET_ALLMAPOBJECT_PROTECT
}
