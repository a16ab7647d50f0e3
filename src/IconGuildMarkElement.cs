using UnityEngine;

/// <summary>
/// One mark choice of the guild mark editor (widget prefab).
/// </summary>
public class IconGuildMarkElement : MonoBehaviour
{
}
