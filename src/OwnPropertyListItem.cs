using UnityEngine;

/// <summary>
/// One owned property line (widget prefab).
/// </summary>
public class OwnPropertyListItem : MonoBehaviour
{
}
