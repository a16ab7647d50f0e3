using UnityEngine;

/// <summary>
/// Victory panel of the game over window for scenario dungeons: shows the dungeon score.
/// </summary>
public class GameOverWinScenarioGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiScore;

	public void UpdateDisplay()
	{
		gameObject.SetActive(true);

		if (uiScore != null)
			uiScore.text = ScoreManager.instance.totalScore.ToString();
	}
}
