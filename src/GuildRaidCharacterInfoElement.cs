using UnityEngine;

/// <summary>
/// Character line of the guild raid character info (widget prefab).
/// </summary>
public class GuildRaidCharacterInfoElement : MonoBehaviour
{
}
