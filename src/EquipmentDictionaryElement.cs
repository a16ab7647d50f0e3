/*
 * Builds one row of the equipment dictionary. It filters the equip table either to one type and
 * category or to one set group, sorts the result, and lays the icons out in a grid, marking
 * entries not yet in the dictionary as unknown. Both setup methods set the filter fields and then
 * run InitDataTable, CreateIcons and ShowIcons in that order, because creation and layout both
 * read items. Icons are only ever added, so a shorter list hides the extra ones. Clicking an icon
 * opens the info popup for that table row.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentDictionaryElement : cUIScrollListBase
{
	[SerializeField]	private	UILabel				uiEquipGroupName;
	[SerializeField]	private	GameObject			uiIconParent;
	
	private	EquipType				currentEquipType	= default(EquipType);
	private	EquipCategory			currentEquipCategory= default(EquipCategory);
	private	List<EquipTable>		items				= new List<EquipTable>();

	[HideInInspector]public	List<PortraitIconAsEquip>	icons				= new List<PortraitIconAsEquip>();

	/// <summary>
	/// Stays -1 until a set group is shown; InitDataTable compares set rows against it.
	/// </summary>
	private	int						currentSetGroupID	= -1;
	/// <summary>
	/// Column and row spacing; gapHeight exposes the row spacing.
	/// </summary>
	private	Vector2					iconGapPosition		= new Vector2(120f, 130f);
	private	float					gapSetIconGrade		= 50f;
	
	[HideInInspector] public	int							curIndex			= -1;


	[HideInInspector]
	public	float					gapHeight			{ 
		get{ return iconGapPosition.y;	}
	}

	#region MonoBehaviour func
	private	void Awake()
	{
	
	}

	private	void OnEnable()
	{
	
	}

	private	void OnDisable()
	{
	
	}

	private	void Start()
	{
	
	}

	private	void OnDestroy()
	{
		for(int i=0; i< icons.Count; ++i) {
			if(icons[i] != null)	UtilFunc.Destroy(icons[i].gameObject);
		}
	}
	#endregion
	
	public void	SetEquipIcon(EquipType type, EquipCategory category, EquipmentNormalDictionarySortType sortType)
	{
		currentSetGroupID 	= -1;
		currentEquipCategory 	= category;
		currentEquipType 		= type;

		uiEquipGroupName.text	= StringTableManager.GetString(category);

		InitDataTable		();
		CreateIcons			();
		SetSortNoneSet		(sortType);
		ShowIcons			();
	}

	public	void					SetGroupEquipIconBySetEquip(int setgroupID)
	{
		currentSetGroupID 	= setgroupID;
		currentEquipType 		= EquipType.Set;
		currentEquipCategory 	= EquipCategory.None;

		SetItemTable groupSetInfo = SetItemTableManager.instance.GetDataByIdAndCount(currentSetGroupID, 2);
		if(groupSetInfo != null) {
			uiEquipGroupName.text	= groupSetInfo.setName;
		}

		InitDataTable();
		// Set rows are always sorted by decreasing quality and ignore the sort type.
		items.Sort(new EquipTableSort.QualityDecreaseTypes());

		CreateIcons		();
		ShowIcons		();
	}

	public	void	ShowIcons()
	{
		Vector3 v = Vector3.zero;
		for(int i = 0; i < icons.Count; ++i)
		{
			if(i >= items.Count) {
				icons[i].gameObject.SetActive(false);
			}
			else {
				icons[i].UpdateDisplay(items[i]);
				icons[i].VisibleEnchant(false);

				if(EquipmentDictionaryManager.instance.isContain(items[i].equipId)) {
					icons[i].UpdateDisplayAtUnKnown(false);
				}
				else {
					icons[i].UpdateDisplayAtUnKnown(true);
				}
			
				if(currentEquipType == EquipType.Set) {
					// Set rows are laid out nine per line with an extra gap after every three;
					// e.g. i=4 gives x = 120*4 + 1*50 = 530 and y = 0, while i=9 starts the next
					// line at x = 0, y = -130.
					v.x = iconGapPosition.x * (i%9) +	(i%9 / 3) * gapSetIconGrade;
					v.y = -1 * iconGapPosition.y * (i/9);
				}
				else {
					// Other rows are laid out ten per line; e.g. i=12 gives x = 240 and y = -130.
					v.x = iconGapPosition.x *(i%10);
					v.y = -1 * iconGapPosition.y * (i/10);
				}
				icons[i].transform.localPosition = v;
				icons[i].gameObject.SetActive(true);
			}
		}
	}

	private	void	CreateIcons()
	{
		WidgetGUIPrefabs mainUIWidget 		= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsEquip prefabEquipIcon 	= mainUIWidget.equipIconPrefab;
		
		// Starts from the current count, so existing icons are reused and only the shortfall is
		// instantiated.
		for(int i = icons.Count; i < items.Count; ++i ) 
		{
			PortraitIconAsEquip icon = Instantiate(prefabEquipIcon) as PortraitIconAsEquip;

			UtilFunc.SetTransform(icon.gameObject, uiIconParent.transform, prefabEquipIcon.transform);
			icon.name								= string.Format("{0} {1}", prefabEquipIcon.name, i);
			icon.OnSelectPortraitEvent				+= OnSelectIcon;
			
			icons.Add(icon);
		}
	}

	private	void	InitDataTable()
	{
		items.Clear();
		for(int count = EquipTableManager.instance.data.Length, i = 0; i < count; ++i) {
			EquipTable equipTable	   	= EquipTableManager.instance.data[i];
			EquipCategory category 	   	= (EquipCategory)equipTable.equipCategory;
			EquipType	  type			= (EquipType)equipTable.equipType;

			if(type != currentEquipType)								continue;

			if(currentEquipType == EquipType.Set) {
				if(equipTable.setgroupid != currentSetGroupID)			continue;
			}
			else {
				// Only non-set rows skip hidden equipment and other categories; set rows are
				// filtered by type and group alone.
				if(GameRule.isHideEquipment(equipTable.equipId))		continue;
				if(currentEquipCategory != category)					continue;
			}

			items.Add(equipTable);
		}
	}
	
	public	void			SetSortNoneSet(EquipmentNormalDictionarySortType sortType)
	{
		// Any sort type not listed keeps the table order.
		switch(sortType)
		{
		case EquipmentNormalDictionarySortType.Quality:
			items.Sort(new EquipTableSort.QualityIncreaseTypes());
			break;
		case EquipmentNormalDictionarySortType.Grade:
			items.Sort(new EquipTableSort.GradeIncreaseTypes());
			break;
		case EquipmentNormalDictionarySortType.Kind:
			items.Sort(new EquipTableSort.KindTypes());
			break;
		}
	}

	private	void			OnSelectIcon(PortraitIconBase icon)
	{

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		PortraitIconAsEquip portraiter 	= icon as	PortraitIconAsEquip;
		int dataID						= portraiter.dataID;

		EquipTable selectEquipTable		= EquipTableManager.GetData(dataID);
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
		EquipmentInfoPopupGUI uiInfoPopup = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
		uiInfoPopup.UpdateDisplay(selectEquipTable, false);
	}
}
