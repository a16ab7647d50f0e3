/*
 * Builds a list of the player's creatures from InventoryCreatureManager, sorts it by grade with
 * one creature optionally pinned first, and fills the slot grid through UpdateItemAtIndex. A
 * tapped creature goes to AttackTeamListGUIInInventory, which edits the team. That list's events
 * either refresh the icons or close the window. Init picks the team from the inventory kind and
 * hands it to the team list, and OpenInventory then refreshes that list and every icon. Leaving
 * with unsaved, valid changes asks about saving before CloseInventory reports the back menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creature inventory for making up a team (attack team, PVP team, dimension team): the team in
/// AttackTeamListGUIInInventory above and the player's creatures below; tapping a creature puts
/// it in the team. Closing goes back to the menu given by SetBackMenu.
/// </summary>
public class InventoryAttackTeamGUI : InventoryBaseGUI
{
	#region Variable_Member

	[SerializeField]
	private AttackTeamListGUIInInventory	uiAttackTeamList;
	[SerializeField]
	private GameObject						uiBackButton;

	/// <summary>
	/// The creatures on show, each data held once. A slot's index is its index in this list.
	/// </summary>
	private List<InventoryCreatureData>		creatureDatas		= new List<InventoryCreatureData>();
	private AttackTeamTransferMenuType		_backMenuType		= AttackTeamTransferMenuType.None;
	#endregion // Variable_Member

	#region Property

	public AttackTeamTransferMenuType backMenuType { get { return _backMenuType; } }

	/// <summary>
	/// The team the inventory makes up, by the kind given to Init.
	/// </summary>
	private TeamManager teamManager
	{
		get
		{
			// PVPTeam and Dimension use their manager's own team, and every other kind edits the
			// attack team.
			switch (inventoryKind)
			{
			case InventoryKind.PVPTeam:
				return PVPManager.instance.myPVPTeam;
			case InventoryKind.Dimension:
				return DimensionBreakManager.instance.myDimensionTeam;
			default:
				return AttackTeamManager.instance;
			}
		}
	}
	#endregion // Property

	#region Window

	protected override void Awake()
	{
		base.Awake();

		if (uiBackButton != null)
			UIEventListener.Get(uiBackButton).onClick += OnBackButtonsPressed;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if (uiAttackTeamList != null)
		{
			// The handlers are added in OnEnable and removed in OnDisable, so a hidden window gets
			// no team list events and re-enabling never adds a handler twice.
			uiAttackTeamList.OnCloseAttackTeamInventoryEvent += OnCloseAttackTeamInventory;
			uiAttackTeamList.OnUpdateAttackTeamEvent += OnUpdateAttackTeam;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (uiAttackTeamList != null)
		{
			uiAttackTeamList.OnCloseAttackTeamInventoryEvent -= OnCloseAttackTeamInventory;
			uiAttackTeamList.OnUpdateAttackTeamEvent -= OnUpdateAttackTeam;
		}
	}

	public override void Init(InventoryKind kind, int selectCount)
	{
		base.Init(kind, selectCount);

		if (uiAttackTeamList != null)
			uiAttackTeamList.Init(teamManager, kind);
	}

	public void SetBackMenu(AttackTeamTransferMenuType backMenuType)
	{
		_backMenuType = backMenuType;
	}

	public override void OpenInventory()
	{
		base.OpenInventory();
		uiAttackTeamList.UpdateInit();
		AllUpdateItems();
	}
	#endregion // Window

	#region Inventory

	protected override void InitByDataTable()
	{
		displayItems.Clear();
		creatureDatas.Clear();

		// Null entries are skipped, and Contains keeps a data that is already listed from being
		// added twice. Each Contains call scans the whole list.
		foreach (InventoryCreatureData data in InventoryCreatureManager.instance.items)
		{
			if (data != null && creatureDatas.Contains(data) == false)
				creatureDatas.Add(data);
		}
	}

	protected override void CreateIcons()
	{
		// There is one slot per listed creature, so InitByDataTable must fill creatureDatas before
		// the icons are made.
		maxItemCount = creatureDatas.Count;

		WidgetGUIPrefabs guiPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiItemSlotParent.Init(maxItemCount, UpdateItemsAsDraggable, guiPrefabs.playerIconPrefab.gameObject);
	}

	protected override void UpdateItemAtIndex(PortraitIconBase portrait, int index)
	{
		portrait.portraitIndex = index;

		// Slots past the end of the list are refreshed and then hidden. For example, with 10
		// creatures the slot at index 10 is hidden.
		if (index >= creatureDatas.Count)
		{
			portrait.UpdateDisplay();
			portrait.gameObject.SetActive(false);
			return;
		}

		portrait.gameObject.SetActive(true);
		UpdateItemAtData(portrait, creatureDatas[index]);
	}

	public override void Sort()
	{
		creatureDatas.Sort(new InventoryCreatureSort.GradeTypes());

		// The pinned creature moves to the front after the grade sort, so it leads whatever its
		// grade. For example, [A, B, C] with C pinned becomes [C, A, B].
		if (Global.IsValidValue(prioritySortID))
		{
			InventoryCreatureData priority = creatureDatas.Find(e => e.instanceId == prioritySortID);
			if (priority != null)
			{
				creatureDatas.Remove(priority);
				creatureDatas.Insert(0, priority);
			}
		}
	}

	protected override InventoryDataBase GetItemAtId(long instanceId)
	{
		// This is a linear search by instanceId and returns null for a creature not in the list.
		for (int i = 0; i < creatureDatas.Count; ++i)
		{
			if (creatureDatas[i].instanceId == instanceId)
				return creatureDatas[i];
		}
		return null;
	}

	/// <summary>
	/// A tapped creature goes into (or swaps within) the team being made up.
	/// </summary>
	protected override void OnSelectItem(PortraitIconBase portrait)
	{
		if (portrait == null || portrait.curItem == null)
			return;

		InventoryCreatureData creatureData = portrait.curItem as InventoryCreatureData;
		if (creatureData == null || uiAttackTeamList == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiAttackTeamList.SelectMemberAtInventory(creatureData);
		// The team list has just changed the team, so the icons at the current scroll position are
		// redrawn.
		UpdateAllItemAtCurrentIndex();
	}

	/// <summary>
	/// Leaving with a changed team asks whether to save it first.
	/// </summary>
	protected override void OnBackButtonsPressed(GameObject go)
	{
		// A null go means the call came from code rather than a tap, so no sound plays.
		if (go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// Only a changed team that also passes the validity check asks about saving. An invalid
		// changed team closes straight away.
		if (uiAttackTeamList != null && uiAttackTeamList.IsSameAttackTeam() == false
			&& uiAttackTeamList.CheckValidityOfModifiedAttackTeam(true))
		{
			uiAttackTeamList.RequestSaveOrNot();
			return;
		}

		CloseInventory();
	}
	#endregion // Inventory

	#region Event

	private void OnCloseAttackTeamInventory(bool isQuit)
	{
		if (isQuit)
			CloseInventory();
		else
			UpdateAllItemAtCurrentIndex();
	}

	/// <summary>
	/// fromServer is ignored, and both kinds of update redraw the icons.
	/// </summary>
	private void OnUpdateAttackTeam(bool fromServer)
	{
		UpdateAllItemAtCurrentIndex();
	}

	private void CloseInventory()
	{
		ClearSelectItems(false);
		CloseWindow();
		// The back menu is None unless SetBackMenu was called before closing.
		EventGenerator.instance.UpdateAttackTeamBack(_backMenuType);
	}
	#endregion // Event
}
