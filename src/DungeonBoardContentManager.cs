/// <summary>
/// Singleton board content store for dungeon boards, reachable only through instance.
/// </summary>
public class DungeonBoardContentManager : BoardContentBaseManager {
	private static readonly DungeonBoardContentManager	_instance	= new DungeonBoardContentManager();
	private DungeonBoardContentManager() {}
	public static DungeonBoardContentManager instance { get { return _instance; } }
}
