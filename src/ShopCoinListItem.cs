using UnityEngine;

/// <summary>
/// One entry of the coin shop list (widget prefab).
/// </summary>
public class ShopCoinListItem : MonoBehaviour
{
}
