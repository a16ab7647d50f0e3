/*
 * Runs the lord menu window. Opening sets up the mastery upgrade controller and shows the lord
 * info page. The battle mastery button switches to the mastery tree, whose icons come from a
 * growing pool and are placed on a grid by row and column to match the controller's mastery list.
 * Pressing an icon selects it and fills the info panel, and the controller's mastery update event
 * redraws the icons and the panel, after a message box when the event is a reset. Closing cancels
 * the controller's reservations and clears the selection; the home and close buttons then open the
 * main lobby.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lord menu (oracle): the lord info page and the battle mastery tree. Mastery icons are laid
/// out by row and column; the selected mastery's info panel holds the learn, apply and reset buttons,
/// and the icons and the panel refresh on the mastery events. Closing drops the reservations and goes
/// back to the lobby.
/// </summary>
public class LordMenuGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField] private LordInfoMenuGUI uiLordInfoMenu = null;

	[SerializeField] private UIButton uiBattleMasteryButton = null;
	[SerializeField] private GameObject uiMasteryPage = null;
	[SerializeField] private Transform uiMasteryIconParent = null;
	/// <summary>
	/// Cell spacing: the column scales x and the row scales -y, so rows run downward; row 2, column
	/// 1 lands at (130, -260).
	/// </summary>
	[SerializeField] private Vector2 masteryIconGap = new Vector2(130f, 130f);
	[SerializeField] private UILabel uiMasteryPoint = null;
	[SerializeField] private LordInfoMasteryInfoGUI uiMasteryInfo = null;

	[SerializeField] private UIButton uiHomeButton = null;
	[SerializeField] private UIButton[] uiCloseButtons = new UIButton[0];

	/// <summary>
	/// Pool of every icon created so far; it only grows, surplus icons are hidden, and all of them
	/// are destroyed in OnDestroy.
	/// </summary>
	private List<LordMasteryIcon> masteryIcons = new List<LordMasteryIcon>();
	private LordMasteryIcon selectedIcon = null;

	#endregion // Variable_Member

	#region Property (tutorial targets)

	public GameObject uiBattleMasteryGo
	{
		get { return (uiBattleMasteryButton != null) ? uiBattleMasteryButton.gameObject : null; }
	}

	/// <summary>
	/// The icon of the first battle mastery (row and column order); null before the tree is shown.
	/// </summary>
	public GameObject firstBattleMasteryIconGo
	{
		get
		{
			// Picks the active icon with the smallest row, then the smallest column, so (0, 2)
			// wins over (1, 0).
			LordMasteryIcon first = null;
			for (int i = 0; i < masteryIcons.Count; ++i)
			{
				LordMasteryIcon icon = masteryIcons[i];
				if (icon == null || icon.gameObject.activeSelf == false)
					continue;

				if (first == null || icon.row < first.row || (icon.row == first.row && icon.column < first.column))
					first = icon;
			}
			return (first != null) ? first.gameObject : null;
		}
	}

	public GameObject learnButtonGo
	{
		get { return uiMasteryInfo.uiUpgradeButtonObj; }
	}

	public GameObject decideButtonGo
	{
		get { return uiMasteryInfo.uiDecideButtonObj; }
	}

	public GameObject homeButtonGo
	{
		get { return (uiHomeButton != null) ? uiHomeButton.gameObject : null; }
	}

	#endregion // Property

	#region MonoBehaviour

	protected override void Awake()
	{
		if (uiBattleMasteryButton != null)
			UIEventListener.Get(uiBattleMasteryButton.gameObject).onClick += OnBattleMasteryButtonPressed;
		if (uiHomeButton != null)
			UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButtonPressed;
		for (int i = 0; i < uiCloseButtons.Length; ++i)
		{
			if (uiCloseButtons[i] != null)
				UIEventListener.Get(uiCloseButtons[i].gameObject).onClick += OnCloseButtonPressed;
		}
		// Subscribed in Awake and removed in OnDestroy, so mastery events reach this window for
		// the object's whole life, not only while it is open.
		EventGenerator.instance.OnUpdateMasteryController += OnUpdateMastery;
	}

	protected override void OnDestroy()
	{
		if (uiBattleMasteryButton != null)
			UIEventListener.Get(uiBattleMasteryButton.gameObject).onClick -= OnBattleMasteryButtonPressed;
		if (uiHomeButton != null)
			UIEventListener.Get(uiHomeButton.gameObject).onClick -= OnHomeButtonPressed;
		for (int i = 0; i < uiCloseButtons.Length; ++i)
		{
			if (uiCloseButtons[i] != null)
				UIEventListener.Get(uiCloseButtons[i].gameObject).onClick -= OnCloseButtonPressed;
		}
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdateMasteryController -= OnUpdateMastery;

		// Each icon drops its press handler before its object is destroyed.
		for (int i = 0; i < masteryIcons.Count; ++i)
		{
			if (masteryIcons[i] != null)
			{
				masteryIcons[i].OnButtonPressedEvent -= OnMasteryIconPressed;
				UtilFunc.Destroy(masteryIcons[i].gameObject);
			}
		}
	}

	#endregion // MonoBehaviour

	#region Window

	public override bool OpenWindow()
	{
		bool result = base.OpenWindow();

		LordMasteryUpgradeController.instance.Create();
		LordMasteryUpgradeController.instance.Init();

		if (uiLordInfoMenu != null)
			uiLordInfoMenu.UpdateLordInfo();
		// The mastery page starts hidden on every open, so the info page shows first;
		// ShowMasteryPage later hides the info menu.
		if (uiMasteryPage != null)
			uiMasteryPage.SetActive(false);

		return result;
	}

	public override bool CloseWindow()
	{
		// Reservations are cancelled before the base close, and the selection is cleared so a
		// reopened tree has no highlighted icon.
		LordMasteryUpgradeController.instance.ReserveCancel();
		SelectIcon(null);
		return base.CloseWindow();
	}

	/// <summary>
	/// The close buttons: reservations are dropped and the lobby comes back.
	/// </summary>
	public void OnCloseButtonsPressed()
	{
		CloseWindow();
		// The lobby's create event is raised before the lobby window itself is opened.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MainLobby);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	#endregion // Window

	#region Mastery

	private void ShowMasteryPage(LordMasteryType masteryType)
	{
		// Set first, because UpdateMasteryIcons reads this type to choose which masteries get
		// icons.
		LordMasteryUpgradeController.instance.currentMasteryType = masteryType;

		if (uiLordInfoMenu != null)
			uiLordInfoMenu.gameObject.SetActive(false);
		if (uiMasteryPage != null)
			uiMasteryPage.SetActive(true);

		UpdateMasteryIcons();

		// As the mastery page (LordInfoMasteryGUI) shows: its info panel, on the first mastery.
		uiMasteryInfo.gameObject.SetActive(true);
		// Selects the icon at index 0, the first match in the controller's list order, which need
		// not be the row and column order of firstBattleMasteryIconGo.
		if (masteryIcons.Count > 0 && masteryIcons[0].gameObject.activeSelf)
			OnMasteryIconPressed(masteryIcons[0]);
	}

	private void UpdateMasteryIcons()
	{
		LordMasteryType masteryType = LordMasteryUpgradeController.instance.currentMasteryType;
		List<LordMasteryUpgrade> container = LordMasteryUpgradeController.instance.masteryUpContainer;

		int iconIndex = 0;
		// Only upgrades whose mastery data has the current category get an icon; iconIndex counts
		// them, so pooled icons are filled from index 0 in list order.
		for (int i = 0; i < container.Count; ++i)
		{
			LordMasteryUpgrade upgrade = container[i];
			if (upgrade == null || upgrade.originalMastery == null || upgrade.originalMastery.masteryData == null)
				continue;

			if (upgrade.originalMastery.masteryData.category != (byte)masteryType)
				continue;

			LordMasteryIcon icon = GetMasteryIcon(iconIndex++);
			if (icon == null)
				break;

			icon.gameObject.SetActive(true);
			icon.UpdateMastery(upgrade);
			// Placed from the icon's row and column, read after UpdateMastery has taken in the
			// upgrade.
			icon.transform.localPosition = new Vector3(masteryIconGap.x * icon.column, -masteryIconGap.y * icon.row, 0f);
			// Keeps the highlight on the selected icon across redraws.
			icon.OnIconSelect(icon == selectedIcon);
		}

		// Hides pooled icons left over from a longer earlier list.
		for (int i = iconIndex; i < masteryIcons.Count; ++i)
			masteryIcons[i].gameObject.SetActive(false);

		if (uiMasteryPoint != null)
			uiMasteryPoint.text = LordMasteryUpgradeController.instance.GetTotalReservedLevelUp(masteryType).ToString();
	}

	private LordMasteryIcon GetMasteryIcon(int index)
	{
		// Pooled icons are reused by index; a new one comes from the widget prefab window, and
		// null is returned when that window or its prefab is missing.
		if (index < masteryIcons.Count)
			return masteryIcons[index];

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LordMasteryIcon prefab = (prefabs != null) ? prefabs.lordMasteryIconPrefab : null;
		if (prefab == null)
			return null;

		LordMasteryIcon icon = Instantiate(prefab) as LordMasteryIcon;
		// Parented under the icon parent, or under this window when none is set.
		UtilFunc.SetTransform(icon.gameObject, (uiMasteryIconParent != null) ? uiMasteryIconParent : transform, prefab.transform);
		icon.OnButtonPressedEvent += OnMasteryIconPressed;
		masteryIcons.Add(icon);
		return icon;
	}

	private void SelectIcon(LordMasteryIcon icon)
	{
		selectedIcon = icon;
		for (int i = 0; i < masteryIcons.Count; ++i)
		{
			if (masteryIcons[i] != null)
				masteryIcons[i].OnIconSelect(masteryIcons[i] == icon);
		}
	}

	#endregion // Mastery

	#region Event

	private void OnBattleMasteryButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShowMasteryPage(LordMasteryType.BattleMastery);
	}

	private void OnMasteryIconPressed(LordMasteryIcon icon)
	{
		SelectIcon(icon);
		uiMasteryInfo.UpdateMasteryInfo(icon.data);
	}

	/// <summary>
	/// As the mastery page (LordInfoMasteryGUI) does: a reset's result is told first, then the icons
	/// and the selected mastery's panel show the new levels.
	/// </summary>
	private void OnUpdateMastery(LordSkillMsteryEventType type)
	{
		// Any event other than Init redraws at once; OnChangeInfo ignores its result, so an empty
		// one is passed.
		if (type != LordSkillMsteryEventType.Init)
		{
			OnChangeInfo(new MessageBoxResult());
			return;
		}

		MessageBoxData data = new MessageBoxData();
		data.messageText = StringTableManager.GetString(ClientMessage.MasteryInitResultText);
		data.messageBoxButtonType = MessageBoxShowType.OK;
		data.OnResultHandler += OnChangeInfo;
		// After a reset the redraw waits until the result message box calls OnChangeInfo.
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	private void OnChangeInfo(MessageBoxResult result)
	{
		UpdateMasteryIcons();
		// The info panel is refreshed only while an icon is selected.
		if (selectedIcon != null)
			uiMasteryInfo.UpdateMasteryInfo(selectedIcon.data);
	}

	private void OnHomeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		OnCloseButtonsPressed();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		OnCloseButtonsPressed();
	}

	#endregion // Event
}
