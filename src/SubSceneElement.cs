using UnityEngine;

/// <summary>
/// One sub-scene entry of the sub scenario list (widget prefab).
/// </summary>
public class SubSceneElement : MonoBehaviour
{
}
