/*
 * Fills a scroll row for one equipment set. SetEquipmentInfo hides the row and returns false for
 * an invalid set group ID. Otherwise it shows the set weapon's name, secret grade and icon, and
 * remembers the group ID and the scroll parent. Clicking the detail button creates the equipment
 * info popup, fills it with the same weapon, and places its panel one depth above the parent's
 * panel.
 */
using UnityEngine;

public class ShopEquipPopupJPMonthlyListItem : MonoBehaviour
{
    [SerializeField]
    protected UILabel setNameLabel;
    [SerializeField]
    protected UISprite setSecretGradeImage;
    [SerializeField]
    protected UISprite weaponImage;
    [SerializeField]
    protected UIButton setShowDetailButton;
    /// <summary>
    /// Both are set only by SetEquipmentInfo and read by OnPressShowDetail, so a click needs a
    /// successful earlier call.
    /// </summary>
    private int SetGroupID;
    private GameObject parent;

    /// <summary>
    /// shopGUI에서 프리팹 attach 후 작성용..
    /// </summary>
    public bool SetEquipmentInfo(int setGroupID, GameObject parentObject)
    {
        if (Global.IsInvalidValue(setGroupID))
        {
            gameObject.SetActive(false);
            return false;
        }
        SetItemTable setData = SetItemTableManager.GetDataWithValue(DataTable.ID, setGroupID);

        //정보 확장에 사용하지 않는 아이템 grade 값, 등급 관련은 사용하지 않음.
        int dummyHeroGrade = 5;

        EquipTable equip_Weapon = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Weapon, dummyHeroGrade);
        UIAtlas weaponAtlas = AtlasManager.GetAtlasAsEquipIcon(equip_Weapon.itemImage);
        // The row shows the weapon's equipName, not a name from the set table.
        setNameLabel.text = equip_Weapon.equipName;
        setSecretGradeImage.spriteName = SpriteManager.GetSetEquipSecretGrade((EquipmentSetSecreteGrade)equip_Weapon.secretegrade);
        weaponImage.atlas = weaponAtlas;
        weaponImage.spriteName = equip_Weapon.itemImage;
        parent = parentObject;
        SetGroupID = setGroupID;

        gameObject.SetActive(true);
        return true;
    }

    protected void Awake()
    {
        string setEffect = StringTableManager.GetString(UIText.EquipSetEffect);
    }

    void OnEnable()
    {
        UIEventListener.Get(setShowDetailButton.gameObject).onClick += OnPressShowDetail;
    }

    void OnDisable()
    {
        if (setShowDetailButton != null)
        {
            UIEventListener.Get(setShowDetailButton.gameObject).onClick -= OnPressShowDetail;
        }
    }

    public void OnPressShowDetail(GameObject go)
    {
        // Uses the same grade as SetEquipmentInfo, so the popup shows the weapon the row displays.
        EquipTable equip_Weapon = EquipTableManager.GetSetItem(SetGroupID, EquipCategory.Weapon, 5);

        // The popup is created through the event first so that GetWindow below can return it.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
        EquipmentInfoPopupGUI dataWindow = (GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI);
        // Keeps x and y and resets z to 0.
        dataWindow.transform.localPosition = new Vector3(dataWindow.transform.localPosition.x, dataWindow.transform.localPosition.y, 0.0f);
        dataWindow.UpdateDisplay(equip_Weapon, false);
        // One depth above the parent panel so the popup draws over the list; for example, a parent
        // depth of 10 gives 11.
        dataWindow.GetComponent<UIPanel>().depth = parent.GetComponent<UIPanel>().depth + 1;
    }
}
