/*
 * Rebuilds the reward list each time the window opens. UpdateReward reads yesterday's attendance
 * count once, writes it to the label, destroys the rows of the previous opening and makes one
 * GuildAttendanceListItem per entry of GuildAttendanceDataManager's data under uiElementParent.
 * elements keeps the created row objects so the next opening can remove them. The OK button only
 * closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup over the guild lobby after the previous day's attendance reply: how many members attended
/// yesterday and the reward of each attendance count, those reached marked.
/// </summary>
public class GuildAttendRewardPopupUI : WindowGUI
{
	#region variables
	[SerializeField]
	UILabel			uiLabelTitle = null;
	[SerializeField]
	UILabel			uiLabelPreviousCount = null;
	[SerializeField]
	Transform		uiElementParent = null;
	[SerializeField]
	UIButton		uiOkButton = null;

	/// <summary>
	/// Row objects made by the last UpdateReward; they belong to this window and are destroyed on
	/// the next refresh.
	/// </summary>
	List<GameObject>	elements = new List<GameObject>();
	#endregion variables

	#region override
	protected override void Awake()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceRewardTitle);

		if (uiOkButton != null)
			UIEventListener.Get(uiOkButton.gameObject).onClick += OnClickOk;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiOkButton != null)
			UIEventListener.Get(uiOkButton.gameObject).onClick -= OnClickOk;
	}

	public override bool OpenWindow()
	{
		UpdateReward();
		return base.OpenWindow();
	}
	#endregion override

	#region private methods
	void UpdateReward()
	{
		int yesterdayCount = GuildSystemManager.instance.GetYesterdayAttendanceCount;
		if (uiLabelPreviousCount != null)
			uiLabelPreviousCount.text = string.Format(StringTableManager.GetGuildText(GuildText.GuildPreviousMemberCount), yesterdayCount);

		// Old rows go before new ones are made, so reopening the popup does not show the list
		// twice.
		foreach (GameObject element in elements)
			UtilFunc.Destroy(element);
		elements.Clear();

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Without the prefab window or a parent the list stays empty; the old rows are already
		// removed and the count label is still set.
		if (prefabs == null || uiElementParent == null)
			return;

		foreach (GuildAttendanceData data in GuildAttendanceDataManager.instance.data)
		{
			GuildAttendanceListItem item = Instantiate(prefabs.guildAttandanceItem) as GuildAttendanceListItem;
			UtilFunc.SetTransform(item.gameObject, uiElementParent, prefabs.guildAttandanceItem.transform);
			// A row is marked reached when its attendance count is at most yesterday's count: with
			// 7 attendees, rows for 5 and 7 are marked and a row for 10 is not.
			item.SetData(data, data.guildAttendanceNo <= yesterdayCount);
			elements.Add(item.gameObject);
		}
	}

	void OnClickOk(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
