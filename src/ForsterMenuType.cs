/// <summary>
/// Menus the foster popup leads to.
/// </summary>
public enum ForsterMenuType
{
	None,
	DungeonBoard,
	Potentail,
	EXPCompose,
	Rebirth,
	EquipSet,
	EquipGradeUP,
}
