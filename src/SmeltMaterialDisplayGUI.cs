/*
 * Shows how many of four materials of one grade the player owns, and opens the material-change
 * window for that grade. UpdateDisplay looks up the smelt items for the Weapon, Shield and
 * Accessory categories and the option change stone. It sets each sprite from the item's type and
 * each count from inventory, showing 0 when the item is not held. While the window is enabled,
 * smelt-related equip-inventory events and matching item adds or removals call UpdateDisplay again
 * with the stored grade.
 */
using UnityEngine;

public class SmeltMaterialDisplayGUI : WindowGUI
{
	#region define
	[SerializeField]
	private UISprite	uiOrichalcon;

	[SerializeField]
	private UISprite	uiAdamantium;

	[SerializeField]
	private UISprite	uiMithril;

	[SerializeField]
	private UISprite	uiOptionChangeStone;

	[SerializeField]
	private UILabel		uiOrichalconCount;
	
	[SerializeField]
	private UILabel		uiAdamantiumCount;
	
	[SerializeField]
	private UILabel		uiMithrilCount;

	[SerializeField]
	private UILabel		uiOptionChangeStoneCount;
	
	[SerializeField]
	private UIButton	uiChangePopupButton;

	/// <summary>
	/// Set by UpdateDisplay and reused by every refresh and by the change popup; it stays -1 until
	/// the first UpdateDisplay.
	/// </summary>
	private int			currerntGrade 	= -1;
	#endregion

	#region  mono
	protected override void Awake()
	{
		UIEventListener.Get(uiChangePopupButton.gameObject).onClick += this.OnOpenChagnePopupPressed;
		this.uiOrichalconCount.text = "0";
		this.uiAdamantiumCount.text = "0";
		this.uiMithrilCount.text    = "0";
	}
	
	protected override void OnEnable()
	{
		// Subscribed only while enabled, so inventory changes made while hidden are not drawn
		// until UpdateDisplay runs again.
		EventGenerator.instance.OnEquipInventory += this.OnEquipInventory;
		EventGenerator.instance.OnItemInventory  += this.OnItemInventory;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnEquipInventory -= this.OnEquipInventory;
		EventGenerator.instance.OnItemInventory  -= this.OnItemInventory;
	}

	protected override void Start(){}

	protected override void OnDestroy()
	{
		if(this.uiChangePopupButton != null)
		{
			UIEventListener.Get(this.uiChangePopupButton.gameObject).onClick -= this.OnOpenChagnePopupPressed;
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
	#endregion

	#region public method
	public void UpdateDisplay(int grade)
	{
		this.currerntGrade = grade;

		// Each slot follows one lookup chain: category and grade give the item, the item's id
		// gives the held entry and the smelt type, and the type gives the sprite.
		Item item                    = ItemManager.GetSmeltItem(EquipCategory.Weapon, grade);
		InventoryItemData invenItem  = InventoryItemManager.instance.GetItem(item.itemid);
		SmeltMaterialType smeltType  = GameRule.instance.GetSmeltType(item.itemid);
		this.uiOrichalcon.spriteName = SpriteManager.GetSmeltMaterialType(smeltType);

		// A missing inventory entry means none are held, shown as 0.
		if (invenItem != null)
		{
			this.uiOrichalconCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), invenItem.count); 
		}
		else
		{
			this.uiOrichalconCount.text = "0";	
		}

		item = ItemManager.GetSmeltItem(EquipCategory.Shield, grade);
		invenItem  = InventoryItemManager.instance.GetItem(item.itemid);
		smeltType  = GameRule.instance.GetSmeltType(item.itemid);
		this.uiAdamantium.spriteName = SpriteManager.GetSmeltMaterialType(smeltType);

		if (invenItem != null)
		{
			this.uiAdamantiumCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), invenItem.count); 
		}
		else
		{
			this.uiAdamantiumCount.text = "0";	
		}

		item = ItemManager.GetSmeltItem(EquipCategory.Accessory, grade);
		invenItem  = InventoryItemManager.instance.GetItem(item.itemid);
		smeltType  = GameRule.instance.GetSmeltType(item.itemid);
		this.uiMithril.spriteName = SpriteManager.GetSmeltMaterialType(smeltType);

		if (invenItem != null)
		{
			this.uiMithrilCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), invenItem.count); 
		}
		else
		{
			this.uiMithrilCount.text = "0";	
		}

		// The fourth slot uses the option change stone of the same grade, with its own
		// type-to-sprite lookup.
		item = ItemManager.GetOptionChagenStoneItem(grade);
		invenItem  = InventoryItemManager.instance.GetItem(item.itemid);
		OptionChangeStoneType optionType  = GameRule.instance.GetOptionChangeStoneType(item.itemid);
		this.uiOptionChangeStone.spriteName = SpriteManager.GetOptionChangeStoneType(optionType);
		
		if (invenItem != null)
		{
			this.uiOptionChangeStoneCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), invenItem.count); 
		}
		else
		{
			this.uiOptionChangeStoneCount.text = "0";	
		}
	}
	#endregion

	#region private method
	private void OnOpenChagnePopupPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The equipment menu is closed and the change window is created through the event before
		// GetWindow, so the lookup finds it; the window is filled with this grade before it opens.
		GUIManager.instance.CloseWindow(WindowType.EquipmentMenu);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SmeltMaterialChange);

		SmeltMaterialChangeMenu changeMenu = GUIManager.instance.GetWindow(WindowType.SmeltMaterialChange) as SmeltMaterialChangeMenu;
		changeMenu.UpdateDisplay(this.currerntGrade);
		changeMenu.OpenWindow();
	}
	#endregion

	#region event
	private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		// Only the three smelt-related equip events refresh the display; the ids and success flag
		// are not consulted.
		if(invenEvent != EquipInventoryEventType.Smelt              &&
		   invenEvent != EquipInventoryEventType.SmeltMaterialMix   &&
		   invenEvent != EquipInventoryEventType.SmeltMaterialDismantle)
		{
			return;
		}

		this.UpdateDisplay(this.currerntGrade);
	}

	private void OnItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem)
	{
		switch(invenEvent)
		{
		case ItemInventoryEventType.AddItem:
			// An added item triggers a refresh only when its item type has type 4 and a value
			// equal to the shown grade.
			if(invenItem.itemType.type == 4 && invenItem.itemType.value == this.currerntGrade)
			{
				this.UpdateDisplay(this.currerntGrade);
			}
			break;

		case ItemInventoryEventType.RemoveItem:
			// Removals carry only a data id, so the item type is looked up by the SMELT_GRADE name
			// and that id before the same check.
			ItemType type = ItemTypeManager.GetDataWithValue(ItemType.TypeName.SMELT_GRADE, dataID);
			if(type.type == 4 && type.value == this.currerntGrade)
			{
				this.UpdateDisplay(this.currerntGrade);
			}
			break;
		}
	}
	#endregion
}
