/// <summary>
/// Extra spawn data of a character that spawns others or was spawned by a special rule (an
/// invasion boss, a shadow lord...): the kind of spawn, the tag of the parent, how many children
/// it still has, and the level bonuses of the monsters it brings.
/// </summary>
public class SpawnContainerAdditionalData
{
	public SpawnType spawnType = SpawnType.Default;
	
	/// <summary>
	/// Tag of the character that spawned this one.
	/// </summary>
	public string parentTagName = string.Empty;
	
	/// <summary>
	/// Children of this spawner still alive; never below 0.
	/// </summary>
	public int createCreatureCount = 0;
	
	/// <summary>
	/// Level and skill level added to the monsters of the stage; invalid (-1) for none.
	/// </summary>
	public int creatureBonusLevel = -1;
	public int creatureBonusSkillLevel = -1;
	
	/// <summary>
	/// Whether the spawned character waits until it takes damage before it starts to fight.
	/// </summary>
	public bool HasActivationDamage = false;
	
	public SpawnContainerAdditionalData()
	{
	}
	
	public SpawnContainerAdditionalData(SpawnType spawnType, string parentTagName, int createCreatureCount)
	{
		this.spawnType = spawnType;
		this.parentTagName = parentTagName ?? string.Empty;
		this.createCreatureCount = createCreatureCount;
	}
}
