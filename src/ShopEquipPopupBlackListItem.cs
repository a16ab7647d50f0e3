/*
 * Shows one set-equipment entry in the black popup. SetEquipmentInfo hides the entry and returns
 * false for an invalid set group ID. Otherwise it fills the set name, secret-grade sprite, weapon,
 * shield and accessory icons, precondition text and two set-bonus texts, then shows the entry and
 * returns true. The popup counts these return values to choose its layout. Awake sets the fixed
 * set-effect captions, and the detail panel shows only while its button is held.
 */
using UnityEngine;

public class ShopEquipPopupBlackListItem : MonoBehaviour
{
    [SerializeField]
    protected UILabel setNameLabel;
    [SerializeField]
    protected UISprite setSecretGradeImage;
    [SerializeField]
    protected UISprite[] weaponImage;
    [SerializeField]
    protected UISprite[] shieldImage;
    [SerializeField]
    protected UISprite[] accessoryImage;
    [SerializeField]
    protected UIButton setShowDetailButton;
    [SerializeField]
    protected GameObject setDetailParent;
    [SerializeField]
    protected UILabel enableHeroLabel;
    [SerializeField]
    protected UILabel setEffectLabel;
    [SerializeField]
    protected UILabel setEffectExplainLabel;
    [SerializeField]
    protected UILabel setEffectLabel2;
    [SerializeField]
    protected UILabel setEffectExplainLabel2;

    /// <summary>
    /// shopGUI에서 프리팹 attach 후 작성용..
    /// </summary>
    public bool SetEquipmentInfo(int setGroupID)
    {
        if (Global.IsInvalidValue(setGroupID))
        {
            gameObject.SetActive(false);
            return false;
        }
        SetItemTable setData = SetItemTableManager.GetDataWithValue(DataTable.ID, setGroupID);

        //정보 확장에 사용하지 않는 아이템 grade 값, 등급 관련은 사용하지 않음.
        int dummyHeroGrade = 5;

        // All three lookups use the same fixed grade, so the icons come from one grade of the set.
        EquipTable equip_Weapon = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Weapon, dummyHeroGrade);
        EquipTable equip_Shield = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Shield, dummyHeroGrade);
        EquipTable equip_Accessory = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Accessory, dummyHeroGrade);

        UIAtlas weaponAtlas = AtlasManager.GetAtlasAsEquipIcon(equip_Weapon.itemImage);
        UIAtlas shieldAtlas = AtlasManager.GetAtlasAsEquipIcon(equip_Shield.itemImage);
        UIAtlas accessoryAtlas = AtlasManager.GetAtlasAsEquipIcon(equip_Accessory.itemImage);

        setNameLabel.text = setData.setName;
        // The secret-grade sprite comes from the weapon entry only.
        setSecretGradeImage.spriteName = SpriteManager.GetSetEquipSecretGrade((EquipmentSetSecreteGrade)equip_Weapon.secretegrade);
        // Every sprite in each array gets the same icon and atlas.
        for (int i = 0; i < weaponImage.Length; i++)
        {
            weaponImage[i].atlas = weaponAtlas;
            weaponImage[i].spriteName = equip_Weapon.itemImage;
        }

        for (int i = 0; i < shieldImage.Length; i++)
        {
            shieldImage[i].atlas = shieldAtlas;
            shieldImage[i].spriteName = equip_Shield.itemImage;
        }

        for (int i = 0; i < accessoryImage.Length; i++)
        {
            accessoryImage[i].atlas = accessoryAtlas;
            accessoryImage[i].spriteName = equip_Accessory.itemImage;
        }

        // A precondition text of "-1" gives an empty label instead of the raw value.
        if(setData.setPreconditionText.CompareTo("-1") == 0)
        {
            enableHeroLabel.text = string.Empty;
        }
        else
        {
            enableHeroLabel.text = setData.setPreconditionText;
        }
        // Both bonus texts use the weapon's set group ID. They sit under the two set-effect
        // captions filled in Awake.
        setEffectExplainLabel.text = SetItemTableManager.instance.GetSetBonusString(equip_Weapon.setgroupid, 2, 0);
        setEffectExplainLabel2.text = SetItemTableManager.instance.GetSetBonusString(equip_Weapon.setgroupid, 3, 0);

        gameObject.SetActive(true);
        return true;
    }

    protected void Awake()
    {
        string setEffect = StringTableManager.GetString(UIText.EquipSetEffect);
        setEffectLabel.text = setEffect;
        setEffectLabel2.text = setEffect;
    }

    void OnEnable()
    {
        // The detail panel starts hidden each time the entry is enabled, and it opens only through
        // the press handler.
        setDetailParent.SetActive(false);
        UIEventListener.Get(setShowDetailButton.gameObject).onPress += OnPressShowDetail;
    }

    void OnDisable()
    {
        if (setShowDetailButton != null)
        {
            UIEventListener.Get(setShowDetailButton.gameObject).onPress -= OnPressShowDetail;
        }
    }

    public void OnPressShowDetail(GameObject go, bool state)
    {
        setDetailParent.SetActive(state);
    }
}
