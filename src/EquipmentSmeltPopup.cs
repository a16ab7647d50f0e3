/*
 * Shows one inventory equipment's smelt upgrade: current against next-quality stats, the gold and
 * material cost, and a button that sends the smelt request. UpdateDisplay is the entry point. It
 * loads the item and builds the icon and stat-rise widgets on first use. It then records the
 * owner's combat power and fills stats, cost and materials from the matching smelt table row. A
 * Smelt result through EventGenerator.OnEquipInventory starts the compose effect, whose
 * before-destroy callback plays the combat-power rise and calls UpdateDisplay again;
 * OnEndComposeDirect then shows a confirmation box that can move on to the grade-up popup.
 */
using UnityEngine;
using System.Text;

public class EquipmentSmeltPopup : WindowGUI 
{
	[SerializeField]
	GameObject uiEquipBaseIconParent;

	[SerializeField]
    UILabel uiEquipBefoeStat;

	[SerializeField]
	UILabel uiEquipAfterStat;

    [SerializeField]
	SpriteOnOff uiCostOnOff;

    [SerializeField]
	SpriteOnOff uiMaterialOnOff;

	[SerializeField]
	UISprite[] uiMaterialSprite;

	[SerializeField]
	SpriteOnOff uiGradeUPButtonOnOff;

	[SerializeField]
	GameObject uiComposeParent;

	[SerializeField]
	UILabel uiSmeltUPBeforeTitle;

	[SerializeField]
	UILabel uiSmeltUPAfterTitle;

	[SerializeField]
	UIButton uiCloseButton;

