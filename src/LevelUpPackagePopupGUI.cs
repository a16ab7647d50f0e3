using UnityEngine;

/// <summary>
/// Popup of the level-up package: one slot per package level, each marked once its reward was
/// received. RefreshUI reads the marks again from the lord.
/// </summary>
public class LevelUpPackagePopupGUI : WindowGUI
{
	[SerializeField]
	private int[] packageLevels = new int[0];
	[SerializeField]
	private GameObject[] receivedMarks = new GameObject[0];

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
	}
}
