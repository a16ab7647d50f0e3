/*
 * Draws one equipment slot in the hero equipment grid, in one of three states. Equipped is On,
 * with an item icon and the grade badge hidden. Empty is Off and locked is None, and both show the
 * grade badge. Every update stores the grade and category so a later click can report them.
 * Clicking a locked slot shows its unlock tooltip for one second. Clicking any other slot raises
 * OnSelectIconEvent with the stored item, grade and category.
 */
using UnityEngine;
using System.Collections;

public class HeroInfoEquipmentElement : MonoBehaviour
{
	public delegate void OnSelectIconHandler(InventoryEquipmentData invenEquipData, int grade, EquipCategory category);

	[SerializeField] SpriteOnOff uiStateOnOff;
	[SerializeField] GradesGroupGUI uiGrade;
	[SerializeField] UILabel uiTooltip;

	/// <summary>
	/// Created on first use by CreateIcon and then reused; it is hidden rather than destroyed when
	/// the slot becomes empty or locked, and destroyed in OnDestroy.
	/// </summary>
	PortraitIconAsEquip equipIcon;
	InventoryEquipmentData invenEquipmentData;

	int showGrade = -1;
	EquipCategory showCategory = EquipCategory.None;

	public event OnSelectIconHandler OnSelectIconEvent;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnSelectIcon;
	}
		
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		if(uiTooltip != null)
		{
			uiTooltip.gameObject.SetActive(false);
		}
	}
	
	void Start()
	{
		uiTooltip.gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		UIEventListener.Get(gameObject).onClick -= OnSelectIcon;

		if(equipIcon != null)
		{
			Destroy(equipIcon.gameObject);
		}
	}

	public void UpdateDisplay(InventoryEquipmentData equipData, int grade, EquipCategory category)
	{
		uiStateOnOff.state = ButtonState.On;

		invenEquipmentData = equipData;

		showGrade = grade;
		showCategory = category;

		UpdateDisplayAtToolTip();

		CreateIcon();

		equipIcon.UpdateDisplay(invenEquipmentData);

		UpdateGrade();
	}

	public void UpdateDisplay(int grade, EquipCategory category)
	{
		uiStateOnOff.state = ButtonState.Off;

		invenEquipmentData = null;

		showGrade = grade;
		showCategory = category;

		UpdateDisplayAtToolTip();

		UpdateGrade();

		if(equipIcon != null)
		{
			equipIcon.gameObject.SetActive(false);
		}
	}
	
	public void UpdateDisplayLock(int grade, EquipCategory category)
	{
		uiStateOnOff.state = ButtonState.None;
		
		invenEquipmentData = null;
		
		showGrade = grade;
		showCategory = category;
		
		UpdateDisplayAtToolTip();
		
		UpdateGrade();

		if(equipIcon != null)
		{
			equipIcon.gameObject.SetActive(false);
		}
	}

	void CreateIcon()
	{
		if(equipIcon != null)
			return;
		
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		PortraitIconAsEquip equipPrefab = widgets.equipIconPrefab;
		
		equipIcon = Instantiate(equipPrefab) as PortraitIconAsEquip;
		UtilFunc.SetTransform(equipIcon.gameObject, this.transform, equipPrefab.transform);
		equipIcon.transform.localPosition = Vector3.zero;
		equipIcon.transform.localScale = new Vector3 (1.15f, 1.15f, 1.0f);
		
		
		// 아이콘 컬리더 제거
		BoxCollider collider = equipIcon.GetComponent<BoxCollider>();

		if(collider != null)
		{
			collider.enabled = false;
		}
	}

	void UpdateDisplayAtToolTip()
	{
		// Grade 1 gets an empty tooltip; a grade outside 1 to 5 leaves the previous tooltip text
		// unchanged.
		switch(showGrade)
		{
		case 1:
			uiTooltip.text = string.Empty;
			break;
		case 2:
			uiTooltip.text = StringTableManager.GetString(UIText.EquipOpenSlotAt2Grade);
			break;
		case 3:
			uiTooltip.text = StringTableManager.GetString(UIText.EquipOpenSlotAt3Grade);
			break;
		case 4:
			uiTooltip.text = StringTableManager.GetString(UIText.EquipOpenSlotAt4Grade);
			break;
		case 5:
			uiTooltip.text = StringTableManager.GetString(UIText.EquipOpenSlotAt5Grade);
			break;
		}
	}

	void UpdateGrade()
	{
		// The grade badge takes the item icon's place, so it is shown only while no item is
		// stored.
		if(invenEquipmentData != null)
		{
			uiGrade.gameObject.SetActive(false);
		}
		else
		{
			uiGrade.UpdateDisplay(showGrade);
			uiGrade.gameObject.SetActive(true);
		}
	}

	void OnSelectIcon(GameObject go)
	{
		// Only the locked state set by UpdateDisplayLock shows the tooltip; empty and equipped
		// slots raise the event, passing a null item for an empty slot.
		if(uiStateOnOff.state == ButtonState.None)
		{
			StartCoroutine(OnShowToolTip());
		}
		else
		{
			if(OnSelectIconEvent != null)
			{
				OnSelectIconEvent(invenEquipmentData, showGrade, showCategory);
			}
		}
	}


	IEnumerator OnShowToolTip()
	{
		uiTooltip.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		uiTooltip.gameObject.SetActive(false);
	}

		
}
