using UnityEngine;

/// <summary>
/// One line of the guild log view (widget prefab).
/// </summary>
public class GuildLogViewListItem : MonoBehaviour
{
}
