/*
 * Pairs a creature's table data with an optional inventory entry; isInvenData reports whether that
 * entry exists, and isSameCreature matches a data id through GameRule.
 */
using UnityEngine;

public class InventoryCreatureShowData
{
	public CreatureData creatureData;
	public InventoryCreatureData invenCreatureData;

	protected InventoryCreatureShowData() { }

	public InventoryCreatureShowData(CreatureData _creaturedata, InventoryCreatureData _invenData)
	{
		creatureData = _creaturedata;
		invenCreatureData = _invenData;
	}

	public bool isInvenData()
	{
		return invenCreatureData != null ? true : false;
	}

	public bool isSameCreature(int dataID)
	{
		if (creatureData == null)
			return false;
		
		if (GameRule.IsSameCreature(dataID, creatureData.creatureId) == false)
			return false;

		return true;
	}
}
