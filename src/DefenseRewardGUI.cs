using UnityEngine;

/// <summary>
/// Result window of a defence dungeon: the rewards the server gave for the waves cleared, read from
/// the lord's dungeon server reward. SetServerReward says what kind of result is shown before the
/// window opens.
/// </summary>
public class DefenseRewardGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiGoldLabel;
	[SerializeField]
	private UILabel uiLordExpLabel;
	[SerializeField]
	private UILabel uiManaStoneLabel;
	[SerializeField]
	private GameObject uiRewardListRoot;

	private bool _isWin;
	private bool _isCancelled;
	private bool _isServerReward;

	public bool isWin { get { return _isWin; } }
	public bool isCancelled { get { return _isCancelled; } }
	public bool isServerReward { get { return _isServerReward; } }

	/// <summary>
	/// isServerReward: the rewards come from the server's reply (a result that was not sent shows
	/// none).
	/// </summary>
	public void SetServerReward(bool isServerReward, bool isCancelled, bool isWin)
	{
		_isServerReward = isServerReward;
		_isCancelled = isCancelled;
		_isWin = isWin;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RefreshReward();
	}

	private void RefreshReward()
	{
		DungeonServerReward reward = LordUserManager.instance.dungeonServerReward;

		int gold = (_isServerReward && reward != null) ? reward.rewardGold : 0;
		int lordExp = (_isServerReward && reward != null) ? reward.rewardLordEXP : 0;
		int manaStone = (_isServerReward && reward != null) ? reward.rewardManaStone : 0;

		if (uiGoldLabel != null)
			uiGoldLabel.text = gold.ToString();
		if (uiLordExpLabel != null)
			uiLordExpLabel.text = lordExp.ToString();
		if (uiManaStoneLabel != null)
			uiManaStoneLabel.text = manaStone.ToString();

		if (uiRewardListRoot != null)
			uiRewardListRoot.SetActive(_isServerReward && reward != null && reward.scoreGradeRewardContainer.Count > 0);
	}
}
