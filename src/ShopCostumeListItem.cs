using UnityEngine;

/// <summary>
/// One entry of the costume shop list (widget prefab).
/// </summary>
public class ShopCostumeListItem : MonoBehaviour
{
}
