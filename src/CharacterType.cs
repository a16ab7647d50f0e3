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

	// Names that other screens use for the same kinds.
	Creature = Player,
	Hero = Player,
	Member = Player,
	PlayerHero = Player,
	Lord = Ruler,
}
