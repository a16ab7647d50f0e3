/*
 * Fills an equipment portrait from either an inventory item or a bare equipment table row, and
 * toggles its overlays: selection (plain or numbered), impossible, worn, different, unknown, arrow
 * effect, disassembly lock, set badge and set effect. Each data overload runs the base update,
 * stores equipData and dataID, then calls the state methods in a fixed order. That order clears
 * the overlays but re-applies the last arrow-effect value. The impossible flag suppresses later
 * worn and different changes and is copied onto the inventory item. The parameterless
 * UpdateDisplay clears the item and hides every silhouette.
 */
using UnityEngine;

public class PortraitIconAsEquip : PortraitIconBase
{
    /// <summary>
    /// One silhouette per equipment category. UpdateDisplayAtSilhouettet activates the entry at the
    /// category value minus one.
    /// </summary>
    [SerializeField] GameObject[] uiSilhouettets = new GameObject[3];

    [SerializeField] GradesGroupGUI uiGrades;
    [SerializeField] GradesGroupGUI uiGradesMaxEnchant;
    /// <summary>
    /// Indexed by EnchantLabelType: entry 0 is the normal label and entry 1 is the max-enchant
    /// label.
    /// </summary>
    [SerializeField] UILabel[] uiEnchant;

    [SerializeField] GameObject uiSelectIcon;
    [SerializeField] GameObject uiSelectWithNumber;
    [SerializeField] UILabel uiSelectNumber;
    [SerializeField] GameObject uiImpossibleIcon;

    [SerializeField] GameObject uiWeared;
    [SerializeField] GameObject uiDifferent;
    [SerializeField] GameObject uiGradeGroup;
    [SerializeField] UISprite uiArrowEffect;

    [SerializeField] UISprite uiBackgroundQuality;
    [SerializeField] UISprite uiPlatinumBackgroundQuality;

    [SerializeField] GameObject uiEquipSet;
    [SerializeField] UISprite uiEquipSetSprite;
    [SerializeField] GameObject uiEquipSetEffect;

    [SerializeField] GameObject uiEquipSetIconOff;
    [SerializeField] GameObject uiEquipUnKnown;
    [SerializeField] UISprite uiEquipSetGrade;

    [SerializeField]
    GameObject uiAssemblyLock;

    [SerializeField]
    SpriteOnOff uiAssemblyLockAnimation;

    #region Word

    [SerializeField] UILabel uiWearingTitle;
    [SerializeField] UILabel uiImpossibleTitle;
    [SerializeField] UILabel uiDifferentTitle;

    #endregion

    public InventoryEquipmentData equipInvenData;
    /// <summary>
    /// Table row of the shown equipment. Both data overloads set it, and the quality, set and
    /// equip-data methods read it without a null check.
    /// </summary>
    EquipTable equipData;

    /// <summary>
    /// Stored even while the impossible state hides the different marker, so the upgrade-ingredient
    /// check can still read it.
    /// </summary>
    bool isDifferent;
    /// <summary>
    /// Kept across refreshes: each data overload re-applies the last arrow-effect value instead of
    /// resetting it.
    /// </summary>
    bool isArrowEffect;

    bool _isUnKnown;
    public bool isUnKnown { get { return _isUnKnown; } }

    enum EnchantLabelType
    {
        Normal,
        Max
    }

    void Awake()
    {
    }

    void OnEnable()
    {
        if (gameObject != null)
        {
            // Click and press handlers are attached only while the icon is enabled and removed in
            // OnDisable.
            UIEventListener.Get(gameObject).onClick += OnSelectIcon;
            UIEventListener.Get(gameObject).onPress += OnSelectLongTab;
        }
    }

    void OnDisable()
    {
        if (gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
            UIEventListener.Get(gameObject).onPress -= OnSelectLongTab;
        }
    }

    void Start()
    {
        uiWearingTitle.text = StringTableManager.GetString(UIText.EquipWearingTitle);
        uiImpossibleTitle.text = string.Empty;
        uiDifferentTitle.text = StringTableManager.GetString(UIText.EquipDifferentTItle);
    }

    void OnDestroy()
    {
    }

    public override void UpdateDisplay()
    {
        base.UpdateDisplay();

        // With the inventory item cleared, later transcend, enchant and set checks treat the icon
        // as having no inventory item.
        equipInvenData = null;

        for (int i = 0; i < uiSilhouettets.Length; ++i)
        {
            uiSilhouettets[i].SetActive(false);
        }
    }

