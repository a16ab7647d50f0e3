/*
 * Builds the before, material and after icons for an equipment smelt or transcend result, read
 * from ItemTransfromResultContainer. SetSmeltDirect and SetTranscendDirect each choose the tables
 * and enchant levels for their kind of result. They pass these to CreateEquipIcon or
 * CreateItemIcon, which instantiate a prefab from the shared widget window under the matching
 * parent and fill it. The two CreateEquipIcon overloads differ only in whether the icon is filled
 * from a table row or from an inventory item. OnDestroy removes any icon still held in the fields.
 */
using UnityEngine;

public class ComposeDirectEquipSmeltGUI : MonoBehaviour
{
    [SerializeField]
    private GameObject uiBaseIconsParent;
    [SerializeField]
    private GameObject uiMaterialIconsParent;
    [SerializeField]
    private GameObject uiResultIconsParent;

    PortraitIconAsEquip baseEquipIcon = null;
    PortraitIconAsItem materialItemIcon = null;
    PortraitIconAsEquip materialEquipIcon = null;
    PortraitIconAsEquip resultEquipIcon = null;

    #region Base Method

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        if (null != baseEquipIcon)
        {
            UtilFunc.Destroy(baseEquipIcon.gameObject);
        }

        if (null != materialItemIcon)
        {
            UtilFunc.Destroy(materialItemIcon.gameObject);
        }

        if (null != resultEquipIcon)
        {
            UtilFunc.Destroy(resultEquipIcon.gameObject);
        }

        if (null != materialEquipIcon)
        {
            UtilFunc.Destroy(materialEquipIcon.gameObject);
        }
    }

    #endregion

    public void SetSmeltDirect()
    {
        EquipmentSmeltResult smeltResult = ItemTransfromResultContainer.instance.equipmentSmeltResult;
        // For a smelt, the base slot shows the post-smelt equipment table at its maximum enchant,
        // and the result slot shows the base item at its own enchant count.
        CreateEquipIcon(smeltResult.postEquipTable, (int)smeltResult.postEquipTable.enchantMax, baseEquipIcon, uiBaseIconsParent);
        CreateItemIcon(smeltResult.meterialItemDataID, smeltResult.meterialItemCount);
        CreateEquipIcon(smeltResult.baseEquipmentData.data, smeltResult.baseEquipmentData.enchantCount, resultEquipIcon, uiResultIconsParent);
    }

    public void SetTranscendDirect()
    {
        EquipmentTranscendResult transcendResult = ItemTransfromResultContainer.instance.equipmentTranscendResult;
        // The base icon shows the level before transcending, one below the result. A result at
        // enchant 12 shows the base at 11, and because 11 > 10 the transcend quality is drawn.
        int enchant = transcendResult.baseEquipmentData.enchantCount - 1;
        bool showTranscend = enchant > 10;
        CreateEquipIcon(transcendResult.baseEquipmentData.data, transcendResult.baseEquipmentData.enchantCount - 1, baseEquipIcon, uiBaseIconsParent, showTranscend);
        CreateEquipIcon(transcendResult.baseEquipmentData, transcendResult.baseEquipmentData.enchantCount, resultEquipIcon, uiResultIconsParent);

        // A transcend uses either a material equipment or a material item. A null table means the
        // item case, which is shown with a count of 1.
        if (transcendResult.materialEquipTable != null)
        {
            showTranscend = transcendResult.materialEquipEnchant > 10;
            CreateEquipIcon(transcendResult.materialEquipTable, transcendResult.materialEquipEnchant, materialEquipIcon, uiMaterialIconsParent, showTranscend);
        }
        else
        {
            CreateItemIcon(transcendResult.materialItemDataID, 1);
        }
    }

    private void CreateEquipIcon(EquipTable equipTable, int enchant, PortraitIconAsEquip icon, GameObject parent, bool isShowTranscend = false)
    {
        WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);
        PortraitIconAsEquip iconPrefab = widget.equipIconPrefab;
        icon = GameObject.Instantiate(iconPrefab) as PortraitIconAsEquip;
        UtilFunc.SetTransform(icon.gameObject, parent.transform, iconPrefab.transform);
        icon.transform.localPosition = Vector3.zero;
        icon.UpdateDisplay(equipTable);
        // The enchant comes from the caller rather than from the table, so the same table row can
        // be shown at different levels.
        icon.UpdateDisplayAtGradeWithEnchant(equipTable.equipGrade, enchant);
        if (isShowTranscend)
        {
            icon.UpdateDisplayAtQuality((EquipQuality)equipTable.quality, isShowTranscend);
        }

        icon.gameObject.SetActive(true);
    }

    private void CreateEquipIcon(InventoryEquipmentData equipData, int enchant, PortraitIconAsEquip icon, GameObject parent, bool isShowTranscend = false)
    {
        WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);
        PortraitIconAsEquip iconPrefab = widget.equipIconPrefab;
        icon = GameObject.Instantiate(iconPrefab) as PortraitIconAsEquip;
        UtilFunc.SetTransform(icon.gameObject, parent.transform, iconPrefab.transform);
        icon.transform.localPosition = Vector3.zero;
        icon.UpdateDisplay(equipData);
        icon.UpdateDisplayAtGradeWithEnchant(equipData.data.equipGrade, enchant);
        if (isShowTranscend)
        {
            icon.UpdateDisplayAtQuality((EquipQuality)equipData.data.quality, isShowTranscend);
        }

        icon.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Writes to materialItemIcon and places it under the material parent, so it serves both the
    /// smelt case and the item-based transcend case.
    /// </summary>
    private void CreateItemIcon(int itemDataID, int count)
    {
        WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);
        PortraitIconAsItem iconPrefab = widget.itemIconPrefab;
        materialItemIcon = GameObject.Instantiate(iconPrefab) as PortraitIconAsItem;
        UtilFunc.SetTransform(materialItemIcon.gameObject, uiMaterialIconsParent.transform, iconPrefab.transform);
        // Unlike the equipment icons, which sit at the parent's origin, the item icon is offset 10
        // units up and 1 unit in z.
        materialItemIcon.transform.localPosition = new Vector3(0f, 10f, 1f);

        Item itemData = ItemManager.GetItem(itemDataID);
        materialItemIcon.UpdateDisplay(itemData, count);
        materialItemIcon.UpdateDisplayAtBackground(true);

        materialItemIcon.gameObject.SetActive(true);
    }
}