	/// <summary>
	/// Equipment being smelted; set by UpdateDisplay and read by the handlers that run after it.
	/// </summary>
	InventoryEquipmentData invenBaseEquipData;
	/// <summary>
	/// Created once in UpdateEquipIcon, reused on every refresh and destroyed in OnDestroy.
	/// </summary>
	PortraitIconAsEquip uiEquipBaseIcon;
	/// <summary>
	/// Smelt table row matching the equipment's category, grade and quality; null when no row
	/// matches, which turns cost, material and button Off.
	/// </summary>
	SmeltTable smeltData;
	/// <summary>
	/// Created in UpdateEquipIcon, so UpdateEquipIcon must run before the Init calls in
	/// UpdateDisplay.
	/// </summary>
	StatRiseDirect statRiseDirect;

public delegate void OnForceBackHandler();
public event OnForceBackHandler OnForceBackEvent;

public delegate void OnBaseEquipmentSelectHandler(long baseEquipID);
public event OnBaseEquipmentSelectHandler OnBaseEquipmentSelectEvent;

public delegate void OnSmeltEquipmentHandler();
/// <summary>
/// Raised right after the smelt request is sent, before any result arrives.
/// </summary>
public event OnSmeltEquipmentHandler OnSmeltEquipmentEvent;

public delegate void OnCompleteComposeEffectHandler(long equipID);
/// <summary>
/// Raised from OnCompleteResultPopup with the smelted instance ID.
/// </summary>
public event OnCompleteComposeEffectHandler OnCompleteComposeEffectEvent;

protected override void Awake()
{
	
}
/// <summary>
/// Each subscription and the back-key popup action here is paired with a removal in OnDisable, so
/// they exist only while the window is active.
/// </summary>
protected override void OnEnable()
{
	EventGenerator.instance.OnEndComposeDirect += OnCompleteResultPopup;
	EventGenerator.instance.OnEquipInventory += OnEquipInventory;	

	LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
	lordInfo.InitAsMenu(MenuType.EquipmentSmelt);

	InputController.instance.PushPopup(OnClosePressed);
}

protected override void OnDisable()
{
	// Unity's implicit bool check skips unsubscribing when the singleton object has already been
	// destroyed.
	if(EventGenerator.instance)
	{
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
		EventGenerator.instance.OnEndComposeDirect -= OnCompleteResultPopup;
	}

	if(InputController.instance)
	{
		InputController.instance.RemoveAtPopupAction(OnClosePressed);
	}
}

/// <summary>
/// Click handlers are attached once per instance here and detached in OnDestroy, unlike the
/// enable-bound subscriptions.
/// </summary>
protected override void Start()
{
	uiGradeUPButtonOnOff.SetLabel(StringTableManager.GetString(UIText.EquipSmelt));

	UIEventListener.Get(uiGradeUPButtonOnOff.gameObject).onClick += OnGradeUPButtonPressed;
	UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
	// Only the first material sprite opens the item detail popup.
	UIEventListener.Get(uiMaterialSprite[0].gameObject).onClick += OnSmeltMaterialIconPressed;
}

protected override void OnDestroy()
{
	if(uiGradeUPButtonOnOff != null)
		UIEventListener.Get(uiGradeUPButtonOnOff.gameObject).onClick -= OnGradeUPButtonPressed;

	if(uiCloseButton != null)
		UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;

	if (uiEquipBaseIcon != null)
	{
		Destroy(uiEquipBaseIcon.gameObject);
	}

	if (uiMaterialSprite[0] != null)
	{
		UIEventListener.Get(uiMaterialSprite[0].gameObject).onClick -= OnSmeltMaterialIconPressed;
	}

	if (statRiseDirect != null)
	{
		UtilFunc.Destroy(statRiseDirect.gameObject);
	}
}

public override bool OpenWindow()
{
	return base.OpenWindow();
}

public override bool CloseWindow()
{
	return base.CloseWindow();
}

public void UpdateDisplay(long equipID)
{
	invenBaseEquipData = InventoryEquipmentManager.instance.GetItem(equipID);

	// When the item is not in the inventory, the equipment menu returns to its back menu and this
	// window is not refreshed.
	if (invenBaseEquipData == null)
	{
		EquipmentMenuGUI equipmentMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		equipmentMenu.UpdateDisplay(equipmentMenu.backMenuType);
		return;
	}
    // Must come before the statRiseDirect calls below, because it creates statRiseDirect on first
    // use.
    UpdateEquipIcon();

	// 스탯 상승 계산
	statRiseDirect.InitBefore();
	statRiseDirect.InitAfter();

	// Only equipment worn by a creature gets a before combat power; for unworn items no rise is
	// played later.
	InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(invenBaseEquipData.creatureInstanceID);
	if (creatureData != null)
	{
		int beforeCP = GameRule.GetCombatPower(creatureData);
		statRiseDirect.AddBeforeStat(HeroStatType.CombatPower, beforeCP);
	}

	UpdateDisplayStat();

	smeltData = GetSmeltTableDataWithEquipID(invenBaseEquipData.data.equipId);

    UpdateDisplaySmeltCost();
    SetIngredientEquipment();

	LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
	lordInfo.InitAsMenu(MenuType.EquipmentSmelt);

	// Runs on every refresh, including the one from OnEffectBeforeComplete.
	OpenWindow();
}

private void UpdateEquipIcon()
{
	WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

	if (uiEquipBaseIcon == null)
	{
        // Kept hidden until UpdateDisplay has filled it just below.
        uiEquipBaseIcon = Instantiate(widgetGUIPrefabs.equipIconPrefab) as PortraitIconAsEquip;
        UtilFunc.SetTransform(uiEquipBaseIcon.gameObject, uiEquipBaseIconParent.transform, widgetGUIPrefabs.equipIconPrefab.transform);
        uiEquipBaseIcon.transform.localPosition = Vector3.zero;
		uiEquipBaseIcon.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        uiEquipBaseIcon.OnSelectPortraitEvent += OnSelectBaseIcon;  
		uiEquipBaseIcon.gameObject.SetActive(false);
	}
	uiEquipBaseIcon.UpdateDisplay(invenBaseEquipData);
	uiEquipBaseIcon.gameObject.SetActive(true);

	if (statRiseDirect == null)
	{
		StatRiseDirect sr = widgetGUIPrefabs.statRiseDirect;

		statRiseDirect = GameObject.Instantiate(sr) as StatRiseDirect;
		UtilFunc.SetTransform(statRiseDirect.gameObject, uiEquipBaseIconParent.transform, sr.transform);
		statRiseDirect.transform.localPosition = Vector3.zero;
	}
}

private void UpdateDisplayStat()
{
	// Next quality is quality + 1; when that equals EquipQuality.Max the after title shows only
	// the quality name, with no colour.
	EquipQuality beforeQuality = (EquipQuality)invenBaseEquipData.data.quality;
	EquipQuality afterQuality = (EquipQuality)(invenBaseEquipData.data.quality + 1);

	Color color1 = ResourceManager.GetEquipQualityColor(beforeQuality);
	Color color2 = (afterQuality != EquipQuality.Max) ? ResourceManager.GetEquipQualityColor(afterQuality) : Color.white;

	// NGUI colour markup: the quality name is wrapped in its quality colour, then [ffffff]
	// switches back to white.
	uiSmeltUPBeforeTitle.text = string.Format("{0} [{1}][{2}][ffffff]", StringTableManager.GetString(UIText.SmeltUPBefore), UtilFunc.ColorToHexString(color1), StringTableManager.GetString(beforeQuality));

	if (afterQuality != EquipQuality.Max)
	{
		uiSmeltUPAfterTitle.text = string.Format("{0} [{1}][{2}][ffffff]", StringTableManager.GetString(UIText.SmeltUPAfter), UtilFunc.ColorToHexString(color2), StringTableManager.GetString(afterQuality));
	}
	else
	{
		uiSmeltUPAfterTitle.text = StringTableManager.GetString(afterQuality);
	}

	StringBuilder beforeStat = new StringBuilder();
	StringBuilder afterStat = new StringBuilder();

	// Legend items show a max-quality message on the after side with no projected stats; other
	// qualities project stats from the next-quality equipment.
	if (beforeQuality == EquipQuality.Legend)
	{
		afterStat.Append(StringTableManager.GetString(ClientMessage.MaxQualityEquipmentLegend));
		// Stat slots 0 to 8; empty strings are skipped and a newline goes only between entries, so
		// no blank lines appear.
		for (int i = 0; i < 9; ++i)
		{
			string stateString = invenBaseEquipData.GetStatStringAtIndex(i);
			if (string.IsNullOrEmpty(stateString) == false)
			{
				if(beforeStat.Length > 0)
				{
					beforeStat.Append("\n");
				}
				beforeStat.Append(stateString);
			}
		}
	}
	else
    {
        for (int i = 0; i < 9; ++i)
        {
            string stateString = invenBaseEquipData.GetStatStringAtIndex(i);
            if (string.IsNullOrEmpty(stateString) == false)
            {
                if (beforeStat.Length > 0)
                {
                    beforeStat.Append("\n");
                }
                beforeStat.Append(stateString);
            }
        }

        // Projected stats keep the current enchant count, so only the quality step changes.
        int nextQualityEquipmentId = GameRule.instance.GetNextQualtyEquipment(invenBaseEquipData.data.equipId);
        EquipTable nextQulityData = EquipTableManager.GetData(nextQualityEquipmentId);

        EquipmentBaseStat nextQualityBaseStat = new EquipmentBaseStat();
        nextQualityBaseStat.BuildBaseStat(nextQulityData, invenBaseEquipData.enchantCount);

        for (int i = 0; i < 9; ++i)
        {
            string stateString = invenBaseEquipData.GetStatStringAtIndex(nextQualityBaseStat, i);
            if (string.IsNullOrEmpty(stateString) == false)
            {
                if (afterStat.Length > 0)
                {
                    afterStat.Append("\n");
                }
                afterStat.Append(stateString);
            }
        }
    }
    // Four potential slots; each filled one adds a before line and, for non-Legend items, a line
    // recomputed at the next quality.
    for (int i = 0; i < 4; i++)
    {
        string potentialString = invenBaseEquipData.GetPotentialStringAtIndex(i);
        if (string.IsNullOrEmpty(potentialString) == false)
        {
            if (beforeStat.Length > 0)
            {
                beforeStat.Append("\n");
            }
            beforeStat.Append(potentialString);

			// 랜덤옵션이 진행되지 않았으면 다음 단계의 잠재옵션으로 화면표시
			if (beforeQuality != EquipQuality.Legend)
			{
				// The next-quality value is written to compareData, not to the object GetPotential
				// returned.
				PotentialData compareData = new PotentialData();
				compareData.DeepCopy(invenBaseEquipData.GetPotential(i));

				compareData.value = InventoryEquipmentManager.GetRendomOptionValue(invenBaseEquipData.GetRandOptionTable(i), (EquipQuality)(invenBaseEquipData.data.quality + 1));

				potentialString = StringTableManager.GetPotentialString(compareData);

				if (afterStat.Length > 0)
				{
					afterStat.Append("\n");
				}

				afterStat.Append(potentialString);
			}
        }
    }

	// Appended with a leading newline even when afterStat is still empty.
	if (beforeQuality != EquipQuality.Legend)
	{
		afterStat.Append("\n");
		afterStat.Append("??");
	}

    // 고유 옵션을 마지막에 추가
    string specialString = invenBaseEquipData.GetSpecialOptionString();
    if (string.IsNullOrEmpty(specialString) == false)
    {
        if (beforeStat.Length > 0)
        {
            beforeStat.Append("\n");
        }
        beforeStat.Append(specialString);

		// Non-Legend items repeat the special option on the after side; Legend keeps only the max
		// message there.
		if (beforeQuality != EquipQuality.Legend)
		{
			if(afterStat.Length > 0)
			{
				afterStat.Append("\n");
			}
			afterStat.Append(specialString);
		}
    }

	uiEquipBefoeStat.text = beforeStat.ToString();
	uiEquipAfterStat.text = afterStat.ToString();

	afterStat = null;
}

/// <summary>
/// Button and cost are On only when smeltData exists, isSmeltUP is true and the lord has at least
/// smeltData.gold; for example, a cost of 5000 with 4999 gold turns both Off. Material stock is not
/// part of this check.
/// </summary>
private void UpdateDisplaySmeltCost()
{
	if (smeltData == null)
	{
		uiCostOnOff.SetLabel("0");
		uiGradeUPButtonOnOff.state = ButtonState.Off;
		uiCostOnOff.state = ButtonState.Off;
		return;
	}

	uiCostOnOff.SetLabel(string.Format(StringTableManager.GetString(UIText.StatInteger), smeltData.gold));

	string cost = string.Empty;

	if (invenBaseEquipData.isSmeltUP() == false)
	{
		uiGradeUPButtonOnOff.state = ButtonState.Off;
		uiCostOnOff.state = ButtonState.Off;
	}
	else if(smeltData.gold > LordUserManager.instance.lordUser.gold)
	{
		uiGradeUPButtonOnOff.state = ButtonState.Off;
		uiCostOnOff.state = ButtonState.Off;
	}
	else
	{
		uiGradeUPButtonOnOff.state = ButtonState.On;
		uiCostOnOff.state = ButtonState.On;
	}
}

/// <summary>
/// Every material sprite gets the sprite for the material type of smeltData.metal. The toggle is On
/// only when the held count covers smeltData.count; needing 3 while holding 2, or having no
/// inventory entry, gives Off.
/// </summary>
public void SetIngredientEquipment() 
{
	if (smeltData != null)
	{
		SmeltMaterialType type = GameRule.instance.GetSmeltType(smeltData.metal);
		for (int i = 0; i < uiMaterialSprite.Length; ++i )
		{
			uiMaterialSprite[i].spriteName = SpriteManager.GetSmeltMaterialType(type);
		}

		string costString = string.Format(StringTableManager.GetString(UIText.StatInteger), smeltData.count);
		uiMaterialOnOff.SetLabel(costString);

		InventoryItemData itemData = InventoryItemManager.instance.GetItem(smeltData.metal);

		if(itemData == null || itemData.count < smeltData.count)	
		{
			uiMaterialOnOff.state = ButtonState.Off;
		}
		else
		{
			uiMaterialOnOff.state = ButtonState.On;
		}
	}
	else
	{
		for (int i = 0; i < uiMaterialSprite.Length; ++i )
		{
			uiMaterialSprite[i].spriteName = string.Empty;
		}

		uiMaterialOnOff.SetLabel("0");
		uiMaterialOnOff.state = ButtonState.Off;
	}
}

void OnSelectBaseIcon(PortraitIconBase item)
{

}

/// <summary>
/// Both the close button and the back-key action close through LordInfoGUI, not through
/// CloseWindow.
/// </summary>
void OnClosePressed(GameObject go)
{
	LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
	lordInfo.OnCloseButtonPressed(go);
}

/// <summary>
/// Checks run in order: rule check, material item lookup, material count, then gold. The first
/// failure stops with an alarm or cancel sound, and the request is sent only when all pass.
/// </summary>
void OnGradeUPButtonPressed(GameObject go)
{
	if (invenBaseEquipData == null)
		return;

	string message = string.Empty;

	if(GameRule.CanEquipmentSmelt(invenBaseEquipData.instanceId, out message) == false)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		AlarmManager.instance.AlarmClientMessage(message);
		return;
	}

