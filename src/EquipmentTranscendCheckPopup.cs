/*
 * Fills the shared compose check popup for equipment transcendence. Labels are set from the string
 * table on enable, icons are destroyed on disable, and the two Set methods show the base item, one
 * material and the expected result. Awake must cache checkPopupGUI from the same GameObject before
 * OnEnable writes to it.
 */
using UnityEngine;

public class EquipmentTranscendCheckPopup : EquipmentComposeCheckLogicBase
{
    private void Awake()
    {
        checkPopupGUI = base.GetComponent<EquipmentComposeCheckPopupGUI>();
    }

    private void OnEnable()
    {
        checkPopupGUI.titleLabel.text = StringTableManager.GetString(ClientMessage.EquipDivertConfirmTitle);
        checkPopupGUI.explainLabel.text = StringTableManager.GetString(UIText.EquipTranscendCheckDesc);
        checkPopupGUI.meterialLabel.text = StringTableManager.GetString(UIText.EquipTranscendMaterialTitle);
        checkPopupGUI.resultLabel.text = StringTableManager.GetString(UIText.EquipTranscendResultTitle);
    }

    private void OnDisable()
    {
        DestoryIcons();
    }

    public override void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData)
    {
        // The base call runs first, before any icon is updated here.
        base.SetEquipMaterial(baseEquipData, materialEquipData);

        baseEquipIcon.UpdateDisplay(baseEquipData);
        materialEquipIcon.UpdateDisplay(materialEquipData);
        // Only one material icon is visible: the equipment icon here, the item icon in
        // SetItemMaterial.
        materialItemIcon.gameObject.SetActive(false);
        materialEquipIcon.gameObject.SetActive(true);

        InventoryEquipmentData resultEquipmentData = new InventoryEquipmentData();
        resultEquipIcon.UpdateDisplay(baseEquipData);
        // The result preview keeps grade and quality and adds one enchant; enchant 2 shows as 3.
        resultEquipIcon.UpdateDisplayAtGradeWithEnchant(baseEquipData.data.equipGrade, baseEquipData.enchantCount + 1);
        resultEquipIcon.UpdateDisplayAtQuality((EquipQuality)baseEquipData.data.quality, true);
    }

    public override void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData)
    {
        base.SetItemMaterial(baseEquipData, materialItemData);

        baseEquipIcon.UpdateDisplay(baseEquipData);
        materialItemIcon.UpdateDisplay(materialItemData, false);
        materialItemIcon.gameObject.SetActive(true);
        materialEquipIcon.gameObject.SetActive(false);

        InventoryEquipmentData resultEquipmentData = new InventoryEquipmentData();
        resultEquipIcon.UpdateDisplay(baseEquipData);
        resultEquipIcon.UpdateDisplayAtGradeWithEnchant(baseEquipData.data.equipGrade, baseEquipData.enchantCount + 1);
        resultEquipIcon.UpdateDisplayAtQuality((EquipQuality)baseEquipData.data.quality, true);
    }

}
