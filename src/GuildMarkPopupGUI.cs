/*
 * Edits a guild mark as four strings (mark, mark colour, edge, edge colour) and previews it on a
 * flag icon. OpenWindow loads the starting mark and shows the mark tab. Each tab click or choice
 * rebuilds the choice widgets from the mark table and highlights the stored value. The order of
 * the tab buttons must match the enum values, because a button's index is stored as its click
 * parameter, compared with (int)tab and used to index markData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild mark editor: tabs for the mark, its colour, the edge and its colour list the mark table's
/// choices, and the flag shows the mark as chosen. While a guild is being made, OK hands the mark to
/// the creation tab (UpdateGuildMarkComplete); the master of a guild sends the change, and the reply
/// closes the editor.
/// </summary>
public class GuildMarkPopupGUI : WindowGUI
{
	#region variables
	[SerializeField]
	private UILabel							uiLabelTitle = null;
	[SerializeField]
	private PortraitIconAsGuildFlagSmall	uiFlagIcon = null;
	[SerializeField]
	private SpriteOnOff[]					uiTabButton = new SpriteOnOff[0];
	[SerializeField]
	private Transform						uiElementParent = null;
	[SerializeField]
	private UIButton						uiOkButton = null;
	[SerializeField]
	private UIButton						uiCloseButton = null;
	#endregion variables

	#region private variable
	// mark, mark colour, edge, edge colour: one entry for each GuildMarkEditorTabType
	private string[]				markData = new string[4];
	private GuildMarkEditorTabType	currentTab = GuildMarkEditorTabType.GuildMark;
	private List<GameObject>		elements = new List<GameObject>();
	#endregion private variable

	#region override
	protected override void Awake()
	{
		if (uiLabelTitle != null)
			uiLabelTitle.text = StringTableManager.GetGuildText(GuildText.GuildMarkEditTitle);
		if (uiOkButton != null)
		{
			uiOkButton.titleText = StringTableManager.GetGuildText(GuildText.GuildMarkEditComplete);
			UIEventListener.Get(uiOkButton.gameObject).onClick += OnClickOk;
		}
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickClose;

		GuildText[] tabTexts = { GuildText.GuildMark, GuildText.GuildMarkColor, GuildText.GuildTrim, GuildText.GuildTrimColor };
		// Only as many tabs as both arrays allow get a label and a listener; any extra tab buttons
		// stay unwired.
		for (int i = 0; i < uiTabButton.Length && i < tabTexts.Length; ++i)
		{
			uiTabButton[i].SetLabel(StringTableManager.GetGuildText(tabTexts[i]));
			UIEventListener listener = UIEventListener.Get(uiTabButton[i].gameObject);
			listener.parameter = i;
			listener.onClick += OnClickTab;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiOkButton != null)
			UIEventListener.Get(uiOkButton.gameObject).onClick -= OnClickOk;
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClickClose;
	}

	/// <summary>
	/// Starts from the guild's mark for a master, otherwise from the mark of the guild being made.
	/// </summary>
	public override bool OpenWindow()
	{
		GuildMyInfo guildinfo = GuildSystemManager.instance.guilduserinfo;
		// A master with guild info edits the parsed current mark; anyone else starts from
		// GetImaginalMarkData.
		string[] data = (guildinfo.userType == GuildUserType.Master && guildinfo.guildInfo != null) ? guildinfo.guildInfo.ParsingGuildMarkData() : GuildSystemManager.instance.GetImaginalMarkData();
		// Null or short data keeps the previous markData; the clone keeps edits from reaching the
		// source array.
		if (data != null && data.Length >= 4)
			markData = (string[])data.Clone();

		if (uiFlagIcon != null)
			uiFlagIcon.UpdateGuildMark(markData);

		bool isOpened = base.OpenWindow();
		// Every opening starts on the mark tab, after base.OpenWindow has run.
		SelectTab(GuildMarkEditorTabType.GuildMark);
		return isOpened;
	}
	#endregion override

	#region private methods
	private void SelectTab(GuildMarkEditorTabType tab)
	{
		currentTab = tab;

		for (int i = 0; i < uiTabButton.Length; ++i)
			uiTabButton[i].state = (i == (int)tab) ? ButtonState.On : ButtonState.Off;

		// All old choice widgets are destroyed first, so each call rebuilds the list from scratch.
		foreach (GameObject element in elements)
			UtilFunc.Destroy(element);
		elements.Clear();

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (prefabs == null || uiElementParent == null)
			return;

		// Both colour tabs read row.colorCode, so mark colours and edge colours offer the same
		// choices.
		bool isColor = (tab == GuildMarkEditorTabType.GuildMarkColor || tab == GuildMarkEditorTabType.GuildBorderColor);
		foreach (MarkTable row in MarkTableManager.instance.data)
		{
			string value = (tab == GuildMarkEditorTabType.GuildMark) ? row.mark : (tab == GuildMarkEditorTabType.GuildBorder) ? row.edge : row.colorCode;
			// Rows with no value in this column are skipped, so a table row may carry, for
			// example, only a colour.
			if (string.IsNullOrEmpty(value))
				continue;

			// A widget is highlighted when its value equals the one stored for this tab.
			bool isSelected = (value == markData[(int)tab]);
			if (isColor)
			{
				IconGuildMarkColorElement colorElement = Instantiate(prefabs.guildMarkColorElement) as IconGuildMarkColorElement;
				UtilFunc.SetTransform(colorElement.gameObject, uiElementParent, prefabs.guildMarkColorElement.transform);
				colorElement.SetData(value, isSelected, OnSelectElement);
				elements.Add(colorElement.gameObject);
			}
			else
			{
				IconGuildMarkElement markElement = Instantiate(prefabs.guildMarkElement) as IconGuildMarkElement;
				UtilFunc.SetTransform(markElement.gameObject, uiElementParent, prefabs.guildMarkElement.transform);
				markElement.SetData(value, isSelected, OnSelectElement);
				elements.Add(markElement.gameObject);
			}
		}
	}

	private void OnSelectElement(string value)
	{
		// Stores the choice and refreshes the preview, then rebuilds the tab so the highlight
		// moves to the new choice.
		markData[(int)currentTab] = value;
		if (uiFlagIcon != null)
			uiFlagIcon.UpdateGuildMark(markData);

		SelectTab(currentTab);
	}

	private void OnClickTab(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		// The parameter is the int index set in Awake; a click carrying anything else is ignored.
		if (listener == null || (listener.parameter is int) == false)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SelectTab((GuildMarkEditorTabType)(int)listener.parameter);
	}

	private void OnClickOk(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GuildMyInfo guildinfo = GuildSystemManager.instance.guilduserinfo;
		// A master sends the change with the flag's first two server values and leaves the editor
		// open. Anyone else hands a copy of markData on through the event and closes; the copy
		// keeps later edits from changing what was handed on.
		if (guildinfo.userType == GuildUserType.Master && guildinfo.guildInfo != null)
		{
			short[] serverData = uiFlagIcon.GetMarkdServerData();
			if (serverData == null)
				return;

			NetworkManager.instance.SendGetGuildMarkChange(guildinfo.guildInfo.guild_idx, serverData[0], serverData[1]);
			return;
		}

		EventGenerator.instance.UpdateGuildMarkComplete((string[])markData.Clone());
		CloseWindow();
	}

	private void OnClickClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
	#endregion private methods
}
