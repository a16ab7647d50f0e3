/// <summary>
/// Texts of the tutorial buttons and messages.
/// </summary>
public enum TutorialStringType
{
	DungeonTutorialCompleted,
	UITutorialCompleted,
	IntoDungeon,
	KeepTutorial,
	GuildContent,
}
