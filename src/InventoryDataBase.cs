/*
 * Inventory entries expose a long instanceId, a dataId, an icon name, a name and an isEqual
 * comparison.
 */
using UnityEngine;

public interface InventoryDataBase
{
    long instanceId { get; }
    int dataId { get; }
	string iconName { get; }
	string name { get; }
	
	bool isEqual(InventoryDataBase item);
}
