using UnityEngine;

/// <summary>
/// Victory panel of the game over window for guild raids: shows the raid score.
/// </summary>
public class GuildRaidGameOverWinGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiScore;

	public void UpdateDisplay()
	{
		gameObject.SetActive(true);

		if (uiScore != null)
			uiScore.text = BattleManager.instance.raidScoreManager.currentPoint.ToString();
	}
}
