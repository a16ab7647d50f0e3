using UnityEngine;

/// <summary>
/// One bonus line of the guild raid map bonus list (widget prefab).
/// </summary>
public class GuildRaidMapBonusListElement : MonoBehaviour
{
}
