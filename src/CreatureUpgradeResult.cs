using System.Collections.Generic;

/// <summary>
/// Result of a potential upgrade of one creature, kept for the result window: the creature, its
/// potential before, the candidate potentials after (one for a single upgrade, ten for a ten-times
/// upgrade, identified by potentialMulitiID) and the combat power of each.
/// </summary>
public class CreatureUpgradeResult
{
	private InventoryCreatureData _baseCreature = null;
	private PotentialData _beforePotential = null;
	private List<PotentialData> _afterPotentials = new List<PotentialData>();
	private List<int> _afterCombatPower = new List<int>();

	public PotentialGrade resultType { get; set; }
	public long potentialMulitiID { get; set; }
	public int beforeCombatPower { get; set; }

	public InventoryCreatureData baseCreature { get { return _baseCreature; } }
	public PotentialData beforePotential { get { return _beforePotential; } }
	public List<PotentialData> afterPotentials { get { return _afterPotentials; } }
	public List<int> afterCombatPower { get { return _afterCombatPower; } }

	public void Clear()
	{
		_baseCreature = null;
		_beforePotential = null;
		_afterPotentials.Clear();
		_afterCombatPower.Clear();
		resultType = default(PotentialGrade);
		potentialMulitiID = -1;
		beforeCombatPower = 0;
	}

	public void SetBeforeBaseCreature(InventoryCreatureData creature, PotentialData potential)
	{
		_baseCreature = creature;
		_beforePotential = potential;
	}

	public void SetAfterBaseCreature(PotentialData potential)
	{
		_afterPotentials.Add(potential);
	}
}
