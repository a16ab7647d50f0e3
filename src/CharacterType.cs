/// <summary>
/// None is last (7); default(CharacterType) is Player, not None.
/// </summary>
public enum CharacterType : byte
{
	Player,
	Monster,
	Npc,
	Ruler,
	MapItem,
	MapObject,
	TutorialPlayer,
	None,
}
