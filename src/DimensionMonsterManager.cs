/*
 * Holds the opponent's creatures for dimension mode together with a list of per-creature HP/MP
 * records, and links the two by matching each record's crs_idx to a creature's instanceId.
 * SetStatData stores the list and copies each matched record into its creature. UpdateStatData
 * does the reverse for one creature, writing its current dimension HP and MP back into that
 * creature's record.
 */
using System.Collections.Generic;

public class DimensionMonsterManager : PVPMonsterManager
{
	private StatData _internalStatData = new StatData();
	public StatData internalStatData
	{
		get { return _internalStatData; }
	}
	protected override void AddCreatureData(CreatureInfo creatureInfo)
	{
		InventoryCreatureData creatureData;
		
		if (creatureInfo == null)
			return;
		
		creatureData = new InventoryCreatureData(creatureInfo, LordType.Guest);
		if (creatureData == null)
			return;

		this._creatureDatas.Add(creatureData);
	}
	
	public void SetStatData(StatData statData)
	{
		// The whole object is kept, so later UpdateStatData calls write into this same list.
		this._internalStatData = statData;
		
		if (this._internalStatData.creatureStatInfos != null)
		{
			foreach (var heroesInfo in this._internalStatData.creatureStatInfos)
			{
				// A crs_idx of -1 is skipped without any lookup.
				if (heroesInfo.crs_idx == -1)
					continue;

				// Only the first creature with this instanceId gets the stats, and records with no
				// matching creature are ignored.
				InventoryCreatureData creatureData = this._creatureDatas.Find(e2 => e2.instanceId == heroesInfo.crs_idx);
				if (creatureData == null)
					continue;

				creatureData.SetDimensionStat(heroesInfo);
			}
		}
	}

	public void UpdateStatData(InventoryCreatureData creatureData)
	{
		if (creatureData == null)
			return;
		
		if (this._internalStatData.creatureStatInfos == null)
			return;

		HeroesInfo heroesInfo = this._internalStatData.creatureStatInfos.Find(e => e.crs_idx == creatureData.instanceId);
		if (heroesInfo == null)
			return;

		heroesInfo.hp = creatureData.dimensionHp;
		heroesInfo.mp = creatureData.dimensionMp;
	}

	public class StatData
	{
		public List<HeroesInfo> creatureStatInfos;
	}
}
