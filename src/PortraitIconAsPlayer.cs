/*
 * Builds and refreshes a portrait icon for a creature, monster, inventory item, user or gene,
 * extending PortraitIconAsPlayerInven with overlays such as the inventory-mode frame, name group,
 * illustration background, HP/MP bars and a precondition marker. Each UpdateDisplay overload first
 * puts these overlays into a known state and then hands the data to the matching base-class
 * overload, and a null argument falls back to the parameterless reset. The flags isInvenMode,
 * isNameGroup and isIllustBG are remembered between calls, so a mode set once is re-applied by
 * every later data refresh until the reset overload or another setter changes it. Click and press
 * handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;

/// <summary>
/// 생물 초상화 부품
/// </summary>
public class PortraitIconAsPlayer : PortraitIconAsPlayerInven {
    #region Serialize value

    //일러스트 이미지
    [SerializeField]
    private UITexture textureIlust;

    //인벤토리 모드시 표시되는 정보 on/off
    [SerializeField]
    private SpriteOnOff uiInvenModeOnOff;

    //이름 표시 정보
    [SerializeField]
    private GameObject uiNameGroup;

    //일러스트 배경 그림
    [SerializeField]
    private GameObject uiIllustBG;

    //출전되지 않은 유닛 아이콘
    [SerializeField]
    private GameObject uiOutOfActionIcon;

    //유닛 없을 경우 아이콘
    [SerializeField]
    private UISprite uiEmptyIcon;

    [SerializeField]
    private UISlider uiDimensionHP;

    [SerializeField]
    private UISlider uiDimensionMP;

    [SerializeField]
    private GameObject uiDimensionBackgroundOnOff;

    [SerializeField]
    private UISprite uiPreconditionSetItem;

    [SerializeField]
    private Color uiPreconditionSameColor;

	[SerializeField]
	private GameObject uiButtonOffGo;

	[SerializeField]
	private GameObject uiButtonLockGo;

    [SerializeField]
    private GameObject uiGeneSelect;

    [SerializeField]
    private GameObject uiSelect;

    [SerializeField]
    private GameObject uiSkillMax;

    [SerializeField]
    private UILabel eventLabel;
    [SerializeField]
    private UILabel limitedLabel;
    [SerializeField]
    private UILabel saleLabel;
    [SerializeField]
    private UILabel newLabel;

    #endregion Serialize value

    #region define value
    /// <summary>
    /// Set only by UpdateDisplay(GameUserInfo); every other overload clears it to null, so a
    /// non-null value means the icon was last filled from a user.
    /// </summary>
    private GameUserInfo _gameUserInfo = null;

    /// <summary>
    /// These flags hold the last requested state so each refresh can re-apply it; the matching
    /// setters also compare against them to skip redundant SetActive calls.
    /// </summary>
    private bool isInvenMode = false;       //인벤토리 모드인지 여부
    private bool isNameGroup = false;       //이름 부가정보 표시 여부
    private bool isOutOfAction = false;     //출전 불가 아이콘 표시 여부

    /// <summary>
    /// Collider geometry applied by UpdateDisplayAtInvenMode: a 138x138 square centered at zero
    /// outside inventory mode, and a taller 164.58x219.5 box shifted down by 28.3 in inventory
    /// mode.
    /// </summary>
    private Vector3 notNameGroupBoxColliderPosition = Vector3.zero;
    private Vector3 notNameGroupBoxColliderSize = new Vector3(138.0f, 138.0f);
    private Vector3 nameGroupBoxColliderPosition = new Vector3(0.0f, -28.3f);
    private Vector3 nameGroupBoxColliderSize = new Vector3(164.58f, 219.5f);
    /// <summary>
    /// Starts true, unlike the other flags, so the illustration background shows until a caller
    /// turns it off.
    /// </summary>
    private bool isIllustBG = true;

    #endregion

    public GameUserInfo gameUserInfo
	{
		get { return _gameUserInfo; }
	}

    #region UnityEvent

    /// <summary>
    /// Label texts are looked up once here; uiRebirthTitle is declared in the base class.
    /// </summary>
    void Awake() {
        uiRebirthTitle.text = StringTableManager.GetString(UIText.CommonRebirth);
        eventLabel.text = StringTableManager.GetString(UIText.EventCoinButtonTitle);
        limitedLabel.text = StringTableManager.GetString(UIText.PortraitLimited);
        saleLabel.text = StringTableManager.GetString(UIText.PortraitSale);
        newLabel.text = StringTableManager.GetString(UIText.PortraitNew);
    }

    /// <summary>
    /// Handlers are added on every enable and removed on every disable; without the paired removal,
    /// re-enabling would register them again and each click would fire twice.
    /// </summary>
    void OnEnable() {
		if(gameObject != null) {
			UIEventListener.Get(gameObject).onClick += OnSelectIcon;
			UIEventListener.Get(gameObject).onPress += OnSelectLongTab;
		}
    }

    void OnDisable() {
        if(gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
            UIEventListener.Get(gameObject).onPress -= OnSelectLongTab;
        }
		// Hides the off and lock buttons so they are not still showing the next time the icon is
		// enabled.
		UdpateLockOffButton(false);
	}

    void Start() {
    }

    void OnDestroy() {
    }

    #endregion

    #region override

    /// <summary>
    /// Resets to an empty icon; because the setters store what they are given, this also rewrites
    /// the remembered flags to inventory mode off, name group off and illustration background on.
    /// </summary>
    public override void UpdateDisplay() {
        _gameUserInfo = null;
        UpdateDisplayAtInvenMode(false);
        UpdateDisplayAtNameGroup(false);
        UpdateDisplayAtIllustBG(true);
        UpdateDimensionStat(false);
        UpdateDisplayAtCombat(false);
        UpdateDisplayAtImpossible(false);

        base.UpdateDisplay();
    }

    /// <summary>
    /// Re-applies the remembered modes, hides the HP/MP bars, precondition marker and gene overlay,
    /// then lets the base draw the item.
    /// </summary>
    public override void UpdateDisplay(InventoryDataBase item) {
        if(item == null) {
            UpdateDisplay();
            return;
        }

        _gameUserInfo = null;
        UpdateDisplayAtInvenMode(isInvenMode);
        UpdateDisplayAtNameGroup(isNameGroup);
        UpdateDisplayAtIllustBG(isIllustBG);
        UpdateDimensionStat(false);
        UpdateDisplayAtCombat(false);
        UpdateDisplayAtImpossible(isImpossibleSelected);
        HideGene();
        base.UpdateDisplay(item);
    }

    /// <summary>
    /// Differs from the item and monster paths by calling UpdateGene instead of HideGene, and
    /// points the empty-slot sprite at "Icon_Empty_01" in the player icon atlas before the base
    /// draws.
    /// </summary>
    public override void UpdateDisplay(CreatureData data, int level = 1) {
        if(data == null) {
            UpdateDisplay();
            return;
        }

        _gameUserInfo = null;
        UpdateDisplayAtInvenMode(isInvenMode);
        UpdateDisplayAtNameGroup(isNameGroup);
        UpdateDisplayAtIllustBG(isIllustBG);
        UpdateDimensionStat(false);
        UpdateDisplayAtCombat(false);
        UpdateDisplayAtImpossible(isImpossibleSelected);
        UpdateGene();

		string spriteName = "Icon_Empty_01";
		uiEmptyIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
		uiEmptyIcon.spriteName = spriteName;
        base.UpdateDisplay(data, level);
    }

    public override void UpdateDisplay(MonsterData data) {
        if(data == null) {
            UpdateDisplay();
            return;
        }

        _gameUserInfo = null;
        UpdateDisplayAtInvenMode(isInvenMode);
        UpdateDisplayAtNameGroup(isNameGroup);
        UpdateDisplayAtIllustBG(isIllustBG);
        UpdateDimensionStat(false);
        UpdateDisplayAtCombat(false);
        UpdateDisplayAtImpossible(isImpossibleSelected);
        HideGene();
        base.UpdateDisplay(data);
    }

    /// <summary>
    /// Clears the previous creature first so a user without a first creature does not keep showing
    /// the old one; in that case only the base empty state is drawn, although _gameUserInfo still
    /// keeps the user.
    /// </summary>
    public override void UpdateDisplay(GameUserInfo data)
	{
        if (data == null) {
            UpdateDisplay();
            return;
        }

        invenCreatureData = null;
        creatureData = null;

        _gameUserInfo = data;
		UpdateDimensionStat(false);
        
        if (data.firstCreatureData != null) {
            invenCreatureData = data.firstCreatureData;
            creatureData = CreatureDataManager.GetData(data.firstCreatureData.dataId);
            UpdateDisplayAtLevel(data.firstCreatureData.level);
            UpdateDisplayAtGrade(data.firstCreatureData.grade);
            UpdateDisplayAtCreatureData();
            UpdateDisplayAtInvenMode(isInvenMode);
            UpdateDisplayAtNameGroup(isNameGroup);
            UpdateDisplayAtIllustBG(isIllustBG);
            UpdateDisplayAtCombat(false);
            UpdateDisplayAtImpossible(isImpossibleSelected);
            UpdateDisplayAtSoulGear(data.firstCreatureData);
			HideGene();
			base.UpdateDisplay(data);
        }
        else {
            base.UpdateDisplay();
        }
    }


    /// <summary>
    /// Looks up the creature by geneID and hides grade and level; the illustration sprite is
    /// assigned after the base draws so the creatureIcon sprite from the player icon atlas is the
    /// one left on screen.
    /// </summary>
    public override void UpdateDisplay(GeneData data, bool isShowCount, bool isShowGuage) {
        if(data == null) {
            UpdateDisplay();
            return;
        }

        invenCreatureData = null;
        creatureData = CreatureDataManager.GetData(data.geneID);

        _gameUserInfo = null;

        uiGrades.gameObject.SetActive(false);
        uiLevel.gameObject.SetActive(false);
        UpdateDisplayAtInvenMode(isInvenMode);
        UpdateDisplayAtNameGroup(isNameGroup);
        UpdateDisplayAtIllustBG(isIllustBG);
        UpdateDimensionStat(false);
        UpdateDisplayAtCombat(false);
        UpdateDisplayAtImpossible(isImpossibleSelected);

        base.UpdateDisplay(creatureData);

        HideGeneCount(isShowCount);
        GeneMode(false);

        var spriteName = creatureData.creatureIcon;
        var atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        uiCreatureIlust.atlas = atlas;
        uiCreatureIlust.spriteName = spriteName;
    }

    /// <summary>
    /// True switches the gene parent to its gauge state (On), false to Off.
    /// </summary>
    public void GeneMode(bool isGuage) {

        if(isGuage) {
            uiGeneParentMode.state = ButtonState.On;
        }
        else {
            uiGeneParentMode.state = ButtonState.Off;
        }
    }

    public void HideGeneCount(bool active) {
        for(int i = 0; i < uiGeneCount.Length; i++) {
            uiGeneCount[i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Makes the gene parent visible and writes the same formatted count into every count label;
    /// whether those labels show is set by HideGeneCount, where true shows them.
    /// </summary>
    public void SetGeneCount(int count) {
        if(uiGeneParentMode != null) {
            uiGeneParentMode.gameObject.SetActive(true);
        }

        for(int i = 0; i < uiGeneCount.Length; i++) {
            uiGeneCount[i].text = string.Format(StringTableManager.GetString(UIText.StatInteger), count);
        }
    }

    /// <summary>
    /// Returns false only when the owned creature already has every skill at max level, showing the
    /// black cover and skill-max mark instead of any highlight. Otherwise an owned creature hides
    /// the impossible icon and gene parent, while an unowned one shows both with the parent set On.
    /// Example: owned, not maxed, selected true gives the gene-select highlight, hides the
    /// dimension background and returns true.
    /// </summary>
    public bool UpdateGeneSelect(bool selected) {
        bool isMax = false;
        bool isAlreadyCreature = false;

        if(creatureData != null && creatureData.creatureId != 0) {
            InventoryCreatureData creature = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
            if(creature != null) {
                isAlreadyCreature = true;
                isMax = creature.IsAllSkillLevelMax();
            }
            else if(creatureData.creatureId == 1114241 || creatureData.creatureId == 1179681 || creatureData.creatureId == 1114705 || creatureData.creatureId == 1245201) {
                isAlreadyCreature = true;
                isMax = false;
            }
        }

        // Start from the unselected look, then switch parts on below as the case requires.
        uiGeneSelect.SetActive(false);
        uiDimensionBackgroundOnOff.SetActive(true);

        if(isMax) {
            uiBlack.SetActive(true);
            uiSkillMax.SetActive(true);
            uiGeneParentMode.gameObject.SetActive(false);
        }
        else {
            uiBlack.SetActive(false);
            uiSkillMax.SetActive(false);

            if(isAlreadyCreature) {
                uiImpossibleIcon.SetActive(false);
                uiGeneParentMode.gameObject.SetActive(false);
            }
            else {
                uiImpossibleIcon.SetActive(true);
                uiGeneParentMode.gameObject.SetActive(true);
                uiGeneParentMode.state = ButtonState.On;
            }
            if(selected) {
                uiGeneSelect.SetActive(true);
                uiDimensionBackgroundOnOff.SetActive(false);
            }
        }

        // The plain selection mark and numbering group are hidden in every case; gene selection
        // uses uiGeneSelect instead.
        uiSelect.SetActive(false);
        uiSelectNumberingGroup.SetActive(false);

        if(isMax) {
            return false;
        }

        return true;
    }

    #endregion

    #region Management UI data

    /// <summary>
    /// Needs creatureData to be non-null. The job type comes from the numbering info of creatureId,
    /// and the job background uses JobType.None when there is no inventory entry, so unowned
    /// creatures get the neutral color.
    /// </summary>
    protected override void UpdateDisplayAtCreatureData() {
        //reserve icon
        ReserveUpdateIcon();

        //name
        uiName.text = Global.IsValidValue(creatureData.name) ? creatureData.name : string.Empty;

        //title
        uiTitle.text = Global.IsValidValue(creatureData.title) ? creatureData.title : string.Empty;

        //jobtype
        GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(creatureData.creatureId);
        uiJobType.spriteName = SpriteManager.GetJobType(numberingInfo.jobType);

        //job별 배경 컬러
        if(uiJobTypeBackground != null) {
            if(invenCreatureData == null) {
                uiJobTypeBackground.color = ResourceManager.GetJobTypeColor(JobType.None);
            }
            else {
                uiJobTypeBackground.color = ResourceManager.GetJobTypeColor(numberingInfo.jobType);
            }
        }
    }

    private void ReserveUpdateIcon() {
        UpdateIconAtCreatureData();
    }

    //icon
    private void UpdateIconAtCreatureData() {
        // When the atlas type comes back Common the method returns early, leaving the previous
        // sprite and the texture/sprite visibility as they were.
        string spriteName = SpriteManager.CreatureSpriteName(invenCreatureData, creatureData, 5);

        //각성기 상용처 위한 각성형 여부 체크
        AtlasType atlasType = AtlasManager.CreatureAtalsType(creatureData.creatureId);
        
        if(atlasType == AtlasType.Common)
        {
            return;
        }
        uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(atlasType, spriteName);
        uiCreatureIlust.spriteName = spriteName;

        //texture 비활성화, 스프라이트 활성화
        textureIlust.gameObject.SetActive(false);
        uiCreatureIlust.gameObject.SetActive(true);
    }

    /// <summary>
    /// update display at level
    /// </summary>
    /// <param name="level"></param>
    public override void UpdateDisplayAtLevel(int level) {
        // Formats the level through the LvPlusValue string template.
        uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
    }

    //inventory mode
    public void UpdateDisplayAtInvenMode(bool isInven) {
        // The collider is resized on every call, even when the mode is unchanged, so the hit area
        // always matches the requested mode.
        if(gameObject != null)
        {
            BoxCollider boxCollider = GetComponent<BoxCollider>();
            if(boxCollider != null)
            {
                if (isInven)
                {
                    boxCollider.center = this.nameGroupBoxColliderPosition;
                    boxCollider.size = this.nameGroupBoxColliderSize;
                }
                else
                {
                    boxCollider.center = this.notNameGroupBoxColliderPosition;
                    boxCollider.size = this.notNameGroupBoxColliderSize;
                }
            }
        }

        // Same mode as stored: only re-sync the on/off sprite if it drifted from the flag;
        // otherwise store the new mode and apply it, so both paths end with the sprite matching
        // isInven.
        if(isInvenMode == isInven) {
            if(isInvenMode == true && uiInvenModeOnOff.state == ButtonState.On) {
                return;
            }
            else if(isInvenMode == false && uiInvenModeOnOff.state == ButtonState.Off) {
                return;
            }

            if(isInvenMode == true) {
                uiInvenModeOnOff.state = ButtonState.On;
            }
            else {
                uiInvenModeOnOff.state = ButtonState.Off;
            }
            return;
        }
        isInvenMode = isInven;

        if(isInven == true) {
            uiInvenModeOnOff.state = ButtonState.On;
        }
        else {
            uiInvenModeOnOff.state = ButtonState.Off;
        }
    }

    //show name group
    public void UpdateDisplayAtNameGroup(bool isShow) {
        // Skips only when both the stored flag and the object's actual active state already match,
        // so an object toggled elsewhere is still corrected.
        if(isNameGroup == isShow && uiNameGroup.activeSelf == isNameGroup) {
            return;
        }
        isNameGroup = isShow;
        uiNameGroup.SetActive(isNameGroup);
    }

    //show illust group
    public void UpdateDisplayAtIllustBG(bool isShow) {
        if(isIllustBG == isShow && uiIllustBG.activeSelf == isIllustBG) {
            return;
        }
        isIllustBG = isShow;
        uiIllustBG.SetActive(isIllustBG);
    }

    //update display at out of actioned
    public void UpdateDisplayAtOutOfAction(bool isShow) {
        // None of the UpdateDisplay overloads call this, so the out-of-action icon keeps its state
        // across refreshes until set again.
        if(isOutOfAction == isShow && uiOutOfActionIcon.activeSelf == isOutOfAction) {
            return;
        }
        isOutOfAction = isShow;
        uiOutOfActionIcon.SetActive(isOutOfAction);
    }

    public override void HideOtherInfo(bool isShopProduct) {
        // The new marker is hidden for shop products and shown otherwise.
        uiNew.SetActive(!isShopProduct);
    }

    /// <summary>
    /// When shown, reads invenCreatureData, so a creature must be loaded first. Zero HP empties
    /// both bars whatever MP is, -1 means full (1.0), and any other value is a ratio of the
    /// original maximum: dimensionHp 250 with originalMaxHP 1000 gives 0.25. The dimension
    /// background is shown exactly when the bars are hidden.
    /// </summary>
    public void UpdateDimensionStat(bool isShowHPMP) {
        uiDimensionHP.transform.parent.gameObject.SetActive(isShowHPMP);

        if(isShowHPMP == true) {

            float hpValue = 0.0f;
            float mpValue = 0.0f;

            if(invenCreatureData.dimensionHp == 0) {
                hpValue = 0.0f;
                mpValue = 0.0f;
            }
            else {
                //체력을 설정하고
                hpValue = invenCreatureData.dimensionHp == -1 ? 1.0f : (float)invenCreatureData.dimensionHp / (float)invenCreatureData.originalMaxHP;

                //마나를 설정
                if(invenCreatureData.dimensionMp == 0) {
                    mpValue = 0.0f;
                }
                else {
                    mpValue = invenCreatureData.dimensionMp == -1 ? 1.0f : (float)invenCreatureData.dimensionMp / (float)invenCreatureData.originalMaxMP;
                }
            }
            //계산된 값을 적용
            uiDimensionHP.value = hpValue;
            uiDimensionMP.value = mpValue;

            uiDimensionBackgroundOnOff.gameObject.SetActive(false);
        }
        else {
            uiDimensionBackgroundOnOff.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the default level of 1, then forces inventory mode and name group on, which also stores
    /// them for later refreshes, and finally hides grade, level, gene parent and dimension
    /// background.
    /// </summary>
    public void UpdateDisplayAtNameGroup(CreatureData creature, bool impossible) {
        UpdateDisplay(creature);
        UpdateDisplayAtCreatureData();
        UpdateDisplayAtInvenMode(true);
        UpdateDisplayAtNameGroup(true);
        UpdateDisplayAtImpossible(impossible);
        if(uiGrades != null) {
            uiGrades.gameObject.SetActive(false);
        }
        if(uiLevel != null) {
            uiLevel.gameObject.SetActive(false);
        }
        if(uiGeneParentMode != null) {
            uiGeneParentMode.gameObject.SetActive(false);
        }
        if(uiDimensionBackgroundOnOff != null) {
            uiDimensionBackgroundOnOff.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when no marker is assigned. The sprite name is set even when hiding, with an
    /// empty default, and the same-combat color replaces white only when isSameCombat is true.
    /// </summary>
    public void UpdateDisplayAtCombat(bool isShow, string conditionSpriteName = "", bool isSameCombat = false) {
        if(uiPreconditionSetItem == null) {
            return;
        }
        uiPreconditionSetItem.spriteName = conditionSpriteName;

        uiPreconditionSetItem.transform.parent.gameObject.SetActive(isShow);

        if(isSameCombat) {
            uiPreconditionSetItem.color = uiPreconditionSameColor;
        }
        else {
            uiPreconditionSetItem.color = Color.white;
        }
    }

	public void UpdateGuildMemberAttendance(bool IsAttendance)
	{
		if(uiButtonOffGo != null) {
			// The off button is shown for members who are not attending.
			uiButtonOffGo.SetActive(!IsAttendance);
		}
	}

	/// <summary>
	/// The off and lock buttons are always set together; OnDisable calls this with false.
	/// </summary>
	public void UdpateLockOffButton(bool isActive)
	{
		if(uiButtonOffGo != null) {
			uiButtonOffGo.SetActive(isActive);
		}
		if(uiButtonLockGo != null) {
			uiButtonLockGo.SetActive(isActive);
		}
	}
    
	public void UpdateSeletedItem(bool IsActive)
	{
		if(uiButtonOffGo != null) {
			// Drives the same off button as attendance but with direct polarity, so the last
			// caller decides its state.
			uiButtonOffGo.SetActive(IsActive);
		}
	}
    #endregion

}
