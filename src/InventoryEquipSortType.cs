using UnityEngine;

public enum InventoryEquipSortType
{
	/// <summary>
	/// Values are positional; the trailing comments give each number.
	/// </summary>
	Quality,		// 0
	Enchant,		// 1
	DataID,			// 2
	Time,			// 3
	Grade,			// 4
	SetItem,		// 5
	None,			// 6
	Recent = Time,	// the default sort, newest first.
}
