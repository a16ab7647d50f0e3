using UnityEngine;

/// <summary>
/// Gacha icon of the shop; the widget type picks the normal, unique or legend look.
/// </summary>
public class GachaIcon : MonoBehaviour
{
}