	// The material checked here comes from ItemManager by category and grade, while
	// SetIngredientEquipment shows the inventory item for smeltData.metal.
	Item smeltItem = ItemManager.GetSmeltItem((EquipCategory)invenBaseEquipData.data.equipCategory, invenBaseEquipData.data.equipGrade);
	if (smeltItem == null)
	{
		AlarmManager.instance.AlarmClientMessage(ClientMessage.SmeltNotEnoughMaterial);
		return;
	}

	InventoryItemData itemData = InventoryItemManager.instance.GetItem(smeltItem.itemid);
	if (itemData == null)
	{
		AlarmManager.instance.AlarmClientMessage(ClientMessage.SmeltNotEnoughMaterial);
		return;
	}

	if (smeltData == null || smeltData.count > itemData.count)
	{
		AlarmManager.instance.AlarmClientMessage(ClientMessage.SmeltNotEnoughMaterial);
		return;
	}

	// A false result only plays the cancel sound; no alarm is raised here.
	if(ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, smeltData.gold) == false)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		return;
	}

	SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	NetworkManager.instance.SendSmeltEquipment(invenBaseEquipData.instanceId);
	if (OnSmeltEquipmentEvent != null)
		OnSmeltEquipmentEvent();
}

/// <summary>
/// Only Smelt events continue. InputBreaker stays open until OnCompleteResultPopup closes it, and
/// the icon and first material sprite stay hidden until OnEffectBeforeComplete shows them again.
/// </summary>
void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
{
	if (invenEvent != EquipInventoryEventType.Smelt)
	{
		return;
	}

	GUIManager.instance.OpenWindow(WindowType.InputBreaker);

	UIPanel uiPanelBackUp = gameObject.GetComponent<UIPanel>();

	// Subscribed before the effect plays; the handler removes itself, so it runs once per smelt.
	GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent += OnEffectBeforeComplete;
	GUIManager.instance.composeDirectManager.PlayComposeEquipSmelt(uiPanelBackUp);

	uiEquipBaseIcon.gameObject.SetActive(false);
	uiMaterialSprite[0].gameObject.SetActive(false);
}

