using UnityEngine;

/// <summary>
/// One entry of the equipment shop list (widget prefab).
/// </summary>
public class ShopEquipListItem : MonoBehaviour
{
}
