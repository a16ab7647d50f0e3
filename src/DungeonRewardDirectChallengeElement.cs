using UnityEngine;

/// <summary>
/// Challenge reward line of the dungeon reward direction (widget prefab).
/// </summary>
public class DungeonRewardDirectChallengeElement : MonoBehaviour
{
}
