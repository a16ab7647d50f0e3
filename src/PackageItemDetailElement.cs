using UnityEngine;

/// <summary>
/// One item line of the package detail (widget prefab).
/// </summary>
public class PackageItemDetailElement : MonoBehaviour
{
}
