/*
 * Shows the player's equipment inventory as a scrolling grid of icon slots, filtered for the
 * current menu and ordered by a chosen sort. InitByDataTable rebuilds equipmentDatas from
 * InventoryEquipmentManager, keeping only unequipped items that pass the grade, category, quality,
 * enchant and menu-specific filters. Sort orders that list with a comparer and then lifts priority
 * groups to the front. UpdateItemAtIndex maps each slot index into the list, and UpdateItemAtData
 * draws that slot's flags. InitEquipMenu sets the filters before calling Init, and the sort popup,
 * inventory events and tutorial events feed back into Sort, the slot count and the capacity label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InventoryEquipGUI : InventoryBaseGUI
{
    /// <summary>
    /// Raised through OnOpenPopupEvent whenever the sort popup opens.
    /// </summary>
    public delegate void OnOpenEquipSortPopupHandler();
    public event OnOpenEquipSortPopupHandler OnOpenEquipSortPopupEvent;

	//common value ///////////////////////////////////////////////////////////////////////

	[SerializeField] ComboBox			sortPopup;
	[SerializeField] UIButton		    uiExtentButton;

	/// <summary>
	/// Popup button order: popup index i maps to equipSortType[i] in both directions through
	/// GetSortType and GetSortIndex.
	/// </summary>
	private InventoryEquipSortType[]	equipSortType;
	/// <summary>
	/// The filtered, sorted items; slot index n shows equipmentDatas[n], so a reorder is only seen
	/// after the slots are refreshed.
	/// </summary>
	protected List<InventoryEquipmentData>
										equipmentDatas		= new List<InventoryEquipmentData>();
	/// <summary>
	/// Sort uses the time comparer for any value without its own case, including None.
	/// </summary>
	private InventoryEquipSortType		sortType			= InventoryEquipSortType.None;

	/// <summary>
	/// Instance IDs whose portraits get the different marker in UpdateItemAtData; ClearImpossible
	/// empties it.
	/// </summary>
	private List<long>					differentEquips		= new List<long>();
	/// <summary>
	/// Set together with arrowCreatureDataID by SetArrowAsCategory, and read in UpdateItemAtData to
	/// decide which portraits show the arrow effect.
	/// </summary>
	public EquipCategory				arrowCategory		= EquipCategory.None;
	private int							arrowCreatureDataID	= -1;

	private InventorySelectModeType		selectMode;
	/// <summary>
	/// Filter fields set by InitEquipMenu and read in InitByDataTable; showQuality filters only
	/// when it differs from its default value.
	/// </summary>
	private int							showGrade			= -1;
	private EquipCategory				showCategory		= EquipCategory.None;
    private EquipQuality                showQuality;
	private int							showEnchant			= -1;
	private InventoryEquipmentData		baseEquipData;

	/// <summary>
	/// Counts the items that passed every filter in the last InitByDataTable, so afterward it
	/// equals equipmentDatas.Count.
	/// </summary>
	private int							showCategoryCount	= -1;

	/// <summary>
	/// Chooses the menu-specific filtering, sorting and portrait marking; DisAssembly, Transcend
	/// and Divert each have their own branches.
	/// </summary>
	private EquipmentMenuType			currentEquipMenu	= EquipmentMenuType.None;

	//function ///////////////////////////////////////////////////////////////////////////

	protected override void Awake()
	{
		// This order fixes the popup's button indices and the fallback for out-of-range indices;
		// it must be filled before GetSortIndex reads it below.
		equipSortType = new InventoryEquipSortType[] {
			InventoryEquipSortType.Quality,
			InventoryEquipSortType.Enchant,
			InventoryEquipSortType.DataID,
			InventoryEquipSortType.Time,
		};

		for ( int i=0; i<equipSortType.Length; ++i )
		{
			sortPopup.SetPopupButtonName(i, StringTableManager.GetString(equipSortType[i]));
		}

		// A saved sort type missing from this list, such as Grade or SetItem, maps to index 0, so
		// the popup shows Quality.
		sortPopup.SetSelectIndex(GetSortIndex(GameConfig.instance.equipSortType));

		sortPopup.OnOpenPopupEvent += OnOpenPopupEvent;
		sortPopup.OnSelectPopupButtonEvent += OnSelectSortButton;

		// 연금 튜토리얼 팝업 등록
		EventGenerator.instance.OnTutorialEvent += OnTutorialEvent;
	}
	
	protected override void OnEnable()
	{
		
	}
	
	/// <summary>
	/// Turns off any TweenScale on the slot icons while the window is hidden; null slots and slots
	/// without one are skipped.
	/// </summary>
	protected override void OnDisable()
	{
		for (int i = 0; i < this.displayItems.Count; i++)
		{
			if (this.displayItems[i] == null)
			{
				continue;
			}
			
			var ts = this.displayItems[i].GetComponent<TweenScale>();
			if (ts == null)
			{
				continue;
			}
			
			ts.enabled = false;
		}
	}

	protected override void Start()
	{
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;

        UIEventListener.Get(uiExtentButton.gameObject).onClick += OnInventoryExtend;
    }

	/// <summary>
	/// Each unsubscribe is guarded by a null check on the popup, button or EventGenerator; the
	/// slots are destroyed last.
	/// </summary>
	protected override void OnDestroy()
	{
		if ( sortPopup != null )
		{
			sortPopup.OnOpenPopupEvent -= OnOpenPopupEvent;
			sortPopup.OnSelectPopupButtonEvent -= OnSelectSortButton;
		}

		if ( EventGenerator.instance != null )
		{
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
		}

		if (uiExtentButton != null)
		{
            UIEventListener.Get(uiExtentButton.gameObject).onClick -= OnInventoryExtend;
		}

		// 연금 튜토리얼 팝업 등록 취소
		if ( EventGenerator.instance != null )
		{
			EventGenerator.instance.OnTutorialEvent -= OnTutorialEvent;
		}
		
		DestroyItems();
	}

	public override bool OpenWindow()
	{
		bool open = base.OpenWindow();

		// Falls back to UpdateItemCallback when ResetPosition returns false, so the slots still
		// get a refresh call on that path.
		bool done = uiItemSlotParent.ResetPosition();

		if ( !done )
		{
			uiItemSlotParent.UpdateItemCallback();
		}

		return open;
	}

	public override bool CloseWindow()
	{
		// Only the grade and category filters return to their initial values here; quality,
		// enchant and the menu type keep what InitEquipMenu last set until it runs again.
		showGrade = -1;
		showCategory = EquipCategory.None;

		InitIllustAtlas();

		return base.CloseWindow();
	}
	
	public override void OpenInventory()
	{
		// A valid tutorial target is put first by Sort through prioritySortID, and during the
		// EquipDivert tutorial the set-item comparer is used as well.
		long instanceId = TutorialManager.instance.targetInstanceID;
		if ( Global.IsValidValue(instanceId) )
		{
			prioritySortID = instanceId;

			if ( TutorialManager.instance.curTutorialState == TutorialNumbering.EquipDivert )
			{
				sortType = InventoryEquipSortType.SetItem;
			}

			Sort();
		}

		OpenWindow();
	}

	public void InitEquipMenu(InventoryKind kind, int selectCount, int grade, EquipCategory category, EquipQuality quality, int enchant, EquipmentMenuType equipMenuType, InventoryEquipmentData _baseEquipData)
	{
		showGrade = grade;
		showCategory = category;
        showQuality = quality;
		showEnchant = enchant;
		baseEquipData = _baseEquipData;

        currentEquipMenu = equipMenuType;

        // Scroll help is turned on only for DisAssembly and off in the else branch; the Divert
        // branch leaves isNeedHelpScroll unchanged.
        if( currentEquipMenu == EquipmentMenuType.DisAssembly )
        {
            uiItemSlotParent.isNeedHelpScroll = true;
        }
		else if( equipMenuType == EquipmentMenuType.Divert )
		{
			ShowExtendButton(false);
		}
        else
        {
            uiItemSlotParent.isNeedHelpScroll = false;
        }

		Init(kind, selectCount);

		// Init shows the extend button, so its visibility is settled here, after Init: hidden for
		// DisAssembly and Transcend, and shown for every other menu, Divert included.
		if( equipMenuType == EquipmentMenuType.DisAssembly || equipMenuType == EquipmentMenuType.Transcend )
        {
            ShowExtendButton(false);
        }
        else
        {
            ShowExtendButton(true);
        }
	}

    public override void Init(InventoryKind kind, int selectCount)
    {
        base.Init(kind, selectCount);

        // Takes the saved sort choice on every Init, so any sortType set earlier, such as SetItem
        // in OpenInventory, is replaced before this Sort.
        sortType = GameConfig.instance.equipSortType;

        Sort();

        // Clears the arrow category but leaves arrowCreatureDataID as it was.
        arrowCategory = EquipCategory.None;

        ShowCapacity();

		ShowExtendButton(true);
    }

	public void ShowCapacity()
	{
        // The count's color tag changes when maxItemCount, the larger of maxCount and count,
        // exceeds maxCount. That happens only when held items outnumber capacity: with maxCount
        // 100 and count 105, maxItemCount is 105, so the label shows the alternate tag, then 105,
        // then /100.
        string strLack = "[fc6f00]";
		if ( this.maxItemCount > InventoryEquipmentManager.instance.maxCount )
		{
			strLack = "[ff0000]";
		}

		int	equipInvenCount	= InventoryEquipmentManager.instance.count;
		uiInventoryCapacity.text = string.Format("{0}{1}[ffffff]/{2}", strLack, equipInvenCount, InventoryEquipmentManager.instance.maxCount);
	}

	//////////////////////////////////////////////////////////////////////////////

	protected override void InitByDataTable()
	{
        displayItems.Clear();
        equipmentDatas.Clear();

        showCategoryCount = 0;

        // Builds the list from scratch. Null and duplicate entries are skipped, as are items worn
        // by a creature (a valid creatureInstanceID), and each remaining filter applies only when
        // its show field is set.
        for (int i = 0; i < InventoryEquipmentManager.instance.count; ++i)
        {
			InventoryEquipmentData	data = InventoryEquipmentManager.instance.GetItem(i);
            if (data == null || equipmentDatas.Contains(data))
            {
                continue;
            }

            if( Global.IsValidValue(data.creatureInstanceID) )
            {
                continue;
            }

            if( showCategory != EquipCategory.None && data.data.equipCategory != (byte)showCategory )
            {
                continue;
            }

            if( Global.IsValidValue(showGrade) && data.data.equipGrade != showGrade )
            {
                continue;
            }

            if( showQuality != default(EquipQuality) && data.data.quality != (byte)showQuality )
            {
                continue;
            }

            if( Global.IsValidValue(showEnchant) && data.enchantCount != showEnchant )
            {
                continue;
            }

            // For Transcend with a base item, the base itself is left out, as is any item that is
            // not the same equipment apart from quality.
            if( currentEquipMenu == EquipmentMenuType.Transcend && 
                baseEquipData != null )
            {
                if( data.instanceId == baseEquipData.instanceId )
                {
                    continue;
                }

                if (EquipTableManager.instance.IsSameEquipExceptQuality(data.data, baseEquipData.data) == false)
                {
                    continue;
                }
            }

			if( currentEquipMenu == EquipmentMenuType.Divert )
			{
				// Looks up the divert window for each candidate. Items already selected there are
				// left out, as are items from a different set group than its selected equipment.
				EquipmentJPDivertGUI equipGui = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
				if ( equipGui.isSelectedEquip(data.instanceId) )
				{
					continue;
				}

				if ( equipGui.getSelectedEquip().data.setgroupid != data.data.setgroupid )
				{
					continue;
				}
			}


            showCategoryCount++;
            equipmentDatas.Add(data);
        }
	}

	protected override void CreateIcons()
	{
		// The slot count is the larger of capacity and current count, so with capacity 100 and 105
		// items every item still gets a slot.
		maxItemCount = InventoryEquipmentManager.instance.maxCount > InventoryEquipmentManager.instance.count ? InventoryEquipmentManager.instance.maxCount : InventoryEquipmentManager.instance.count;

		//-----

		WidgetGUIPrefabs	guiPrefabs		= GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		PortraitIconAsEquip	portraitEquip	= guiPrefabs.equipIconPrefab;
		{
			// Scales the shared icon prefab itself before uiItemSlotParent.Init receives it.
			portraitEquip.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		}

		uiItemSlotParent.Init( maxItemCount, UpdateItemsAsDraggable, portraitEquip.gameObject );
	}

	protected override void OnSelectItem( PortraitIconBase portrait )
	{
		if ( portrait == null || portrait.curItem == null )
		{
			OnEmptySelectItemEvent();

			return;
		}

		long instanceId = portrait.curItem.instanceId;
		// Sell mode passes false for useManager and every other mode passes true; an unselected
		// portrait is selected and a selected one is deselected.
		bool useManager = ( selectMode != InventorySelectModeType.Sell ) ? true : false;

		if ( !portrait.isSelected )
		{
			OnSelectItemProc(instanceId, useManager);
		}
		else
		{
			OnNonSelectItemProc(instanceId, useManager);
		}
	}

	public override void SelectItemAtInstanceId( long instanceId )
	{
		InventoryEquipmentData data = InventoryEquipmentManager.instance.GetItem(instanceId);
		if ( data == null )
		{
			return;
		}

		// Adds the ID to selectedItems and redraws only that item; nothing happens when the
		// manager has no such item.
		selectedItems.Add(data.instanceId);

		UpdateItemAtInstanceId(data.instanceId);
	}

	//////////////////////////////////////////////////////////////////////////////

	protected override void UpdateItemAtIndex( PortraitIconBase portrait, int index )
	{
		portrait.portraitIndex = index;

		// There are three cases. An index past maxItemCount gets a cleared, hidden slot, and an
		// index within capacity but past the list gets an empty slot; any other index shows
		// equipmentDatas[index]. With maxItemCount 100 and 40 items, slots 40 to 99 are empty and
		// slots from 100 on are hidden.
		if ( index >= this.maxItemCount )
		{
			portrait.UpdateDisplay();
			portrait.gameObject.SetActive(false);
			return;
		}

        if (index >= equipmentDatas.Count)
        {
            portrait.UpdateDisplay();
            return;
        }

        UpdateItemAtData(portrait, equipmentDatas[index]);
	}

    /// <summary>
    /// After the comparer sort, each pass collects a group in its current order and moves it to the
    /// front, so later passes end up ahead of earlier ones. The final order is the priority item,
    /// then Transcend materials, then newly obtained items, then locked items (set items during the
    /// EquipDivert tutorial), then the rest.
    /// </summary>
    public override void Sort()
    {
		switch ( sortType )
		{
		case InventoryEquipSortType.Grade:
			equipmentDatas.Sort(new InventoryEquipSort.GradeTypes());
			break;
		case InventoryEquipSortType.Time:
			equipmentDatas.Sort(new InventoryEquipSort.TimeTypes());
			break;
		case InventoryEquipSortType.DataID:
			equipmentDatas.Sort(new InventoryEquipSort.DataIDTypes());
			break;
        case InventoryEquipSortType.Quality:
            equipmentDatas.Sort(new InventoryEquipSort.QualityTypes());
            break;
		case InventoryEquipSortType.Enchant:
			equipmentDatas.Sort(new InventoryEquipSort.EncantTypes());
			break;
		case InventoryEquipSortType.SetItem:
			equipmentDatas.Sort(new InventoryEquipSort.SetEquipItem());
			break;
		default:
			equipmentDatas.Sort(new InventoryEquipSort.TimeTypes());
			break;
		}

		// 디스어셈블 락 잠금 장비 우선 배치
		List<InventoryEquipmentData> disAssemblyLockSortingList = new List<InventoryEquipmentData>();
		if ( TutorialManager.instance.curTutorialState == TutorialNumbering.EquipDivert )		// 연성 튜토리얼중에는 세트 장비를 위로 올린다
		{
			for ( int i=0; i<equipmentDatas.Count; ++i )
			{
				InventoryEquipmentData data = equipmentDatas[i];
				if ( data.isSetEquip() == true )
				{
					disAssemblyLockSortingList.Add(data);
				}
			}

			// Reversing before inserting each at index 0 keeps the group's relative order. With
			// [A,B,C,D] and group [B,D], the reversed group is [D,B], and the inserts give
			// [D,A,B,C] and then [B,D,A,C].
			disAssemblyLockSortingList.Reverse();
			for (int i = 0; i < disAssemblyLockSortingList.Count; i++)
			{
				equipmentDatas.Remove(disAssemblyLockSortingList[i]);
				equipmentDatas.Insert(0, disAssemblyLockSortingList[i]);
			}
		}
		else
		{
			for ( int i=0; i<equipmentDatas.Count; ++i )
			{
				InventoryEquipmentData data = equipmentDatas[i];
				if ( data.IsDisAssemblyLock() == true )
				{
					disAssemblyLockSortingList.Add(data);
				}
			}

			disAssemblyLockSortingList.Reverse();
			for (int i = 0; i < disAssemblyLockSortingList.Count; i++)
			{
				equipmentDatas.Remove(disAssemblyLockSortingList[i]);
				equipmentDatas.Insert(0, disAssemblyLockSortingList[i]);
			}
		}

        // The same list is reused for each pass, so it is cleared before refilling.
        disAssemblyLockSortingList.Clear();
        for (int i = 0; i < equipmentDatas.Count; ++i)
        {
            if (InventoryEquipmentManager.instance.IsContainNewOptain(equipmentDatas[i].instanceId))
            {
                disAssemblyLockSortingList.Add(equipmentDatas[i]);
            }
        }

        disAssemblyLockSortingList.Reverse();

        for (int i = 0; i < disAssemblyLockSortingList.Count; ++i)
        {
            equipmentDatas.Remove(disAssemblyLockSortingList[i]);
            equipmentDatas.Insert(0, disAssemblyLockSortingList[i]);
        }

		disAssemblyLockSortingList.Clear();

        if( currentEquipMenu == EquipmentMenuType.Transcend && 
            baseEquipData != null )
        {
            for (int i=0; i<equipmentDatas.Count; ++i)
            {
                // Usable transcend materials for the base item move ahead of everything except the
                // priority item.
                if( GameRule.CanEquipmentTranscendMaterial(baseEquipData, equipmentDatas[i], false) )
                {
                    disAssemblyLockSortingList.Add(equipmentDatas[i]);
                }
            }

            disAssemblyLockSortingList.Reverse();

            for (int i = 0; i < disAssemblyLockSortingList.Count; i++)
            {
                equipmentDatas.Remove(disAssemblyLockSortingList[i]);
                equipmentDatas.Insert(0, disAssemblyLockSortingList[i]);
            }

			disAssemblyLockSortingList.Clear();
		}

		// prioritySortID comes from OpenInventory or OnTutorialEvent, and the item is found only
		// if it is in the filtered list.
		if ( Global.IsValidValue(prioritySortID) )
		{
			var priorityItem = GetItemAtId(prioritySortID) as InventoryEquipmentData;
			if ( priorityItem != null )
			{
				equipmentDatas.Remove(priorityItem);
				equipmentDatas.Insert(0, priorityItem);
			}
		}
	}

	protected override InventoryDataBase GetItemAtId( long instanceId )
	{
		// Linear scan of the filtered list only, so items that InitByDataTable dropped return
		// null.
		for ( int i=0; i<equipmentDatas.Count; ++i )
		{
            if( equipmentDatas[i] != null &&
                equipmentDatas[i].instanceId == instanceId )
            {
                return equipmentDatas[i];
            }
        }
	
		return null;
	}
	
	protected override void UpdateItemAtData( PortraitIconBase portrait, InventoryDataBase data )
	{
		PortraitIconAsEquip equipPortrait = portrait as PortraitIconAsEquip;

		InventoryEquipmentData equipData = data as InventoryEquipmentData;

        //--

        portrait.UpdateDisplay(data);

		// Empty slots are cleared by UpdateDisplay with null and get no flags.
		if ( data == null )
		{
			return;
		}

		// The data's isImpossible flag is reset to false on every draw.
		equipData.isImpossible = false;

		long instanceId = equipData.instanceId;

		portrait.UpdateDisplayAtImpssibleFlag(impossibleFlag);

		if ( impossibelItems.Contains(instanceId) )
		{
			portrait.UpdateDisplayAtImpossible(true);
		}

		// 장비 선택창에서 DisAssembly, Transcend에 따라서 못하는 애들에 대한 처리
		if( currentEquipMenu == EquipmentMenuType.DisAssembly )
        {
            if( equipData.IsDisAssemblyLock() )
            {
                portrait.UpdateDisplayAtImpossible(true);
            }
        }
        else if( currentEquipMenu == EquipmentMenuType.Transcend )
        {
            // In Transcend, locked items, the base item itself and items that fail
            // CanEquipmentTranscendMaterial get the unknown marker rather than the impossible one.
            if( equipData.IsDisAssemblyLock() )
            {
                equipPortrait.UpdateDisplayAtUnKnown(true);
            }
            else if( baseEquipData != null )
            {
                if( baseEquipData.instanceId == equipData.instanceId )
                {
                    equipPortrait.UpdateDisplayAtUnKnown(true);
                }
                else if( GameRule.CanEquipmentTranscendMaterial(baseEquipData, equipData, false) == false )
                {
                    equipPortrait.UpdateDisplayAtUnKnown(true);
                }
            }
        }

		if( currentEquipMenu == EquipmentMenuType.Divert &&
			equipData.IsDisAssemblyLock() )
        {
			equipPortrait.UpdateDisplayAtImpossible(true);
        }


		if ( selectedItems.Contains(instanceId) )
		{
			// With one allowed selection a plain check is shown. Otherwise the number is the
			// 1-based position in selectedItems, so the third item picked shows 3.
			if ( maxSelectCount == 1 )
			{
				portrait.UpdateDisplayAtSelect(true);
			}
			else
			{
				int number = (selectedItems.IndexOf(instanceId) + 1);
				portrait.UpdateDisplayAtSelectWithNumber(true, number);
			}
		}
		else
		{
			portrait.UpdateDisplayAtSelect(false);
			portrait.UpdateDisplayAtSelectWithNumber(false, 0);
		}

		if ( differentEquips.Contains(data.instanceId) )
		{
			equipPortrait.UpdateDisplayAtDifferent(true);
		}

		if ( equipData.isWeared() )
		{
			equipPortrait.UpdateDisplayAtWeared(true);
		}

        if( InventoryEquipmentManager.instance.IsContainNewOptain(data.instanceId) )
        {
            equipPortrait.UpdateDisplayAtNew(true);
        }
        else
        {
            equipPortrait.UpdateDisplayAtNew(false);
        }

		// Only items of arrowCategory qualify. A creature-specific item needs the same creature as
		// arrowCreatureDataID. A set item whose two-piece entry has a CasterCreature precondition
		// needs that creature to match. Other set items and plain items in the category qualify
		// with an empty effect key.
		bool isArrow = false;
		string arrowEffectSessionKey = string.Empty;
		if ( arrowCategory != EquipCategory.None )
		{
			if ( equipPortrait.equipInvenData.data.equipCategory == (byte)arrowCategory )
			{
				if ( Global.IsValidValue(equipData.data.creature) )
				{
					if ( GameRule.IsSameCreature(arrowCreatureDataID, equipData.data.creature) == true )
					{
						isArrow = true;

						arrowEffectSessionKey = "UI_Battle_02_0106";
					}
					else
					{
						isArrow = false;
					}
				}
				else if(equipData.isSetEquip() == true)
				{
					// Reads the set's entry for count 2 and takes its precondition type.
					SetItemTable		setItemTableData	= SetItemTableManager.instance.GetDataByIdAndCount(equipData.data.setgroupid, 2);				
					EffectConditionType conditionType		= (EffectConditionType)setItemTableData.setPreconditionid;

					if ( conditionType == EffectConditionType.CasterCreature )
					{
						if ( GameRule.IsSameCreature(arrowCreatureDataID, setItemTableData.preconValue2) == true )
						{
							isArrow = true;

							arrowEffectSessionKey = "UI_Icon_04_0004";
					}
						else
						{
							isArrow = false;
						}
					}
					else
					{
						isArrow = true;
					}
				}
				else
				{
					isArrow = true;
				}
			}
			else
			{
				isArrow = false;
			}
		}
		else
		{
			isArrow = false;
		}

        equipPortrait.UpdateDisplayAtArrowEffect(isArrow, arrowEffectSessionKey);

    }

	/// <summary>
	/// Finds the first item in the current order that matches the category, counting
	/// creature-specific items only for the same creature, and scrolls to it. The arrow state is
	/// kept only if a match is found; None or no match clears both arrow fields and returns false.
	/// </summary>
	public bool SetArrowAsCategory(EquipCategory category, int creatureDataID = -1)
	{
		if ( category == EquipCategory.None )
		{
			arrowCategory = EquipCategory.None;
            arrowCreatureDataID = -1;
			return false;
		}

		bool canEquip = false;
		int index = -1;
		for ( int i=0; i<equipmentDatas.Count; ++i )
		{
			var data = equipmentDatas[i];
			if ( (int)category == data.data.equipCategory )
			{
				if ( Global.IsValidValue(data.data.creature) )
				{
					if ( GameRule.IsSameCreature(creatureDataID, data.data.creature) == true )
					{
						canEquip = true;
						index = i;
						break;
					}
				}
				else
				{
					canEquip = true;
					index = i;
					break;
				}
			}
		}

		if ( Global.IsValidValue(index) )
		{
			uiItemSlotParent.ScrollMoveFirstAtIndex(index);
		}

		if ( canEquip )
		{
			arrowCategory = category;
            arrowCreatureDataID = creatureDataID;
        }
		else
		{
			arrowCategory = EquipCategory.None;
            arrowCreatureDataID = -1;
        }

		return canEquip;
	}

	public override void ClearImpossible()
	{
		base.ClearImpossible();
		differentEquips.Clear();
	}

	/// <summary>
	/// Reorders with UsedTypes and redraws the visible slots; the next Sort call replaces this
	/// order.
	/// </summary>
	public void SpecialSortAsWeared()
	{
		int appsCount = 0;
		foreach ( var data in equipmentDatas )
		{
			if ( data.isWeared() )
			{
				appsCount++;
			}
		}

		equipmentDatas.Sort(new InventoryEquipSort.UsedTypes());
		UpdateAllItemAtCurrentIndex();
	}

	public void SpecialSortAsImpossible()
	{
		int impedCount = 0;
		foreach ( var data in equipmentDatas )
		{
			if ( data.isImpossible )
			{
				impedCount++;
			}
		}
		
		equipmentDatas.Sort(new InventoryEquipSort.ImpossibleTypes());
		UpdateAllItemAtCurrentIndex();
	}

	/// <summary>
	/// Passing false skips ResetPosition and refreshes the slots in place.
	/// </summary>
	public void UpdateForce( bool isResetPosition = true )
	{
		if ( isResetPosition )
		{
			bool reset = uiItemSlotParent.ResetPosition();
			if ( !reset )
			{
				uiItemSlotParent.UpdateItemCallback();
			}
		}
		else
		{
			uiItemSlotParent.UpdateItemCallback();
		}
	}

	public void ShowExtendButton( bool isActive )
	{
		uiExtentButton.gameObject.SetActive(isActive);
	}

    /// <summary>
    /// Plays a tween on each slot holding a newly obtained item. If any played, the InputBreaker
    /// window is opened for one second through OnFinishAlchemyTween.
    /// </summary>
    public void ShowNewEquipmentTween()
    {
        int ShowItemCount = 0;

        for (int i = 0; i < displayItems.Count; ++i)
        {
            PortraitIconAsEquip portrait = displayItems[i] as PortraitIconAsEquip;
            if (portrait.equipInvenData == null)
            {
                continue;
            }

            if( InventoryEquipmentManager.instance.IsContainNewOptain(portrait.equipInvenData.instanceId) == false)
            {
                continue;
            }

            ShowItemCount++;
            AnimationUtil.PlayTween(portrait.gameObject, true, 50);
        }

        if (ShowItemCount > 0)
        {
            StartCoroutine(OnFinishAlchemyTween());
        }
    }

    IEnumerator OnFinishAlchemyTween()
    {
        GUIManager.instance.OpenWindow(WindowType.InputBreaker);

        yield return new WaitForSeconds(1f);

        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }

    public void SetEquipSortAsEquipMenu(EquipmentMenuType type)
	{

	}

	public void CloseSortPopup()
	{
		sortPopup.CloseWindow();
	}

    //--

    private InventoryEquipSortType GetSortType(int index)
    {
        // Out-of-range indices are clamped, so -1 gives Quality and 7 gives Time.
        if (index < 0)
        {
            return equipSortType[0];
        }

        if (index >= equipSortType.Length)
        {
            return equipSortType[equipSortType.Length - 1];
        }

        return equipSortType[index];
    }

	private int	GetSortIndex(InventoryEquipSortType sortType)
	{
		for (int i = 0; i < equipSortType.Length; ++i)
		{
			if ( equipSortType[i] == sortType )
			{
				return i;
			}
		}

		// Types not in equipSortType fall back to index 0.
		return 0;
	}

	private void OnOpenPopupEvent()
	{
		if ( OnOpenEquipSortPopupEvent != null )
		{
			OnOpenEquipSortPopupEvent();
		}
	}
	
	/// <summary>
	/// Picking the current type does nothing. Otherwise the choice is saved to GameConfig, where
	/// Init reads it later, and the list is resorted and redrawn.
	/// </summary>
	private void OnSelectSortButton( int index )
	{
		var type = GetSortType(index);
		if ( sortType == type )
		{
			return;
		}

		sortType = type;
        GameConfig.instance.equipSortType = sortType;
		Sort();

		UpdateAllItemAtCurrentIndex();
	}

    protected override void OnBackButtonsPressed(GameObject go)
    {
        CloseWindow();
    }

	//--

	void OnEquipInventory( EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID )
	{
		// Recomputed on every inventory event, so ShowCapacity at the end sees the current count.
		maxItemCount = InventoryEquipmentManager.instance.maxCount > InventoryEquipmentManager.instance.count ? InventoryEquipmentManager.instance.maxCount : InventoryEquipmentManager.instance.count;

		if ( invenEvent == EquipInventoryEventType.InventoryExtend )
		{
            // An extension grows the slot grid to the new total; a canceled alchemy equip
            // deselects that instance without going through the manager.
            uiItemSlotParent.UpdateTotalCount(maxItemCount);
			bool done = uiItemSlotParent.ResetPosition();
			if ( !done )
			{
				uiItemSlotParent.UpdateItemCallback();
			}
		}
		else if ( invenEvent == EquipInventoryEventType.CancelAlchemyEquip )
		{
			OnNonSelectItemProc(instanceID, false);
		}

		ShowCapacity();
	}

	void OnInventoryExtend(GameObject go)
	{
		// At a capacity of 300 or more a client message is shown and no purchase starts.
		if(InventoryEquipmentManager.instance.maxCount >= 300)
		{
            AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopMaxInventory);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        int eventId = ShopManager.instance.GetEquipInventoryExtendNextShopID();
        // The purchase prompt is formatted with the user's current cash.
        string msg = string.Format(StringTableManager.GetString(ShopPopupMessage.ExtendEquipInventory), LordUserManager.instance.lordUser.cash);
        ShopManager.instance.PurchaseShopData(eventId, msg);
	}

	/// <summary>
	/// Only these two events set prioritySortID, and it takes effect at the next Sort.
	/// </summary>
	void OnTutorialEvent( TutorialEvent tutorialEvent, long instanceID = -1 )
	{
		switch ( tutorialEvent )
		{
		case TutorialEvent.AlchemyResultBefore:
		case TutorialEvent.TakeDummyEquipment:
			prioritySortID = TutorialManager.instance.targetInstanceID;
			break;
		}
	}

	public GameObject equipItemObj
	{
		get{
			// Returns the portrait of the tutorial's target item, or null when no slot shows it.
			PortraitIconBase portrait = GetPortraitAtId(TutorialManager.instance.targetInstanceID);
			if ( portrait != null )
			{
				return portrait.gameObject;
			}

			return null;
		}
	}

	public GameObject firstEquipItemObj
	{
		get{
			// Reads displayItems[0] directly, so at least one slot must exist.
			PortraitIconBase portrait = this.displayItems[0];
			if ( portrait != null )
			{
				return portrait.gameObject;
			}

			return null;
		}
	}

	/// <summary>
	/// Only EquipSelectRightFirstItem maps to an object, the tutorial target's portrait, and the
	/// button is registered only when that object exists and is active.
	/// </summary>
	public void OnRegisterEventButton( TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType )
	{
		GameObject tweenObject = null;
		switch(uiType)
		{
		case TutorialUIBtnPhase.EquipSelectRightFirstItem:			tweenObject = this.equipItemObj;			break;
		}
		
		if ( tweenObject != null && tweenObject.activeSelf == true )
		{
			evnetbtn.SetEventGameObject(tweenObject, tweenObject.transform.parent, -1, true);
		}
	}
}
