using System.Collections.Generic;

/// <summary>
/// Stats of a creature before and after a rebirth, kept for the rebirth result popup. The stat
/// lists are indexed by HeroStatType.
/// </summary>
public class CreatureRebirthResult
{
	public InventoryCreatureData baseCreature = null;

	public float beforeHP = 0;
	public float beforeMP = 0;
	public float beforeAP = 0;
	public float beforeDR = 0;
	public int beforeCombat = 0;

	public float afterHP = 0;
	public float afterMP = 0;
	public float afterAP = 0;
	public float afterDR = 0;
	public int afterCombat = 0;

	public List<float> beforeStat = new List<float>();
	public List<float> afterStat = new List<float>();

	public void Clear()
	{
		baseCreature = null;
		beforeHP = beforeMP = beforeAP = beforeDR = 0;
		afterHP = afterMP = afterAP = afterDR = 0;
		beforeCombat = afterCombat = 0;
		beforeStat.Clear();
		afterStat.Clear();
	}

	/// <summary>
	/// Records the creature's stats before the rebirth; called before the server's values are
	/// applied to it.
	/// </summary>
	public void SetBeforeCreature(InventoryCreatureData creature)
	{
		Clear();
		baseCreature = creature;
		if (creature == null)
			return;

		beforeHP = StatContainer.CalculateMaxHp(creature);
		beforeMP = StatContainer.CalculateMaxMp(creature);
		beforeAP = StatContainer.CalculateAP(creature);
		beforeDR = StatContainer.CalculateDR(creature);
		beforeCombat = GameRule.GetCombatPower(creature);
		FillStats(beforeStat, beforeHP, beforeMP, beforeAP, beforeDR);
	}

	/// <summary>
	/// Records the creature's stats after the rebirth.
	/// </summary>
	public void SetAfterCreature(InventoryCreatureData creature)
	{
		baseCreature = creature;
		if (creature == null)
			return;

		afterHP = StatContainer.CalculateMaxHp(creature);
		afterMP = StatContainer.CalculateMaxMp(creature);
		afterAP = StatContainer.CalculateAP(creature);
		afterDR = StatContainer.CalculateDR(creature);
		afterCombat = GameRule.GetCombatPower(creature);
		FillStats(afterStat, afterHP, afterMP, afterAP, afterDR);
	}

	/// <summary>
	/// In HeroStatType order: HP, MP, AP, DR.
	/// </summary>
	private static void FillStats(List<float> stats, float hp, float mp, float ap, float dr)
	{
		stats.Clear();
		stats.Add(hp);
		stats.Add(mp);
		stats.Add(ap);
		stats.Add(dr);
	}
}
