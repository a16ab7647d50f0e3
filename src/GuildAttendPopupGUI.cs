/*
 * Fills the popup's fixed texts once in Awake and refreshes both attendance counts from
 * GuildSystemManager each time OpenWindow runs, before the base class opens the window. The close
 * handler is bound in Awake and unbound in OnDestroy, so it stays bound when the window is closed
 * and reopened. Pressing close goes through the overridden CloseWindow, which also closes the
 * input breaker window.
 */
using UnityEngine;

/// <summary>
/// Small popup over the guild lobby with the guild's attendance: how many members attended
/// yesterday and today. It opens with an input breaker, which closes with it.
/// </summary>
public class GuildAttendPopupGUI : WindowGUI
{
	#region variables
	[SerializeField]
	UILabel			uiLabelTitle = null;
	[SerializeField]
	UILabel			uiLabelPreviousCount = null;
	[SerializeField]
	UILabel			uiLabelTodayCount = null;
	[SerializeField]
	UILabel			uiLabelBottom = null;
	[SerializeField]
	UIButton		uiCloseButton = null;
	#endregion variables

	#region override
	protected override void Awake()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = StringTableManager.GetGuildText(GuildText.AttendanceCheck);
		if (uiLabelBottom != null)
			uiLabelBottom.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceBottomText);

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickClose;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClickClose;
	}

	public override bool OpenWindow()
	{
		// The counts are set before the base open, so the labels already hold the current values
		// when the window appears.
		UpdateAttendance();
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// The base close runs first and its result is returned unchanged; the input breaker is
		// closed whatever that result was.
		bool result = base.CloseWindow();
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		return result;
	}
	#endregion override

	#region private methods
	void UpdateAttendance()
	{
		// In each label the guild text is the format string and the count is its only argument; a
		// missing label is skipped.
		if (uiLabelPreviousCount != null)
			uiLabelPreviousCount.text = string.Format(StringTableManager.GetGuildText(GuildText.GuildPreviousMemberCount), GuildSystemManager.instance.GetYesterdayAttendanceCount);
		if (uiLabelTodayCount != null)
			uiLabelTodayCount.text = string.Format(StringTableManager.GetGuildText(GuildText.GuildTodayMemberCount), GuildSystemManager.instance.GetTodayAttendanceCount);
	}

	void OnClickClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
