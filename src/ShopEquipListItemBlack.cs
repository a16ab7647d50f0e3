using UnityEngine;

/// <summary>
/// One entry of the black market equipment shop list (widget prefab).
/// </summary>
public class ShopEquipListItemBlack : MonoBehaviour
{
}
