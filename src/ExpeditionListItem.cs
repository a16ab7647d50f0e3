using UnityEngine;

/// <summary>
/// One expedition entry of the expedition list (widget prefab).
/// </summary>
public class ExpeditionListItem : MonoBehaviour
{
}
