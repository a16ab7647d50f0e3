using UnityEngine;

/// <summary>
/// One reward line of the guild attendance popup (widget prefab).
/// </summary>
public class GuildAttendanceListItem : MonoBehaviour
{
}
