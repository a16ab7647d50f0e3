using UnityEngine;

/// <summary>
/// One line of a scenario dialogue as a dialog window shows it: who speaks (name, camp and
/// illustration with its face), in which portrait slot (position, 1-based; 0 shows none) and what
/// is said.
/// </summary>
public class DialogContentData
{
	public string strChrName = string.Empty;
	public string strContent = string.Empty;

	public string spriteName = string.Empty;
	public string faceName = string.Empty;
	public Vector3 facePosition = Vector3.zero;

	public GameCampType camptype = GameCampType.Player0;
	public byte position = 0;
}
