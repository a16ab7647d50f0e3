using UnityEngine;

/// <summary>
/// Defeat panel of the game over window: shows why the battle was lost.
/// </summary>
public class GameOverLoseGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiReason;

	public void UpdateDisplay(string reason)
	{
		gameObject.SetActive(true);
		uiReason.text = reason ?? string.Empty;
	}
}
