/*
 * Shows one equipment icon for a direct option-change result. SetDirect looks the item up by
 * instance id, instantiates the shared equipment icon prefab under the parent, centres it, fills
 * it and activates this object. The created icon is kept so OnDestroy can remove it along with
 * this component.
 */
using UnityEngine;

public class ComposeDirectEquipOptionChangeGUI : MonoBehaviour
{
    [SerializeField]
    private GameObject uiEquipIconParent;

    PortraitIconAsEquip equipIcon = null;
    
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
        if (null != equipIcon)
        {
            Destroy(equipIcon.gameObject);
        }
    }

    #endregion

    public void SetDirect(long equipInstanceID)
    {
        InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipInstanceID);

        WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);
        PortraitIconAsEquip iconPrefab = widget.equipIconPrefab;
        // The prefab comes from the widget window, so every equipment icon is built from the same
        // template.
        equipIcon = GameObject.Instantiate(iconPrefab) as PortraitIconAsEquip;
        UtilFunc.SetTransform(equipIcon.gameObject, uiEquipIconParent.transform, iconPrefab.transform);
        equipIcon.transform.localPosition = Vector3.zero;

        equipIcon.gameObject.SetActive(true);
        equipIcon.UpdateDisplay(equipData);

        this.gameObject.SetActive(true);

    }

}
