using UnityEngine;

/// <summary>
/// Outline settings of one material of a character model: the width per ResourceTemplate
/// material mode (indexed by the mode) and the colour.
/// </summary>
[System.Serializable]
public class MaterialInfo
{
	public string materialName = string.Empty;
	public float[] outlineWidth = new float[4];
	public Color outlineColor = Color.black;
}
