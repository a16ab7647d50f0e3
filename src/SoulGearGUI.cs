using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Soul gear window of one hero: the soul gears the hero can wear (one list row each), and which it
/// wears. The selected gear is summoned, worn (or taken off) and graded up, summons and grade-ups
/// with the soul gear material item. Opened from the hero info (an owned hero or a hero from the
/// table) and, as a preview, from a package shop item (isPackageShopPreview).
/// </summary>
public class SoulGearGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private UILabel					uiCreatureName;
	[SerializeField]
	private Transform				uiListParent;
	[SerializeField]
	private GameObject				uiCloseButton;
	[SerializeField]
	private UIButton				uiSummonButton;
	[SerializeField]
	private UIButton				uiWearButton;
	[SerializeField]
	private UIButton				uiGradeUpButton;

	private InventoryCreatureData	_invenCreatureData	= null;
	private CreatureData			_creatureData		= null;
	private List<SoulGearTable>		_soulGears			= new List<SoulGearTable>();
	private List<SoulGearListItem>	_listItems			= new List<SoulGearListItem>();
	private SoulGearTable			_selectedSoulGear	= null;
	private bool					_isPackageShopPreview = false;
	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// Opened from a package shop item; nothing can be worn from here. Cleared on close.
	/// </summary>
	public bool isPackageShopPreview
	{
		get { return _isPackageShopPreview; }
		set { _isPackageShopPreview = value; }
	}

	public InventoryCreatureData invenCreatureData { get { return _invenCreatureData; } }

	public CreatureData creatureData { get { return _creatureData; } }

	public List<SoulGearTable> soulGears { get { return _soulGears; } }
	#endregion // Property

	#region Window

	protected override void Awake()
	{
		base.Awake();

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
		if (uiSummonButton != null)
			UIEventListener.Get(uiSummonButton.gameObject).onClick += OnSummonButtonPressed;
		if (uiWearButton != null)
			UIEventListener.Get(uiWearButton.gameObject).onClick += OnWearButtonPressed;
		if (uiGradeUpButton != null)
			UIEventListener.Get(uiGradeUpButton.gameObject).onClick += OnGradeUpButtonPressed;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnSoulGear += OnSoulGear;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnSoulGear -= OnSoulGear;
	}

	public override bool CloseWindow()
	{
		_isPackageShopPreview = false;
		return base.CloseWindow();
	}
	#endregion // Window

	#region Set

	public void SetCreatureSoulGear(InventoryCreatureData invenCreatureData)
	{
		_invenCreatureData = invenCreatureData;
		_creatureData = invenCreatureData != null ? invenCreatureData.data : null;
		UpdateDisplay();
	}

	public void SetCreatureSoulGear(CreatureData creatureData)
	{
		_invenCreatureData = null;
		_creatureData = creatureData;
		UpdateDisplay();
	}
	#endregion // Set

	#region Display

	private void UpdateDisplay()
	{
		_soulGears.Clear();

		if (_creatureData == null)
			return;

		if (uiCreatureName != null)
			uiCreatureName.text = _creatureData.name;

		foreach (SoulGearTable soulGear in SoulGearTableManager.instance.data)
		{
			if (soulGear != null && GameRule.IsSameCreature(soulGear.creatureId, _creatureData.creatureId))
				_soulGears.Add(soulGear);
		}

		// One row per soul gear, made from the widget prefab the first time it is needed.
		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		for (int i = _listItems.Count; i < _soulGears.Count; ++i)
		{
			SoulGearListItem prefab = widget.soulGearListItem;
			SoulGearListItem item = Instantiate(prefab) as SoulGearListItem;
			UtilFunc.SetTransform(item.gameObject, uiListParent, prefab.transform);
			_listItems.Add(item);
		}

		for (int i = 0; i < _listItems.Count; ++i)
		{
			bool isShow = i < _soulGears.Count;
			_listItems[i].gameObject.SetActive(isShow);
			if (isShow)
				_listItems[i].UpdateDisplay(_soulGears[i], IsWeared(_soulGears[i]));
		}
	}

	/// <summary>
	/// The hero's soul gear of this kind, when it has been summoned.
	/// </summary>
	private InventorySoulGearData GetOwned(SoulGearTable soulGear)
	{
		if (_invenCreatureData == null || soulGear == null)
			return null;

		return _invenCreatureData.retentionSoulGear.Find(gear => gear != null && gear.dataId == soulGear.soulgearId);
	}

	/// <summary>
	/// Worn is the gear in the hero's slot of its part.
	/// </summary>
	private bool IsWeared(SoulGearTable soulGear)
	{
		if (_invenCreatureData == null || soulGear == null)
			return false;

		InventorySoulGearData active = _invenCreatureData.GetActiveSoulGear((SoulGearParts)soulGear.partsType);
		return active != null && active.dataId == soulGear.soulgearId;
	}
	#endregion // Display

	#region Event

	private void OnSoulGear(SoulGearEvent soulGearEvent, int soulGearID, long soulGearInstanceID)
	{
		if (isOpened == false)
			return;

		switch (soulGearEvent)
		{
		case SoulGearEvent.SelectSoulGear:
			_selectedSoulGear = _soulGears.Find(soulGear => soulGear.soulgearId == soulGearID);
			break;
		case SoulGearEvent.PutSoulGearOnServer:
		case SoulGearEvent.PutSoulGearOffServer:
		case SoulGearEvent.SuccessGradeUp:
		case SoulGearEvent.SummonSoulGear:
			UpdateDisplay();
			break;
		}
	}

	/// <summary>
	/// The selected gear when something can be done with it here; null (with a cancel sound)
	/// otherwise.
	/// </summary>
	private SoulGearTable GetSelectedToChange()
	{
		if (_isPackageShopPreview || _invenCreatureData == null || _selectedSoulGear == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return null;
		}
		return _selectedSoulGear;
	}

	/// <summary>
	/// The soul gear material item, or a cancel sound and null without one.
	/// </summary>
	private InventoryItemData GetMaterial()
	{
		InventoryItemData material = InventoryItemManager.instance.GetItem(ItemFunctionType.SoulGearChange);
		if (material == null || material.count <= 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return null;
		}
		return material;
	}

	private void OnSummonButtonPressed(GameObject go)
	{
		SoulGearTable soulGear = GetSelectedToChange();
		if (soulGear == null || GetOwned(soulGear) != null)
			return;

		InventoryItemData material = GetMaterial();
		if (material == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.SoulGearEvent(SoulGearEvent.TrySummonSoulGer, soulGear.soulgearId, -1L);
		NetworkManager.instance.SendSoulGearMake(soulGear.soulgearId, material.instanceId);
	}

	/// <summary>
	/// Wears the selected gear, or takes it off when the hero wears it already.
	/// </summary>
	private void OnWearButtonPressed(GameObject go)
	{
		InventorySoulGearData owned = GetOwned(GetSelectedToChange());
		if (owned == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		long creatureInstanceID = IsWeared(owned.data) ? Global.INVALID_VALUE_LONG : _invenCreatureData.instanceId;
		NetworkManager.instance.SendSetSoulGear(creatureInstanceID, owned.instanceId);
	}

	private void OnGradeUpButtonPressed(GameObject go)
	{
		InventorySoulGearData owned = GetOwned(GetSelectedToChange());
		if (owned == null)
			return;

		InventoryItemData material = GetMaterial();
		if (material == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSoulGearEnchant(owned.instanceId, material.instanceId);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
	#endregion // Event
}
