using UnityEngine;

/// <summary>
/// One colour choice of the guild mark editor (widget prefab).
/// </summary>
public class IconGuildMarkColorElement : MonoBehaviour
{
}
