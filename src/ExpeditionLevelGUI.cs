using UnityEngine;

/// <summary>
/// Expedition level page: the current expedition level and, behind the upgrade button, the next
/// level with its slot count and completion cost.
/// </summary>
public class ExpeditionLevelGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiCurrentLevel;
	[SerializeField]
	private UIButton uiUpgradeButton;
	[SerializeField]
	private GameObject uiUpgradePanel;
	[SerializeField]
	private UILabel uiNextLevel;
	[SerializeField]
	private UILabel uiNextSlot;
	[SerializeField]
	private UILabel uiNextCost;

	protected override void OnEnable()
	{
		UIEventListener.Get(uiUpgradeButton.gameObject).onClick += OnClickUpgrade;

		uiUpgradePanel.SetActive(false);
		UpdateDisplay();
	}

	protected override void OnDisable()
	{
		if (uiUpgradeButton != null)
			UIEventListener.Get(uiUpgradeButton.gameObject).onClick -= OnClickUpgrade;
	}

	public ExpeditionLevelTable GetNextLevelTable()
	{
		int nextLevel = ExpeditionManager.instance.expeditionLevel + 1;
		return ExpeditionLevelTableManager.GetDataWithValue(ExpeditionLevelTable.iExpeditionLevel, nextLevel);
	}

	public void UpdateDisplay()
	{
		uiCurrentLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), ExpeditionManager.instance.expeditionLevel);

		// The last level has no next row, so there is nothing to upgrade to.
		uiUpgradeButton.isEnabled = (GetNextLevelTable() != null);
	}

	/// <summary>
	/// Shows the next level's details. go is null when the call comes from a shop notice.
	/// </summary>
	public void OnClickUpgrade(GameObject go)
	{
		ExpeditionLevelTable next = GetNextLevelTable();
		if (next == null)
		{
			uiUpgradePanel.SetActive(false);
			return;
		}

		if (go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		uiNextLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), next.expeditionLevel);
		uiNextSlot.text = next.slot.ToString();
		uiNextCost.text = next.completeCost.ToString();
		uiUpgradePanel.SetActive(true);
	}
}
