/*
 * Value type grouping the data id, tile, facing, scale, tag and creature data for spawning one
 * creature.
 */
using UnityEngine;

public struct ResurrectionCharacter {
    public int dataId;

    public GameMapTile spawnTile;

    public DirectionType directionType;

    public float spawningScale;

    public string tagName;

    public InventoryCreatureData creatureItemData;
}