    public override void UpdateDisplay(InventoryDataBase item)
    {
        if (item == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(item);

        // The cast yields null for any InventoryDataBase that is not equipment, and the next line
        // reads it directly.
        equipInvenData = item as InventoryEquipmentData;
        equipData = equipInvenData.data;

        dataID = equipData.equipId;

        HideStatOnOff(true);
        UpdateDisplayAtEquipData();
        UpdateDisplayAtGradeWithEnchant(equipInvenData.data.equipGrade, equipInvenData.enchantCount);
        UpdateDisplayAtSelect(false);
        // Impossible is cleared before different and worn are set, so those two calls are not
        // skipped by an impossible flag left over from earlier.
        UpdateDisplayAtImpossible(false);
        UpdateDisplayAtUnKnown(false);
        UpdateDisplayAtDifferent(false);
        UpdateDisplayAtWeared(false);
        UpdateDisplayAtEquipSetOffIcon(false);

        UpdateDisplayAtArrowEffect(isArrowEffect);

        uiAssemblyLockAnimation.gameObject.SetActive(false);
        // With isAlreay true, the static lock is shown or hidden and the animation stays off.
        UpdateDisplayAtAssemblyLock(equipInvenData.IsDisAssemblyLock(), true);
    }

    public override void UpdateDisplay(EquipTable data)
    {
        if (data == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(data);

        equipInvenData = null;

        equipData = data;

        dataID = equipData.equipId;

        HideStatOnOff(true);
        UpdateDisplayAtEquipData();
        // A table row has no enchant, so +0 is shown. With no inventory item, the max-enchant
        // style cannot be chosen.
        UpdateDisplayAtGradeWithEnchant(equipData.equipGrade, 0);
        UpdateDisplayAtSelect(false);
        UpdateDisplayAtImpossible(false);
        UpdateDisplayAtUnKnown(false);
        UpdateDisplayAtWeared(false);
        UpdateDisplayAtDifferent(false);
        UpdateDisplayAtEquipSetOffIcon(false);
        UpdateDisplayAtArrowEffect(isArrowEffect);
        UpdateDisplayAtAssemblyLock(false, true);

        uiAssemblyLockAnimation.gameObject.SetActive(false);
    }

    void UpdateDisplayAtEquipData()
    {
        uiCreatureIlust.atlas = AtlasManager.GetAtlasAsEquipIcon(equipData.itemImage);
        uiCreatureIlust.spriteName = equipData.itemImage;

        EquipQuality quality = (EquipQuality)equipData.quality;

        if (equipData == null)
        {
            quality = EquipQuality.Normal;
        }

        UpdateDisplayAtQuality(quality);
    }

    /// <summary>
    /// Transcend comes from the inventory item, or is forced true by the flag. A false flag does
    /// not clear an item's own transcend state.
    /// </summary>
    public void UpdateDisplayAtQuality(EquipQuality quality, bool isForceTranscend = false)
    {
        bool isTranscend = equipInvenData != null ? equipInvenData.IsTranscend() : false;

        if (isForceTranscend)
        {
            isTranscend = isForceTranscend;
        }

        if (uiBackgroundQuality != null)
        {
            uiBackgroundQuality.spriteName = SpriteManager.GetEquipBackgroundAsQuality(quality, isTranscend);
        }

        // Equipment type 2 gets the extra background layer when the sprite lookup returns a name;
        // every other type hides that layer.
        if (equipData.equipType == 2)
        {
            if (uiPlatinumBackgroundQuality != null)
            {
                string bg = SpriteManager.GetPlatinumEquipBackgroundAsQuality(quality, isTranscend);
                if (string.IsNullOrEmpty(bg))
                {
                    uiPlatinumBackgroundQuality.gameObject.SetActive(false);
                }
                else
                {
                    uiPlatinumBackgroundQuality.spriteName = bg;
                    uiPlatinumBackgroundQuality.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (uiPlatinumBackgroundQuality != null)
            {
                uiPlatinumBackgroundQuality.gameObject.SetActive(false);
            }
        }

        UpdateDisplayAtSet(quality, isForceTranscend);
    }

    /// <summary>
    /// Both grade groups get the same grade, but only one is shown. The max style is chosen when
    /// the item's max enchant including transcend equals the given enchant, for example max 15 with
    /// enchant 15. Without an inventory item, the normal style is always used.
    /// </summary>
    public void UpdateDisplayAtGradeWithEnchant(int grade, int enchant)
    {
        uiGrades.UpdateDisplay(grade);
        uiGradesMaxEnchant.UpdateDisplay(grade);

        EnchantLabelType type = EnchantLabelType.Normal;

        if (equipInvenData != null && equipInvenData.GetMaxEncahntWithTrancend() == enchant)
        {
            type = EnchantLabelType.Max;
        }

        // Every label gets the text, but only the one whose index equals the chosen type stays
        // active.
        for (int i = 0; i < uiEnchant.Length; ++i)
        {
            uiEnchant[i].text = string.Format("+{0}", enchant);

            if (i == (int)type)
            {
                uiEnchant[i].gameObject.SetActive(true);
            }
            else
            {
                uiEnchant[i].gameObject.SetActive(false);
            }
        }

        switch (type)
        {
            case EnchantLabelType.Normal:
                {
                    uiGradesMaxEnchant.gameObject.SetActive(false);
                    uiGrades.gameObject.SetActive(true);
                }
                break;

            case EnchantLabelType.Max:
                {
                    uiGradesMaxEnchant.gameObject.SetActive(true);
                    uiGrades.gameObject.SetActive(false);
                }
                break;
        }
    }

    public override void UpdateDisplayAtSelect(bool selected)
    {
        // Returns early only when both the flag and the icon already match, so a flag out of step
        // with the GameObject gets resynced.
        if (isSelected == selected && isSelected == uiSelectIcon.activeSelf)
            return;

        isSelected = selected;
        uiSelectIcon.SetActive(isSelected);
    }

    public override void UpdateDisplayAtSelectWithNumber(bool selected, int number = 0)
    {
        // Both selection overlays share isSelected. When the state already matches, the shown
        // number is parsed and compared, and an unchanged number skips the update. The parse
        // expects the label to hold an integer.
        if (isSelected == selected && isSelected == uiSelectWithNumber.activeSelf)
        {
            int castedNumber = int.Parse(uiSelectNumber.text);

            if (castedNumber == number)
                return;
        }

        isSelected = selected;
        uiSelectWithNumber.SetActive(isSelected);
        uiSelectNumber.text = string.Format("{0}", number);
    }

    /// <summary>
    /// Besides toggling the overlay, the method writes the flag onto the inventory item, so the
    /// state also travels with the data.
    /// </summary>
    public override void UpdateDisplayAtImpossible(bool impossible)
    {
        if (isImpossibleSelected == impossible && isImpossibleSelected == uiImpossibleIcon.activeSelf)
            return;

        isImpossibleSelected = impossible;
        uiImpossibleIcon.SetActive(isImpossibleSelected);

        // 조합불가 상태인지 체크하는 부분
        if (equipInvenData != null)
        {
            equipInvenData.isImpossible = impossible;
        }
    }

    public void UpdateDisplayAtWeared(bool weared)
    {
        // While the icon is impossible, the worn marker is left as it is.
        if (isImpossibleSelected) return;

        uiWeared.SetActive(weared);
    }

    public void UpdateDisplayAtDifferent(bool differ)
    {
        // The flag is stored first, even when the impossible state blocks the display change.
        // Showing different also hides the worn marker.
        isDifferent = differ;

        if (isImpossibleSelected) return;

        uiDifferent.SetActive(differ);

        if (differ) UpdateDisplayAtWeared(false);
    }

    public void UpdateDisplayAtSilhouettet(EquipCategory category)
    {
        UpdateDisplay();

        // The category is one-based here: category 1 shows silhouette 0. UpdateDisplay first hides
        // all silhouettes and clears the item.
        int categoryIndex = (int)category - 1;
        uiSilhouettets[categoryIndex].SetActive(true);
    }

    public override void HideStatOnOff(bool isActive)
    {
        // True shows the grade group and the enchant label parents; false hides them.
        uiGradeGroup.SetActive(isActive);

        VisibleEnchant(isActive);
    }

    public void VisibleEnchant(bool isShow)
    {
        for (int i = 0; i < uiEnchant.Length; ++i)
        {
            uiEnchant[i].transform.parent.gameObject.SetActive(isShow);
        }
    }

    public void VisibleGrade(bool isShow)
    {
        uiGradeGroup.gameObject.SetActive(isShow);
    }

    public void UpdateDisplayAtArrowEffect(bool show, string arrowSpriteName = "")
    {
        isArrowEffect = show;

        // Showing plays the child tweens on the arrow's parent; hiding just deactivates that
        // parent. A sprite name failing Global.IsValidValue falls back to a fixed default sprite.
        if (isArrowEffect)
        {
            AnimationUtil.PlayTweenWithChild(uiArrowEffect.transform.parent.gameObject, true, 0);
        }
        else
        {
            uiArrowEffect.transform.parent.gameObject.SetActive(false);
        }

        if (Global.IsValidValue(arrowSpriteName))
        {
            uiArrowEffect.spriteName = arrowSpriteName;
        }
        else
        {
            uiArrowEffect.spriteName = "UI_Icon_04_0003";
        }
    }

    public void UpdateDisplayAtAssemblyLock(bool isLock, bool isAlreay = true)
    {
        uiAssemblyLock.SetActive(isLock);

        // With isAlreay false, the animation is also shown, in the On or Off state matching
        // isLock; otherwise it is hidden.
        if (!isAlreay)
        {
            uiAssemblyLockAnimation.gameObject.SetActive(true);
            
            if (isLock)
            {
                uiAssemblyLockAnimation.state = ButtonState.On;
            }
            else
            {
                uiAssemblyLockAnimation.state = ButtonState.Off;
            }
        }
        else
        {
            uiAssemblyLockAnimation.gameObject.SetActive(false);
        }
    }

    void UpdateDisplayAtSet(EquipQuality quality, bool isForceTranscend)
    {
        // Only equipment type 1 gets the set badge and grade icon. Other types hide both the badge
        // and the set effect.
        if (equipData.equipType != 1)
        {
            uiEquipSet.SetActive(false);
            uiEquipSetEffect.SetActive(false);
            return;
        }

        bool isTranscend = equipInvenData != null ? equipInvenData.IsTranscend() : false;

        if (isForceTranscend)
        {
            isTranscend = isForceTranscend;
        }

        uiEquipSetSprite.spriteName = SpriteManager.GetEquipSetBackgroundAsQuality(quality, isTranscend);
        uiEquipSet.gameObject.SetActive(true);

        uiEquipSetGrade.spriteName = SpriteManager.GetEquipSetGradeIcon((EquipmentSetSecreteGrade)equipData.secretegrade);
        uiEquipSetGrade.gameObject.SetActive(true);

        // The set effect needs, in turn: an item flagged as set equipment, a valid wearer instance
        // ID, a wearer found in the inventory, and more than one equipped piece of the same set
        // group. Two pieces of one group light it; one piece does not.
        bool isEquipSet = equipInvenData == null ? false : equipInvenData.isSetEquip();

        if (!isEquipSet)
        {
            uiEquipSetEffect.gameObject.SetActive(false);
            return;
        }

        if (equipInvenData == null || Global.IsInvalidValue(equipInvenData.creatureInstanceID))
        {
            uiEquipSetEffect.gameObject.SetActive(false);
            return;
        }

        InventoryCreatureData crData = InventoryCreatureManager.instance.GetItem(equipInvenData.creatureInstanceID);
        if (crData == null)
        {
            uiEquipSetEffect.gameObject.SetActive(false);
            return;
        }

        int equipCount = crData.GetSetEquipmentSameGroup(equipData.setgroupid);

        if (equipData.equipType == 1)
        {
            if (equipCount > 1)
            {
                uiEquipSetEffect.gameObject.SetActive(true);
            }
            else
            {
                uiEquipSetEffect.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateDisplayAtEquipSetOffIcon(bool isActive)
    {
        uiEquipSetIconOff.SetActive(isActive);
    }

    public void UpdateDisplayAtUnKnown(bool unKnown)
    {
        // When the flag already matches, only the GameObject is brought back in line with it.
        if (isUnKnown == unKnown)
        {
            if (uiEquipUnKnown.activeSelf != unKnown)
            {
                uiEquipUnKnown.SetActive(unKnown);
            }

            return;
        }

        _isUnKnown = unKnown;

        uiEquipUnKnown.SetActive(unKnown);
    }

    public override void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag)
    {
        // Both flags can be set together, and each one runs its own check.
        if (UtilFunc.HasFlag(flag, ImpossibleSelectFlag.EquipUpgradeIngredient))
        {
            ImpossibleSelectedEquipUpgradeIngrdient();
        }

        if (UtilFunc.HasFlag(flag, ImpossibleSelectFlag.EquipSmeltIngredient))
        {
            ImpossibleSelectedEquipSmeltIngredient();
        }
    }

    void ImpossibleSelectedEquipSmeltIngredient()
    {
        var equipData = curItem as InventoryEquipmentData;
        // A smelting ingredient whose enchant count equals its maximum, for example 10 of 10, is
        // marked impossible.
        if (equipData.maxEnchantCount == equipData.enchantCount)
        {
            UpdateDisplayAtImpossible(true);
        }
    }

    void ImpossibleSelectedEquipUpgradeIngrdient()
    {
        // Worn or different equipment is marked impossible. The worn or different marker is hidden
        // first, and the impossible overlay is shown in its place.
        var equipData = curItem as InventoryEquipmentData;
        if (equipData.isWeared())
        {
            uiWeared.gameObject.SetActive(false);
            UpdateDisplayAtImpossible(true);
            equipData.isImpossible = true;
        }

        if (isDifferent)
        {
            uiDifferent.SetActive(false);
            UpdateDisplayAtImpossible(true);
            equipData.isImpossible = true;
        }
    }

    void ImpossibleSelectedUsedCreature()
    {
        var equipData = curItem as InventoryEquipmentData;
        if (equipData.isWeared())
        {
            UpdateDisplayAtWeared(true);
        }
    }
}
