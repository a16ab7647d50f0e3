using UnityEngine;

/// <summary>
/// One hero slot of the expedition organizer (widget prefab).
/// </summary>
public class ExpeditionOrganizerListItem : MonoBehaviour
{
}
