using UnityEngine;

/// <summary>
/// Defeat panel of the game over window for PVP and dimension battles.
/// </summary>
public class PVPGameOverLoseGUI : MonoBehaviour
{
	public void UpdateDisplay()
	{
		gameObject.SetActive(true);
	}
}
