using UnityEngine;

/// <summary>
/// Victory panel of the game over window for PVP and dimension battles.
/// </summary>
public class PVPGameOverWinGUI : MonoBehaviour
{
	public void UpdateDisplay()
	{
		gameObject.SetActive(true);
	}
}
