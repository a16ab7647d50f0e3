using UnityEngine;

/// <summary>
/// Victory panel of the game over window for normal dungeons: shows the dungeon score.
/// </summary>
public class GameOverWinGUI : MonoBehaviour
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