void OnEffectBeforeComplete()
{
	GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent -= OnEffectBeforeComplete;
	EffectManager.PlayUIEffect(EffectId.RewardIconEffectBig, uiComposeParent, true);

	// 스탯 상승 연출
	InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(invenBaseEquipData.creatureInstanceID);
	if (creatureData != null)
	{
		int afterCP = GameRule.GetCombatPower(creatureData);
		// The after value pairs with the before value recorded in UpdateDisplay.
		statRiseDirect.AddAfterStat(HeroStatType.CombatPower, afterCP);
		statRiseDirect.Play(StatRiseType.CombatPowerPlus);
	}

	uiEquipBaseIcon.gameObject.SetActive(true);
	uiMaterialSprite[0].gameObject.SetActive(true);

	// Re-initialises the widget and records the new combat power as the before value for the next
	// smelt.
	UpdateDisplay(invenBaseEquipData.instanceId);
}

/// <summary>
/// Only the EquipmentSmelt compose is handled here: input is unblocked, a confirmation box is
/// queued, listeners are told, the compose is ended and the guide quest advances.
/// </summary>
void OnCompleteResultPopup(ComposeTypes type)
{
	if(type != ComposeTypes.EquipmentSmelt)
	{
		return;
	}

	GUIManager.instance.CloseWindow(WindowType.InputBreaker);

	// 제련 완료 messageBox
	MessageBoxData data = new MessageBoxData();
	data.messageText = StringTableManager.GetString(ClientMessage.CompleteEquipmentSmelt);
	data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
	// OK opens the grade-up popup for the same instance; any other result leaves this window as it
	// is.
	data.OnResultHandler += OnCofirmMoveGradeUp;
	MessageBoxManager.instance.RequestOpen(ref data);

	if (OnCompleteComposeEffectEvent != null)
		OnCompleteComposeEffectEvent(invenBaseEquipData.instanceId);

	GUIManager.instance.composeDirectManager.EndCompose();
	GuideQuestManager.instance.EquipmentSmeltQuest();
}

