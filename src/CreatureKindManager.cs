/*
 * Builds and holds one shared list of player creature kinds. Create walks CreatureDataManager's
 * data and keeps only entries whose numbering has the Player group type and that GameRule does not
 * mark hidden. It adds one CreatureKind per numbering. Lookups go by numbering, using a linear
 * scan, or by list position. Clear empties the list, and Create never adds a numbering that is
 * already present.
 */
using System.Collections.Generic;

using UnityEngine;

public class CreatureKind
{
	public int numbering;
	public CreatureData creatureData;

	public CreatureKind(int _numbering, CreatureData _creautreData)
	{
		numbering = _numbering;
		creatureData = _creautreData;
	}
}

public class CreatureKindManager
{
	/// <summary>
	/// Filled only by Create, in CreatureDataManager data order, so GetCreatureKindAtIndex indexes
	/// into that order.
	/// </summary>
	public List<CreatureKind> playerCreatureKindContainer = new List<CreatureKind>();

	private CreatureKindManager() { }

	private static readonly CreatureKindManager _instance = new CreatureKindManager();

	/// <summary>
	/// Current list size: zero before Create or after Clear.
	/// </summary>
	public int maxCount
	{
		get { return playerCreatureKindContainer.Count; }
	}

	public static CreatureKindManager instance
	{
		get { return _instance; }
	}

	public void Clear()
	{
		playerCreatureKindContainer.Clear();
	}

	public void Create()
	{
		for (int i = 0; i < CreatureDataManager.instance.data.Length; i++)
		{
			CreatureData creatureData = CreatureDataManager.instance.data[i];
			GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(creatureData.creatureId);

			if (creatureNumbering.creatureGroupType != CreatureGroupType.Player)
				continue;

			// 숨김 크리쳐는 보여질 필요가 없음
			if (GameRule.isHideCreature(creatureData.creatureId))
				continue;

			// Several data entries can map to one numbering, and only the first in data order is
			// kept. For example, two entries with numbering 3 yield one CreatureKind holding the
			// earlier entry.
			if (GetCreatureKind(creatureNumbering.numbering) != null)
				continue;

			CreatureKind newCreatureKind = new CreatureKind(creatureNumbering.numbering, creatureData);
			playerCreatureKindContainer.Add(newCreatureKind);
		}
	}

	public CreatureKind GetCreatureKind(int numbering)
	{
		for(int i=0; i<playerCreatureKindContainer.Count; i++)
		{
			CreatureKind kind = playerCreatureKindContainer[i];
			if (kind.numbering == numbering)
				return kind;
		}

		return null;
	}

	public CreatureKind GetCreatureKindAtIndex(int index)
	{
		// Returns null for an index at or past the end of the list.
		if (playerCreatureKindContainer.Count <= index)
			return null;
		return playerCreatureKindContainer[index];
	}
}
