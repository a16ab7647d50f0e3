using UnityEngine;

/// <summary>
/// One entry of the board list (widget prefab).
/// </summary>
public class BoardListItem : MonoBehaviour
{
}
