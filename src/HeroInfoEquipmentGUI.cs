/*
 * Runs the equipment panel of the hero info window: three rows of five slot icons (weapon, shield,
 * accessory), one per grade 1 to 5, plus a set-bonus summary. UpdateDisplay stores the hero,
 * builds the fifteen icons once, and fills each slot as equipped, open or locked. It then counts
 * equipped items to light bonus images and label the bonus button. Outside visit mode, a slot
 * click closes the hero window and passes the hero, item, grade and category to the equipment
 * menu. In visit mode, a click only opens an info popup for an equipped item.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroInfoEquipmentGUI : WindowGUI
{
	[SerializeField] GameObject uiWeaponParent;
	[SerializeField] GameObject uiShieldParent;
	[SerializeField] GameObject uiAccessoryParent;
	[SerializeField] UIButton uiBonusButton;
	[SerializeField] UIButton uiTipButton;
	[SerializeField] UILabel uiEquipBonusTitle;
	[SerializeField] UILabel uiMenuButton;

	InventoryCreatureData invenCreatureData;
	InventoryEquipmentData setUnsetEquip;

	EquipmentMenuGUI uiMenuEquipment;

	/// <summary>
	/// One image per equipped item, lit from the first onward using the count from
	/// UpdateEquipBonus.
	/// </summary>
	[SerializeField] GameObject [] uiSetBonusImages = new GameObject[15];

	/// <summary>
	/// Horizontal spacing of slots in a row: slot i sits at x = 140 * i, so the fifth slot (i = 4)
	/// is at 560.
	/// </summary>
	Vector3 gapPosition = new Vector3 (140f, 0, 0);

	List<HeroInfoEquipmentElement> weaponList = new List<HeroInfoEquipmentElement>();
	List<HeroInfoEquipmentElement> shieldList = new List<HeroInfoEquipmentElement>();
	List<HeroInfoEquipmentElement> accessoryList = new List<HeroInfoEquipmentElement>();

	/// <summary>
	/// Total of equipped items over all fifteen slots; -1 until the first UpdateDisplay, then
	/// recounted on every update.
	/// </summary>
	int equipmentSetCount = -1;

	protected override void Awake()
	{
		uiMenuButton.text = StringTableManager.GetString(UIText.CommonEquip);
		uiEquipBonusTitle.text = StringTableManager.GetString(UIText.EquipBonus);

		UIEventListener.Get(uiBonusButton.gameObject).onClick += OnBonusButtonPressed;
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
	}

	protected override void OnEnable()
	{

	}
	
	protected override void OnDisable()
	{

	}

	protected override void Start()
	{
		
	}

	protected override void OnDestroy()
	{
		if(uiBonusButton != null)
		{
			UIEventListener.Get(uiBonusButton.gameObject).onClick -= OnBonusButtonPressed;
		}

		if(uiTipButton != null)
		{
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}


        // CreateIcons fills the three lists together, so bounding by weaponList.Count also keeps
        // the shield and accessory indexes in range.
        for (int i = 0; i < 5 && i < weaponList.Count; i++)
        {
            if (weaponList[i] != null)
            {
                Destroy(weaponList[i].gameObject);
            }

            if (shieldList[i] != null)
            {
                Destroy(shieldList[i].gameObject);
            }

            if (accessoryList[i] != null)
            {
                Destroy(accessoryList[i].gameObject);
            }
        }

	}

	public override bool OpenWindow()
	{
		// The equipment menu window is created on first open, so that slot clicks can later fetch
		// it from GUIManager.
		if(uiMenuEquipment == null)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
			uiMenuEquipment = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		}

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public void UpdateDisplay(InventoryCreatureData data)
	{
		invenCreatureData = data;
		
		setUnsetEquip = null;

		CreateIcons();

		UpdateEquips();
		UpdateEquipBonus();
	}

	void UpdateEquips()
	{	
		UpdateEquipAsCategory(EquipCategory.Weapon);
		UpdateEquipAsCategory(EquipCategory.Shield);
		UpdateEquipAsCategory(EquipCategory.Accessory);
		
	}

	void UpdateEquipAsCategory(EquipCategory category)
	{
		InventoryEquipmentData invenEquipData = null;
		List<HeroInfoEquipmentElement> list = null;

		switch(category)
		{
		case EquipCategory.Weapon: list = weaponList; break;
		case EquipCategory.Shield: list = shieldList; break;
		case EquipCategory.Accessory: list = accessoryList; break;
		}

		// The list index grade is zero-based, while the data grade getGrade runs from 1 to 5.
		for(int grade=0; grade<5; grade++)
		{
			int getGrade = grade + 1;

			invenEquipData = invenCreatureData.GetEquipment(category, getGrade);
			
			if(invenEquipData != null)
			{
				list[grade].UpdateDisplay(invenEquipData, getGrade, category);
			}
			else
			{
				// An empty slot is locked when its zero-based index exceeds rebirthCount. With
				// rebirthCount 2, empty grades 1 to 3 are open and empty grades 4 and 5 are
				// locked.
				if(invenCreatureData.rebirthCount < grade)
				{
					list[grade].UpdateDisplayLock(getGrade, category);
				}
				else
				{
					list[grade].UpdateDisplay(getGrade, category);
				}
			}
		}
	}
	
	void CreateIcons()
	{
		// Icons are built only once; later updates reuse the same fifteen elements.
		if(weaponList.Count > 0)
			return;

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		HeroInfoEquipmentElement prefab = widgets.heroInfoEquipmentElement;
		Transform prefabTrans = prefab.transform;

		Transform trans = null;
		Vector3 targetPosition = Vector3.zero;
		Vector3 iconSize = new Vector3(0.85f, 0.85f, 1.0f);
		
		//아이콘 생성
		for (int i=0; i<5; i++)
		{
			//weapon
			HeroInfoEquipmentElement weapon = Instantiate(prefab) as HeroInfoEquipmentElement;
			UtilFunc.SetTransform(weapon.gameObject, uiWeaponParent.transform, prefabTrans);
			trans = weapon.transform;
			trans.transform.localScale = iconSize;
			weapon.gameObject.SetActive(true);
			weapon.OnSelectIconEvent += OnSelectIcon;
			
			// All three rows use the same x for index i, so the weapon, shield and accessory of
			// one grade line up in a column.
			targetPosition.x = gapPosition.x * i;
			trans.localPosition = targetPosition;
			weaponList.Add(weapon);


			//Shield
			HeroInfoEquipmentElement shield = Instantiate(prefab) as HeroInfoEquipmentElement;
			UtilFunc.SetTransform(shield.gameObject, uiShieldParent.transform, prefabTrans);
			shield.gameObject.SetActive(true);
			shield.OnSelectIconEvent += OnSelectIcon;

			trans = shield.transform;
			trans.transform.localScale = iconSize;
			
			targetPosition.x = gapPosition.x * i;
			trans.localPosition = targetPosition;


			shieldList.Add(shield);
			
			//Accessory
			HeroInfoEquipmentElement accessory = Instantiate(prefab) as HeroInfoEquipmentElement;
			UtilFunc.SetTransform(accessory.gameObject, uiAccessoryParent.transform, prefabTrans);
			accessory.gameObject.SetActive(true);
			accessory.OnSelectIconEvent += OnSelectIcon;

			trans = accessory.transform;
			trans.transform.localScale = iconSize;
			
			targetPosition.x = gapPosition.x * i;
			trans.localPosition = targetPosition;


			accessoryList.Add(accessory);
		}
	}

	void UpdateEquipBonus()
	{
		equipmentSetCount = 0;

		//장착된 장비여부 확인
		for(int i=0; i<15; i++)
		{
			InventoryEquipmentData tempData = invenCreatureData.GetEquipment(i);
			
			if(tempData != null)
				equipmentSetCount++;
		}
		

		// 보너스 개수
		for(int i=0; i<uiSetBonusImages.Length; i++)
		{			
			// With 4 items equipped, images 0 to 3 are shown and the rest are hidden.
			if(i < equipmentSetCount)
			{
				uiSetBonusImages[i].SetActive(true);
			}
			else
			{
				uiSetBonusImages[i].SetActive(false);
			}
		}

		// 보너스 셋 계산

		if(equipmentSetCount == 0)
		{
			uiBonusButton.titleText = StringTableManager.GetString(UIText.CommonNothing);
		}
		else
		{
			string apString = string.Empty;
			EquipSetBonusTable table = EquipSetBonusTableManager.GetDataWithValue(EquipSetBonusTable.KeyName.equipCount, equipmentSetCount);
			
			if(null != table)
				apString = table.apBonus.ToString();
			
			uiBonusButton.titleText = string.Format(StringTableManager.GetString(UIText.EquipSetBounusEffect), apString);
		}

	}

	void OnSelectIcon(InventoryEquipmentData equipData, int grade, EquipCategory category)
	{
		if(GUIManager.instance.visitMode == VisitMode.None)
		{
			// A missing hero or item is sent as -1, so clicking an empty slot still passes its
			// grade and category to the equipment menu.
			long creatureID = invenCreatureData == null ? -1 : invenCreatureData.instanceId;
			long equipmentID = equipData == null ? -1 : equipData.instanceId;
			
			GUIManager.instance.CloseWindow(WindowType.HeroInfo);
			
			EquipmentMenuGUI equipMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
			equipMenu.UpdateDisplay(EquipmentMenuTransferType.FromHeroMenuToEquipMenu, 
			                        creatureID, equipmentID, grade, category);
		}
		else
		{
			// In visit mode an empty slot does nothing, and an equipped one opens the info popup
			// placed under the UI anchor.
			if(equipData == null)
				return;
			
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
			EquipmentInfoPopupGUI infoPopup = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
			infoPopup.transform.parent = GUIManager.instance.uiAnchor.transform;
			infoPopup.transform.localScale = Vector3.one;
			infoPopup.transform.localPosition = Vector3.zero;
			infoPopup.UpdateDisplay(equipData, false, false);
		}
	}


	void OnBonusButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentSetBonusPopup);
		EquipmentSetBonusPopupGUI popup = GUIManager.instance.GetWindow(WindowType.EquipmentSetBonusPopup) as EquipmentSetBonusPopupGUI;
		// The count is set before OpenWindow so the popup's highlighted row and scroll position
		// match this hero.
		popup.UpdateDisplay(equipmentSetCount);
		popup.OpenWindow();
	}

	void OnTipButtonPressed(GameObject go)
	{
		string messageText = StringTableManager.GetString(TipMessage.HeroEquipment);
		
		AlarmManager.instance.AlarmTipMessage(messageText);
	}

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject uiObject = null;
		switch (uiType)
		{
			// Only the first weapon slot (grade 1) is offered to the tutorial, and only while it
			// is active.
			case TutorialUIBtnPhase.EquipSelectFirstItemBox : uiObject = weaponList[0].gameObject;break;
		}

		if(uiObject != null && uiObject.activeSelf)
		{
			evnetbtn.SetEventGameObject(uiObject, uiObject.transform.parent, -1, true, true);
		}
	}
}
