/*
 * Fills the shared compose-check popup for a divert confirmation. It sets divert-specific texts on
 * every enable and destroys the icons on disable.
 */
using UnityEngine;

public class EquipmentDivertCheckPopup : EquipmentComposeCheckLogicBase
{
	void Awake()
	{
		checkPopupGUI = GetComponent<EquipmentComposeCheckPopupGUI>();
	}

	void OnEnable()
	{		
		checkPopupGUI.titleLabel.text			= StringTableManager.GetString(ClientMessage.EquipDivertConfirmTitle);
		checkPopupGUI.explainLabel.text			= StringTableManager.GetString(ClientMessage.EquipDivertConfirm);

		checkPopupGUI.meterialLabel.text			= StringTableManager.GetString(UIText.EquipDivertMeterial);
		checkPopupGUI.resultLabel.text			= StringTableManager.GetString(UIText.EquipDivertResult);
	}

	void OnDisable()
	{
		DestoryIcons();
	}

	public override void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID)
	{
		// Base setup runs first, then the icons are filled: the source equipment, the cost item
		// with its count, and the result equipment from its table entry.
		base.SetDivertInfo(baseEquipData, costItemID, costCount, resultEquipTableID);

		baseEquipIcon.UpdateDisplay( baseEquipData );

		Item item = ItemManager.GetItem( costItemID );
		materialItemIcon.UpdateDisplay(item, costCount, true);
		materialItemIcon.gameObject.SetActive(true);

		// A divert costs an item, not equipment, so the equipment material slot stays hidden.
		materialEquipIcon.gameObject.SetActive(false);

		EquipTable	equipTable = EquipTableManager.GetData(resultEquipTableID);
		resultEquipIcon.UpdateDisplay(equipTable);
	}
}
