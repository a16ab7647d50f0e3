/// <summary>
/// Result of a simulated player move: the tile to move to, the skill slot to cast and the target
/// to cast it on. findMapTile is null when the simulation found nothing.
/// </summary>
public class InfoDataAI
{
	public GameMapTile findMapTile = null;
	public int findSkillIndex = Global.InvalidValue;
	public Character findTarget = null;

	public InfoDataAI()
	{
	}

	public InfoDataAI(GameMapTile mapTile, int skillIndex, Character target)
	{
		findMapTile = mapTile;
		findSkillIndex = skillIndex;
		findTarget = target;
	}
}
