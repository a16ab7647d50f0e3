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
}
