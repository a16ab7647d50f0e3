/*
 * Extends the equipment detail popup with a set panel that shows three set-piece icons, a title
 * with how many pieces the owning creature wears, the set precondition text and sprite, and the
 * two- and three-piece bonus lines, dimming whatever is not met. UpdateDisplay runs the base
 * display and then UpdateEquipSet, but only for set items. The divert-menu overloads reuse that
 * path, then hide the set, smelt and option buttons and show the divert select and cancel buttons.
 * The set icons are created once into uiEquipSetIcons, reused by every refresh and destroyed in
 * OnDestroy. Base button handlers live from Awake to OnDestroy, while the divert click and the
 * inventory event are bound for each enable cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentDetailWithSetPopup : EquipmentDetailPopup
{
	[SerializeField]	private UILabel[]		uiEquipSetTitles;
	[SerializeField]	private UILabel[]		uiEquipSetNames;
	[SerializeField]	private UILabel[]		uiEquipSetConditions;
	/// <summary>
	/// Set On when the set precondition passes or no creature owns the item, and Off otherwise.
	/// </summary>
	[SerializeField]	private SpriteOnOff		uiEquipConditionOnOff;
	/// <summary>
	/// Indexed by bonus row: entry 0 is the two-piece bonus and entry 1 the three-piece bonus;
	/// UpdateEquipEffectDesc hides entries from setMaxEquipCount on.
	/// </summary>
	[SerializeField]	private UILabel[]		uiEquipSetEffectNumber;
	[SerializeField]	private UILabel[]		uiEquipSetEffectTitle;
	[SerializeField]	private UILabel[]		uiEquipSetEffectDesc;

	/// <summary>
	/// Cleared on each set refresh and filled only for combat-type or specific-creature
	/// preconditions.
	/// </summary>
	[SerializeField]	private UISprite[] 		uiEquipCondeitionJobType;

	/// <summary>
	/// One parent per set icon; CreateEquipSetIcon reads indices 0 to 2, so three entries must be
	/// assigned.
	/// </summary>
	[SerializeField] 	private GameObject[] 	uiEquipSetIconParent = new GameObject[3];
	[SerializeField]	private SpriteOnOff 	divertButton;
	[SerializeField]	private SpriteOnOff		uiTranscendButton;

	[SerializeField]	public 	SpriteOnOff		uiDivertCancel;
	[SerializeField]	public 	SpriteOnOff		uiDivertSelect;

	/// <summary>
	/// Table row shown by the EquipTable overload of UpdateDisplayInDivertMenu, which has no
	/// inventory item behind it.
	/// </summary>
	private	EquipTable								equipData;

	/// <summary>
	/// Filled once by CreateEquipSetIcon; a non-empty list is what stops a second creation.
	/// </summary>
	private	List<PortraitIconAsEquip>				uiEquipSetIcons = new List<PortraitIconAsEquip>();





	#region MonoBehaviour func
	/// <summary>
	/// Hooks the base popup's buttons and sets every button label once. The divert select and
	/// cancel buttons start hidden until a divert-menu overload shows them.
	/// </summary>
	protected override void Awake()
	{
		UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick	+= OnEquipEnchantUPButtonClick;
		UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick	+= OnEquipSmeltButtonClick;
		UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick	+= OnEquipOptionChangeButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick					+= OnCloseButtonPressed;
		UIEventListener.Get(uiEquipSetButton.gameObject).onClick 				+= OnEquipSetButtonPressed;
		UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick 				+= OnEquipUnSetButtonPressed;
		UIEventListener.Get(uiEquipChangeButton.gameObject).onClick				+= OnEquipChangeButtonPressed;
		UIEventListener.Get(uiDisassemblyLock.gameObject).onClick 				+= OnDisassemblyLockButtonPressed;

		uiEquipSetButton.SetLabel(StringTableManager.GetString(UIText.CommonWear));
		uiEquipChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipChange));
		uiEquipGradeUPButton.SetLabel(StringTableManager.GetString(UIText.CommonGradeUP));
		uiEquipUnSetButton.SetLabel(StringTableManager.GetString(UIText.CommonUnset));
		uiEquipSmeltButton.SetLabel(StringTableManager.GetString(UIText.CommonSmelt));
		uiEquipOptionChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipOptionChangeTitle));
		uiDisassemblyLock.SetOnLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOn));
		uiDisassemblyLock.SetOffLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOff));

		divertButton.SetLabel(StringTableManager.GetString(UIText.EquipDivert));
		uiTranscendButton.SetLabel(StringTableManager.GetString(UIText.EquipTranscend));

		uiDivertSelect.gameObject.SetActive(false);
		uiDivertCancel.gameObject.SetActive(false); 
		uiDivertSelect.SetLabel(StringTableManager.GetString(UIText.EquipDivertAdd));
		uiDivertCancel.SetLabel(StringTableManager.GetString(UIText.EquipDivertSub));
	}

	/// <summary>
	/// The divert click and inventory events are bound per enable so a disabled popup receives
	/// neither; OnDisable removes both.
	/// </summary>
	protected override void OnEnable()
	{
		UIEventListener.Get(divertButton.gameObject).onClick += OnClickDivertButton;
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	protected override void OnDisable()
	{
		// Hides any piece name left on by OnTimeToDisable, because a coroutine stops when its
		// object is disabled and would never reach its hide step.
		for(int i = 0; i< uiEquipSetNames.Length; ++i)
			uiEquipSetNames[i].gameObject.SetActive(false);

		if(divertButton != null) {
			UIEventListener.Get(divertButton.gameObject).onClick -= OnClickDivertButton;
		}

		if(uiTranscendButton != null) {
			UIEventListener.Get(uiTranscendButton.gameObject).onClick -= OnClickTranscendButton;
		}
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}
	protected override void Start()
	{
		// Every bonus row shares the same title text.
		string tmpStr = StringTableManager.GetString(UIText.EquipSetEffect);
		for(int i = 0; i < uiEquipSetEffectTitle.Length; ++i) {
			uiEquipSetEffectTitle[i].text = tmpStr;
		}

		for(int i = 0; i < uiEquipSetNames.Length; ++i)
			uiEquipSetNames[i].gameObject.SetActive(false);
	}

	protected override void OnDestroy()
	{
		if(uiEquipGradeUPButton != null)
			UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick	-= OnEquipEnchantUPButtonClick;
		if(uiEquipSmeltButton != null)
			UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick	-= OnEquipSmeltButtonClick;
		if(uiEquipOptionChangeButton != null)
			UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick	-= OnEquipOptionChangeButtonPressed;
		if(uiBackButton != null)
			UIEventListener.Get(uiBackButton.gameObject).onClick					-= OnCloseButtonPressed;
		if(uiEquipSetButton != null)
			UIEventListener.Get(uiEquipSetButton.gameObject).onClick 				-= OnEquipSetButtonPressed;
		if(uiEquipUnSetButton != null)
			UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick 				-= OnEquipUnSetButtonPressed;
		if(uiEquipChangeButton != null)
			UIEventListener.Get(uiEquipChangeButton.gameObject).onClick				-= OnEquipChangeButtonPressed;
		if(uiDisassemblyLock != null)
			UIEventListener.Get(uiDisassemblyLock.gameObject).onClick 				-= OnDisassemblyLockButtonPressed;
		
		// Destroys the set icons and clears the list so no destroyed references stay in it.
		for(int i = 0; i < uiEquipSetIcons.Count; ++i) {
			UtilFunc.Destroy(uiEquipSetIcons[i]);
		}
		uiEquipSetIcons.Clear();
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return	base.CloseWindow();
	}
	#endregion


	public override void UpdateDisplay(InventoryEquipmentData item, EquipmentDetailPopupType type)
	{
		base.UpdateDisplay(item, type);

		// Items outside a set skip the set panel after the base display.
		if(item.isSetEquip() == false) return;
		UpdateEquipSet();
	}

	public void UpdateDisplayInDivertMenu(InventoryEquipmentData item, EquipmentDetailPopupType type)
	{
		UpdateDisplay(item, type);

		// Divert mode swaps the divert and transcend buttons for select and cancel, and hides the
		// parents of the set, smelt and option buttons.
		uiDivertSelect.transform.gameObject.SetActive(true);
		uiDivertCancel.transform.gameObject.SetActive(true);
		divertButton.transform.gameObject.SetActive(false);
		uiTranscendButton.transform.gameObject.SetActive(false);

		uiEquipSetButton.transform.parent.gameObject.SetActive(false);
		uiEquipSmeltButton.transform.parent.gameObject.SetActive(false);
		uiEquipOptionChangeButton.transform.parent.gameObject.SetActive(false);
	}

	public void UpdateDisplayInDivertMenu(EquipTable item, EquipmentDetailPopupType type)
	{
		// Icons are built before UpdateEquipInfoDictionary because it loops over uiEquipSetIcons;
		// with an empty list it would fill no set slots.
		equipData = item;

		CreateEquipSetIcon();
		UpdateEquipInfoDictionary();
		uiEquipIcon.UpdateDisplay(item);
		OpenWindow();
		// UpdateEquipSet only creates icons if they are missing and returns when invenEquipData is
		// null, so in that case the slots filled from the table row stay as they are.
		UpdateEquipSet();

		uiDivertSelect.transform.gameObject.SetActive(true);
		uiDivertCancel.transform.gameObject.SetActive(true);
		divertButton.transform.gameObject.SetActive(false);
		uiTranscendButton.transform.gameObject.SetActive(false);

		uiEquipSetButton.transform.parent.gameObject.SetActive(false);
		uiEquipSmeltButton.transform.parent.gameObject.SetActive(false);
		uiEquipOptionChangeButton.transform.parent.gameObject.SetActive(false);
	}

	private	void	CreateEquipIcon()
	{
		// Builds the main icon from the shared prefab only when none is assigned.
		if(uiEquipIcon == null) {
			WidgetGUIPrefabs mainUIWidget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			uiEquipIcon = Instantiate(mainUIWidget.equipIconPrefab) as PortraitIconAsEquip;
			uiEquipIcon.transform.localPosition = Vector3.zero;
			uiEquipIcon.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Fills up to three set slots from the table row with no creature, so every piece gets the off
	/// icon; slot i maps to category i+1, e.g. slot 0 is category 1.
	/// </summary>
	private	void	UpdateEquipInfoDictionary()
	{
		for(int i= 0; i < uiEquipSetIcons.Count; ++i)
		{
			if(i >= 3)	{
				uiEquipSetIcons[i].gameObject.SetActive(false);
				uiEquipSetNames[i].gameObject.SetActive(false);
			}
			else {
				EquipCategory category = (EquipCategory)(i+1);
				UpdateEquipSetIconEach(equipData, null, uiEquipSetIcons[i], uiEquipSetNames[i], category);
			}
		}

		uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(equipData);
		UpdateEquipStatUnKnown();

		// Exactly one quality color object is shown, the one whose index equals the row's quality
		// value.
		for(int i= 0; i < uiEquipEqualityColor.Length; ++i) {
			if(i == equipData.quality) 	uiEquipEqualityColor[i].SetActive(true);
			else   						uiEquipEqualityColor[i].SetActive(false);
		}
	}

	private	void	UpdateEquipStatUnKnown()
	{
		// Stats are cleared first so a null row leaves empty stat and description fields rather
		// than stale ones.
		InitStatString();
		if(equipData == null)	return;

		uiEquipDesc.text	= EquipmentStringManager.EquipmentMagicString(equipData);
		EquipmentDetailPopup.UpdateUnKnownEquipSetEachU(equipData, uiEquipStats);
	}

	private	void	InitStatString()
	{
		for(int i = 0; i < uiEquipStats.Length; ++i)
			uiEquipStats[i].gameObject.SetActive(false);
		uiEquipDesc.text = string.Empty;
	}

	#region Equip Set Function
	/// <summary>
	/// Builds the set panel from invenEquipData. The two-piece set row gives the name and
	/// precondition, and the owning creature, if any, gives the worn count. Icons, bonus lines and
	/// buttons follow.
	/// </summary>
	private	void		UpdateEquipSet()
	{
		CreateEquipSetIcon();

		if(invenEquipData == null)	return;

		// The row looked up with count 2 supplies the name and precondition used for the whole
		// panel.
		SetItemTable equipSetTable = SetItemTableManager.instance.GetDataByIdAndCount(invenEquipData.data.setgroupid, 2);

		int			currentCount		= 0;
		// Sets are treated as three pieces, so titles read e.g. name(2/3), and the icon and bonus
		// rows are sized by this value.
		int 		setMaxEquipCount	= 3;
		// When the creature ID fails the validity check, no creature is looked up and the worn
		// count stays 0.
		long 		creatureIID = invenEquipData!=null?invenEquipData.creatureInstanceID:-1L;
		InventoryCreatureData 	invenCreatureData = Global.IsValidValue(creatureIID)? InventoryCreatureManager.instance.GetItem(creatureIID):null;
		if(invenCreatureData == null) {
			currentCount	= 0;
		}
		else {
			currentCount = invenCreatureData.GetSetEquipmentSameGroup(invenEquipData.data.setgroupid);
		}

		for(int i= 0; i < uiEquipSetTitles.Length; ++i) {
			uiEquipSetTitles[i].text = string.Format("{0}({1}/{2})", equipSetTable.setName, currentCount, setMaxEquipCount);
		}

		EffectConditionType 	conditionValue1 	= (EffectConditionType)(byte)equipSetTable.setPreconditionid;
		int 					conditionValue2 	= (int)equipSetTable.preconValue2;

		bool					isSetEquip			= invenEquipData.isSetEquip();
		// The precondition is checked only for set items; an item with no owning creature is shown
		// as passing so its condition is not dimmed.
		bool 					isCheckCondition 	= isSetEquip && GameRule.IsPreconditionPassedForBonusEffect(invenCreatureData, conditionValue1, conditionValue2);
		if(invenCreatureData == null)	isCheckCondition = true;

		string stringSetDescription = string.Empty;

		// A creature-specific precondition puts that creature's name into a format string; other
		// types use the row's own text, or empty when that text is not valid.
		if(conditionValue1 == EffectConditionType.CasterCreature) {
			CreatureData creatureData	= CreatureDataManager.GetData(equipSetTable.preconValue2);
			stringSetDescription 	= string.Format(StringTableManager.GetString(UIText.EquipSetItemPreconditionAtHero), creatureData.name);
		}
		else {
			stringSetDescription		= Global.IsValidValue(equipSetTable.setPreconditionText)? equipSetTable.setPreconditionText:string.Empty;
		}

		for(int i = 0; i < uiEquipSetConditions.Length; ++i)
		{
			uiEquipSetConditions[i].text = stringSetDescription;
			// A failed precondition dims the condition text; a passing one restores full opacity.
			if(isCheckCondition==false)	uiEquipSetConditions[i].alpha = 0.39215686f;
			else						uiEquipSetConditions[i].alpha = 1f;
		}
		if(isCheckCondition)	uiEquipConditionOnOff.state = ButtonState.On;
		else					uiEquipConditionOnOff.state = ButtonState.Off;

		// Sprites are cleared first so a precondition type outside the switch shows no sprite
		// rather than the previous item's.
		for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {uiEquipCondeitionJobType[i].spriteName = string.Empty;}

		switch(conditionValue1)
		{
		case EffectConditionType.CasterCombatTypeIsBalance:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {
				uiEquipCondeitionJobType[i].spriteName = SpriteManager.GetCombatType(CombatType.Balance);
			}
			break;
		case EffectConditionType.CasterCombatTypeIsOffense:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {
				uiEquipCondeitionJobType[i].spriteName = SpriteManager.GetCombatType(CombatType.Offense);
			}
			break;
		case EffectConditionType.CasterCombatTypeIsDefense:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {
				uiEquipCondeitionJobType[i].spriteName = SpriteManager.GetCombatType(CombatType.Defense);
			}
			break;
		case EffectConditionType.CasterCombatTypeIsScope:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i)	{
				uiEquipCondeitionJobType[i].spriteName = SpriteManager.GetCombatType(CombatType.Scope);
			}
			break;
		case EffectConditionType.CasterCombatTypeIsSupport:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {
				uiEquipCondeitionJobType[i].spriteName = SpriteManager.GetCombatType(CombatType.Support);
			}
			break;
		// Creature-specific conditions use one fixed sprite name.
		case EffectConditionType.CasterCreature:
			for(int i=0; i < uiEquipCondeitionJobType.Length; ++i) {
				uiEquipCondeitionJobType[i].spriteName = "UI_Battle_02_0106";
			}
			break;
		}

		// Arguments 2 and 3 pick the two- and three-piece bonus texts for this set group.
		uiEquipSetEffectDesc[0].text = SetItemTableManager.instance.GetSetBonusString(invenEquipData.data.setgroupid, 2, 0);
		uiEquipSetEffectDesc[1].text = SetItemTableManager.instance.GetSetBonusString(invenEquipData.data.setgroupid, 3, 0);

		// Icons and bonus dimming are refreshed after the texts, followed by the button states.
		UpdateEquipSetIcon(setMaxEquipCount, invenCreatureData);
		UpdateEquipEffectDesc(currentCount, setMaxEquipCount, invenCreatureData, equipSetTable);

		UpdateDiverButton();
		UpdateTranscendButton();
	}

	private	void	CreateEquipSetIcon()
	{
		// Later calls return at once while the list holds icons.
		if(uiEquipSetIcons.Count != 0)	return;

		WidgetGUIPrefabs mainUIWidget 		= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsEquip prefabEquipIcon = mainUIWidget.equipIconPrefab;

		for(int i = 0; i < 3; ++i) 
		{
			PortraitIconAsEquip icon = Instantiate(prefabEquipIcon) as PortraitIconAsEquip;

			// Each icon is parented under its slot, centered, and given a click that shows its
			// piece name.
			UtilFunc.SetTransform(icon.gameObject, uiEquipSetIconParent[i].transform, prefabEquipIcon.transform);
			icon.transform.localPosition = Vector3.zero;
			UIEventListener.Get(icon.gameObject).onClick += OnClickEquipSetIcon;
			icon.gameObject.SetActive(true);

			uiEquipSetIcons.Add(icon);
		}
	}

	protected override void UpdateDiverButton()
	{
		// Divert is On only for a popup that is not the left one, with an unlocked item, no owning
		// creature, a divert cost entry and category 1; every other case sets it Off.
		if(isLeftPopop == true)	{
			divertButton.state = ButtonState.Off;		return;
		}

		if(invenEquipData.IsDisAssemblyLock()) {
			divertButton.state = ButtonState.Off;		return;
		}

		JPDivertCost divertCost = JPDivertCostManager.instance.getCostInfo(invenEquipData);
		if(Global.IsInvalidValue(invenEquipData.creatureInstanceID) && divertCost != null && invenEquipData.data.equipCategory == 1)
			divertButton.state = ButtonState.On;
		else 
			divertButton.state = ButtonState.Off;
	}

	protected override	void	UpdateTranscendButton()
	{
	}

	private	void	UpdateEquipSetIcon(int setMaxEquipCount, InventoryCreatureData invenCreatureData)
	{
		// Slots below setMaxEquipCount get the piece for category i+1; any slot beyond is hidden
		// together with its name.
		for(int i = 0; i < uiEquipSetIcons.Count; ++i)
		{
			if(i >= setMaxEquipCount) {
				uiEquipSetIcons[i].gameObject.SetActive(false);
				uiEquipSetNames[i].gameObject.SetActive(false);
			}
			else {
				EquipCategory category = (EquipCategory)(i+1);
				UpdateEquipSetIconEach(invenEquipData.data, invenCreatureData, uiEquipSetIcons[i],
				                       uiEquipSetNames[i], category, invenEquipData.IsTranscend());
			}
		}
	}

	/// <summary>
	/// Static, so it takes every widget as an argument. Finds the set piece for the given category
	/// at the source row's quality and shows it. With no creature the piece is marked off. With a
	/// creature the icon is lit, with the worn item's quality, only when the creature's equipment
	/// in that category and grade belongs to the same set group.
	/// </summary>
	public static	void	UpdateEquipSetIconEach(
		EquipTable equipTable, InventoryCreatureData invenCreatureData, PortraitIconAsEquip equipIcon, UILabel equipName, EquipCategory category, bool isTranscned = false)
	{		
		equipIcon			.gameObject.SetActive(true);
		// The name label starts hidden and is shown only through OnTimeToDisable.
		equipName			.gameObject.SetActive(false);


		// A null row shows an empty icon and leaves the name text unchanged.
		if(equipTable == null) {
			equipIcon.UpdateDisplay();
			return;
		}


		EquipTable setEquipData = 
			EquipTableManager.GetSetItem(equipTable.setgroupid, category, equipTable.quality);
		equipIcon.UpdateDisplay(setEquipData);
		equipIcon.UpdateDisplayAtQuality((EquipQuality)setEquipData.quality, isTranscned);
		equipIcon.VisibleEnchant(false);

		equipName	.text = setEquipData.equipName;

		if(invenCreatureData == null) {
			equipIcon.UpdateDisplayAtEquipSetOffIcon(true);
		}
		else {
			InventoryEquipmentData 	tempInventoryData 	= invenCreatureData.GetEquipment(category, setEquipData.equipGrade);
			if(tempInventoryData != null && tempInventoryData.data.setgroupid == setEquipData.setgroupid)
			{
				equipIcon.UpdateDisplayAtEquipSetOffIcon(false);
				equipIcon.UpdateDisplayAtQuality((EquipQuality)tempInventoryData.data.quality, tempInventoryData.IsTranscend());
			}
			else {
				equipIcon.UpdateDisplayAtEquipSetOffIcon(true);
				// Pieces the creature does not wear fall back to the Rare quality frame.
				equipIcon.UpdateDisplayAtQuality(EquipQuality.Rare);
			}
		}
	}

	private	void	UpdateEquipEffectDesc(int currentCount, int setMaxEquipCount, InventoryCreatureData invenCreatureData, SetItemTable setItemTable)
	{
		// Bonus tiers run from 1 to setMaxEquipCount-1 and tier i uses row i-1; with 3 this fills
		// rows 0 and 1.
		for(int i = 1; i < setMaxEquipCount; i++)
		{
			int index	= i - 1;
			UPdateEquipEffectDescEach(currentCount, i, invenCreatureData, setItemTable, 
			                          uiEquipSetEffectNumber[index], uiEquipSetEffectDesc[index], uiEquipSetEffectTitle[index]);
		}

		// Number labels from index setMaxEquipCount on are hidden; with 3, that starts at index 3.
		for(int i = setMaxEquipCount; i < uiEquipSetEffectNumber.Length; i++)
		{
			uiEquipSetEffectNumber[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A tier is lit only when the precondition passes and index &lt; currentCount. For example,
	/// with two pieces worn, tier 1 is lit (1 &lt; 2) and tier 2 is dimmed (2 &lt; 2 is false);
	/// with one piece worn, both are dimmed.
	/// </summary>
	public static	void	UPdateEquipEffectDescEach(int currentCount, int index, InventoryCreatureData invenCreatureData, SetItemTable setItemTable,
	                                               UILabel numberLabel, UILabel descLabel, UILabel titleLabel)
	{
		numberLabel.gameObject.SetActive(true);
		bool isCheckCondition 	= GameRule.IsPreconditionPassedForBonusEffect(invenCreatureData, (EffectConditionType)(byte)(setItemTable.setPreconditionid), (int)setItemTable.preconValue2);
		if(isCheckCondition == true && index < currentCount) {
			numberLabel.alpha 	= 1f;
			descLabel.alpha		= 1f;
			titleLabel.alpha	= 1f;
		}
		else {
			float fAlphaValue	= 0.39215686f;
			numberLabel.alpha 	= fAlphaValue;
			descLabel.alpha		= fAlphaValue;
			titleLabel.alpha	= fAlphaValue;
		}
	}

	/// <summary>
	/// Shows only the condition sprites that received a valid sprite name in UpdateEquipSet; it
	/// hides none.
	/// </summary>
	public	void	ActiveuiEquipCondeitionJobTween(bool isEnable)
	{
		for(int i=0; i < uiEquipCondeitionJobType.Length; ++i ) 
		{
			if(Global.IsValidValue(uiEquipCondeitionJobType[i].spriteName))
				uiEquipCondeitionJobType[i].gameObject.SetActive(true);
		}
	}

	public	void	UpdateDivertSelectButton(bool select, bool cancel)
	{
		uiDivertSelect.state= (select== true) ? ButtonState.On : ButtonState.Off;
		uiDivertCancel.state= (cancel== true) ? ButtonState.On : ButtonState.Off;
	}

	private	void	OnClickEquipSetIcon(GameObject go)
	{
		// Every other piece name is hidden; the clicked one is shown for one second only if it is
		// not already visible, so repeated clicks in that second start no second coroutine.
		int tempIndex = -1;
		for(int i = 0; i < uiEquipSetIcons.Count; ++i) {
			if(uiEquipSetIcons[i].gameObject == go) {
				tempIndex = i;
				continue;
			}

			uiEquipSetNames[i].gameObject.SetActive(false);
		}

		if(Global.IsValidValue(tempIndex) && uiEquipSetNames[tempIndex].gameObject.activeSelf == false) {
			StartCoroutine(OnTimeToDisable(tempIndex));
		}
	}

	/// <summary>
	/// Shows the piece name, waits one second, then hides it again.
	/// </summary>
	private	IEnumerator	OnTimeToDisable(int index)
	{
		uiEquipSetNames[index].gameObject.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		uiEquipSetNames[index].gameObject.SetActive(false);
	}
	#endregion


	#region EventHandler
	/// <summary>
	/// A locked item gets a message and stops. When the button is Off, a left popup for a worn item
	/// gets a message, and any other case returns without one. Only an On button plays the OK sound
	/// and raises OpenDivert with the item's instance ID.
	/// </summary>
	protected	void	OnClickDivertButton(GameObject go) 
	{
		if(invenEquipData.IsDisAssemblyLock()) {
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertCannotLockedEquip);
			return;
		}

		if(divertButton.state != ButtonState.On) {
			if(isLeftPopop == true && invenEquipData.isWeared())
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertCannotWearingEquip);
			}
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenDivert, invenEquipData.instanceId, true);
	}

	private	void	OnClickTranscendButton(GameObject go) 
	{
	}
	#endregion

	#region get/set
	public	GameObject		divertGo	
	{
		get	{
			// Null when no divert button is assigned.
			if(divertButton != null)		return divertButton.gameObject;
			return null;
		}
	}
	public	GameObject		transcendGo	
	{
		get	{
			if(uiTranscendButton != null)	return uiTranscendButton.gameObject;
			return null;
		}
	}
	#endregion

}
