using UnityEngine;

/// <summary>
/// Defeat panel of the game over window for the infinity dungeon: shows why the run ended.
/// </summary>
public class InfinityGameOverLoseGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiReason;

	public void UpdateDisplay(string reason)
	{
		gameObject.SetActive(true);
		uiReason.text = reason ?? string.Empty;
	}
}