void OnReturnEquipmentMenu(MessageBoxResult result)
{
	if(result.resultType != MessageBoxResultType.Ok)
	{
		return;
	}
}

void OnSmeltMaterialIconPressed(GameObject go)
{
	if(smeltData == null)
	{
		return;
	}
	
	SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	
	// The popup is created through the GUI event before it is fetched; its dungeon-search handler
	// stays subscribed until OnSmeltMaterialGoToDungeon removes it.
	EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ItemDetailPopup);
	ItemDetailPopup popup = GUIManager.instance.GetWindow(WindowType.ItemDetailPopup) as ItemDetailPopup;
	popup.OnDungeonSearchEvent += OnSmeltMaterialGoToDungeon;
	popup.UpdateDisplay(smeltData.metal);
}

void OnSmeltMaterialGoToDungeon()
{
	ItemDetailPopup popup = GUIManager.instance.GetWindow(WindowType.ItemDetailPopup) as ItemDetailPopup;
	popup.OnDungeonSearchEvent -= OnSmeltMaterialGoToDungeon;

	// The handler removes itself first, then the whole equipment menu is closed.
	GUIManager.instance.CloseWindow(WindowType.EquipmentMenu);
}

void OnCofirmMoveGradeUp(MessageBoxResult result)
{
	if (result.resultType != MessageBoxResultType.Ok)
		return;

	EquipmentMenuGUI equipmentMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
	equipmentMenu.OpenGradeUPPopup(invenBaseEquipData.instanceId);
}

public SmeltTable GetSmeltTableDataWithEquipID(int equipID)
{
	if (SmeltTableManager.instance == null)
		return null;

	// Fields come from the decimal digits of the converted value: millions and above give
	// category, the thousands digit gives grade and the hundreds digit gives quality, while the
	// hundred-thousands and ten-thousands digits are dropped. For example, 3021500 gives category
	// 3, then 1500 gives grade 1, then 500 gives quality 5.
	int baseEquipID = DataFunc.ConvertDecToHex(equipID);
	int category = baseEquipID / 1000000;
	baseEquipID %= 10000;
	int grade = baseEquipID / 1000;
	baseEquipID %= 1000;
	int quality = baseEquipID / 100;

	// Linear scan that returns the first row matching all three fields, or null when none matches.
	foreach (SmeltTable smeltTableData in SmeltTableManager.instance.data)
	{
		if (smeltTableData.equipCategory == category && smeltTableData.equipGrade == grade && smeltTableData.quality == quality)
			return smeltTableData;
	}

	return null;
}
}
