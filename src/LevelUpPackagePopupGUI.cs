using UnityEngine;

/// <summary>
/// Popup of the level-up package: one row per level of the level-up reward table, each marked once
/// its reward was received. A row's button asks for the reward of its level once the package is
/// bought and the lord reached the level. RefreshUI reads the marks and buttons again from the lord.
/// </summary>
public class LevelUpPackagePopupGUI : PackageShopBaseGUI
{
	private int[] packageLevels = new int[0];
	[SerializeField]
	private GameObject[] receivedMarks = new GameObject[0];
	[SerializeField]
	private SpriteOnOff[] rewardButtons = new SpriteOnOff[0];

	protected override void Awake()
	{
		base.Awake();

		packageLevels = new int[LvUpRewardManager.instance.data.Length];
		for (int i = 0; i < packageLevels.Length; ++i)
			packageLevels[i] = LvUpRewardManager.GetDataAtIndex(i).levelAchieve;

		for (int i = 0; i < rewardButtons.Length; ++i)
		{
			if (rewardButtons[i] != null)
				UIEventListener.Get(rewardButtons[i].gameObject).onClick += OnRewardButtonPressed;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RefreshUI();
	}

	public void RefreshUI()
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser == null || packageLevels == null || receivedMarks == null)
			return;

		int count = Mathf.Min(packageLevels.Length, receivedMarks.Length);
		for (int i = 0; i < count; ++i)
		{
			if (receivedMarks[i] != null)
				receivedMarks[i].SetActive(lordUser.IsLevelupPackageRewardReceived(packageLevels[i]));
		}

		count = Mathf.Min(packageLevels.Length, rewardButtons.Length);
		for (int i = 0; i < count; ++i)
		{
			if (rewardButtons[i] == null)
				continue;

			bool isReceived = lordUser.IsLevelupPackageRewardReceived(packageLevels[i]);
			rewardButtons[i].SetLabel(StringTableManager.GetString(isReceived ? UIText.LevelupPackageRewardComplete : UIText.LevelupPackageRewardEnabled));
			rewardButtons[i].state = CanReceive(packageLevels[i]) ? ButtonState.On : ButtonState.Off;
		}
	}

	/// <summary>
	/// The package is bought, a reward is waiting, and this level is reached and not yet received.
	/// </summary>
	private bool CanReceive(int level)
	{
		if (GameRule.CanReceiveLevelupPackageReward() == false)
			return false;

		return LordUserManager.instance.lordData.lordLevel >= level && LordUserManager.instance.lordUser.IsLevelupPackageRewardReceived(level) == false;
	}

	private void OnRewardButtonPressed(GameObject go)
	{
		int count = Mathf.Min(packageLevels.Length, rewardButtons.Length);
		for (int i = 0; i < count; ++i)
		{
			if (rewardButtons[i] == null || rewardButtons[i].gameObject != go)
				continue;

			if (CanReceive(packageLevels[i]) == false)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				return;
			}

			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			NetworkManager.instance.SendLevelupPackageRewardRequest(packageLevels[i]);
			return;
		}
	}
}
