/// <summary>
/// Result of an EXP compose on one creature, kept for the result window: the creature before
/// (SetPostBaseCreature, taken before the server's values are applied) and after
/// (SetCurrentBaseCreature), the gold spent and how the compose went.
/// </summary>
public class CreatureEXPResult
{
	private InventoryCreatureData _baseCreature = null;

	public ResultType resultType { get; set; }
	public int costGold { get; set; }

	public int pastLevel { get; private set; }
	public int pastEXP { get; private set; }
	public int currentLevel { get; private set; }
	public int currentEXP { get; private set; }

	public InventoryCreatureData baseCreature { get { return _baseCreature; } }

	/// <summary>
	/// Levels gained by the compose.
	/// </summary>
	public int gainedLevel { get { return currentLevel - pastLevel; } }

	public int gainedEXP { get { return currentEXP - pastEXP; } }

	public void Clear()
	{
		_baseCreature = null;
		resultType = default(ResultType);
		costGold = 0;
		pastLevel = currentLevel = 0;
		pastEXP = currentEXP = 0;
	}

	/// <summary>
	/// Records the creature as it was before the compose.
	/// </summary>
	public void SetPostBaseCreature(InventoryCreatureData creature)
	{
		_baseCreature = creature;
		pastLevel = (creature != null) ? creature.level : 0;
		pastEXP = (creature != null) ? creature.exp : 0;
	}

	/// <summary>
	/// Records the creature as it is after the compose.
	/// </summary>
	public void SetCurrentBaseCreature(InventoryCreatureData creature)
	{
		_baseCreature = creature;
		currentLevel = (creature != null) ? creature.level : 0;
		currentEXP = (creature != null) ? creature.exp : 0;
	}
}
