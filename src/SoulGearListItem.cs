using UnityEngine;

/// <summary>
/// One soul gear entry of the soul gear list (widget prefab).
/// </summary>
public class SoulGearListItem : MonoBehaviour
{
}
