using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Soul gear window of one hero: the soul gears the hero can wear, and which it wears. Opened from
/// the hero info (an owned hero or a hero from the table) and, as a preview, from a package shop
/// item (isPackageShopPreview).
/// </summary>
public class SoulGearGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private UILabel					uiCreatureName;
	[SerializeField]
	private UILabel[]				uiSoulGearNames		= new UILabel[0];
	[SerializeField]
	private SpriteOnOff[]			uiSoulGearWeared	= new SpriteOnOff[0];
	[SerializeField]
	private GameObject				uiCloseButton;

	private InventoryCreatureData	_invenCreatureData	= null;
	private CreatureData			_creatureData		= null;
	private List<SoulGearTable>		_soulGears			= new List<SoulGearTable>();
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

		for (int i = 0; i < uiSoulGearNames.Length; ++i)
		{
			if (uiSoulGearNames[i] == null)
				continue;

			bool isShow = i < _soulGears.Count;
			uiSoulGearNames[i].gameObject.SetActive(isShow);
			if (isShow)
				uiSoulGearNames[i].text = _soulGears[i].name;
		}

		for (int i = 0; i < uiSoulGearWeared.Length; ++i)
		{
			if (uiSoulGearWeared[i] == null)
				continue;

			bool isWeared = i < _soulGears.Count && IsWeared(_soulGears[i]);
			uiSoulGearWeared[i].state = isWeared ? ButtonState.On : ButtonState.Off;
		}
	}

	private bool IsWeared(SoulGearTable soulGear)
	{
		if (_invenCreatureData == null || soulGear == null)
			return false;

		List<InventorySoulGearData> retention = _invenCreatureData.retentionSoulGear;
		for (int i = 0; i < retention.Count; ++i)
		{
			if (retention[i] != null && retention[i].dataId == soulGear.soulgearId && retention[i].creatureInstanceID == _invenCreatureData.instanceId)
				return true;
		}
		return false;
	}
	#endregion // Display

	#region Event

	private void OnSoulGear(SoulGearEvent soulGearEvent, int soulGearID, long soulGearInstanceID)
	{
		if (isOpened == false)
			return;

		switch (soulGearEvent)
		{
		case SoulGearEvent.PutSoulGearOnServer:
		case SoulGearEvent.PutSoulGearOffServer:
		case SoulGearEvent.SuccessGradeUp:
		case SoulGearEvent.SummonSoulGear:
			UpdateDisplay();
			break;
		}
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
	#endregion // Event
}
