/*
 * Renders a creature portrait with level, name, title, grade, job and combat type sprites,
 * illustration and overlay markers. The data can come from an owned inventory creature, a creature
 * definition or a monster definition. Each overload that receives data calls the base version
 * first, then stores creatureData, and invenCreatureData only for the inventory source, because
 * every later helper reads these fields. Overlay state lives in bool fields mirrored onto
 * GameObjects. Most setters return early when the field already matches the object's activeSelf.
 * UpdateDisplayAtStateInit reapplies the stored flags after a data change, and
 * UpdateDisplayAtImpssibleFlag rebuilds the impossible marker from a flag set.
 */
using UnityEngine;

public class PortraitIconAsPlayerInven : PortraitIconBase
{
    [SerializeField]
    private UISprite uiSilhouette;

    [SerializeField]
    protected UILabel uiLevel;
    [SerializeField]
    protected UILabel uiName;
    [SerializeField]
    protected UILabel uiTitle;
    [SerializeField]
    protected GradesGroupGUI uiGrades;

    [SerializeField]
    protected UISprite uiJobType;
    [SerializeField]
    protected UISprite uiCombatType;
	
	[SerializeField]
	protected UISprite uiJobTypeBackground;		// 배경 색

    [SerializeField]
    protected SpriteOnOff uiHideStat;

    [SerializeField]
    protected GameObject uiSelectIcon;
    [SerializeField]
    protected GameObject uiSelectIconInOff;
    [SerializeField]
    protected GameObject uiSelectNumberingGroup;
    [SerializeField]
    protected UILabel uiSelectNumbering;

    [SerializeField]
    protected GameObject uiImpossibleIcon;

    [SerializeField]
    protected GameObject uiJoinAttackTeam;

    [SerializeField]
    protected SpriteOnOff uiJoinExpeditionTeam;

    [SerializeField]
    protected GameObject uiPossibleRebirth;
    [SerializeField]
    private GameObject uiRebirthEffect;

    [SerializeField]
    private GameObject uiNotExist;

    [SerializeField]
    protected GameObject uiBlack;

    [SerializeField]
    protected SpriteOnOff uiGeneParentMode;
    [SerializeField]
    protected UISlider uiGeneGauge;
    [SerializeField]
    protected UILabel  uiGeneName;
    [SerializeField]
    protected UILabel[] uiGeneCount = null;
    [SerializeField]
    protected UILabel uiRebirthTitle;

    [SerializeField]
    protected TypesOnOff uiDecoFrames;
    [SerializeField]
    protected GameObject[] soulGearIcons;
    
    [HideInInspector]
    public InventoryCreatureData invenCreatureData = null;        // 아이콘 생성 Inventory 의 DB 데이터
    [HideInInspector]
    public CreatureData creatureData = null;

    /// <summary>
    /// Cached overlay states. Each setter compares its flag with the matching object's activeSelf
    /// so a repeated call with the same value does no SetActive work.
    /// </summary>
    protected bool isAttackTeam = false;
    protected bool isExpeditionTeam = false;
    private bool isStatHide = false;
    private bool isFullAsAttackTeam = false;
    private bool isRebirth = false;
    private bool isGene = false;
    
    /// <summary>
    /// These two labels do not depend on the shown creature, so they are filled once from the
    /// string table.
    /// </summary>
    void Awake()
    {
        uiGeneName.text = StringTableManager.GetString(UIText.GeneName);
        uiRebirthTitle.text = StringTableManager.GetString(UIText.CommonRebirth);        
    }

    /// <summary>
    /// OnDisable removes the same handler, so a pooled icon that is enabled again does not collect
    /// duplicate click subscriptions.
    /// </summary>
    void OnEnable()
    {
        if (gameObject != null)
            UIEventListener.Get(gameObject).onClick += OnSelectIcon;
    }
    void OnDisable()
    {
        if (gameObject != null)
            UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
    }

    void Start()
    {

    }

    void OnDestroy()
    {
    }


    /// <summary>
    /// Empty-slot reset: passing false to each overlay setter also clears its cached flag, and a
    /// null soul gear selects the normal frame with both gear icons hidden.
    /// </summary>
    public override void UpdateDisplay()
    {
        base.UpdateDisplay();

        UpdateDisplayAtSelect(false);
        UpdateDisplayAtImpossible(false);
        UpdateDisplayAtAttackTeam(false);
        UpdateDisplayAtExpeditionTeam(false);
        UpdateDisplayAtPossibleRebirth(false);
        UpdateDisplayAtAttackTeamState(false);
        UpdateDisplayAtSoulGear(null);
    }

    /// <summary>
    /// A null item falls back to the empty-slot reset; otherwise the item is expected to be an
    /// InventoryCreatureData whose data gives creatureData and dataID.
    /// </summary>
    public override void UpdateDisplay(InventoryDataBase item)
    {
        if (item == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(item);
        
        invenCreatureData = item as InventoryCreatureData;
        creatureData = invenCreatureData.data;
        dataID = creatureData.creatureId; 

        // Reapplies the current hide state; it only touches the sprite if the sprite's state
        // disagrees with isStatHide.
        HideStatOnOff(isStatHide);     

        UpdateDisplayAtLevel(invenCreatureData.level);
        UpdateDisplayAtGrade(invenCreatureData.grade);

        // Overlay flags are reapplied before the creature data so the new portrait keeps
        // selection, team and rebirth markers.
        UpdateDisplayAtStateInit();
        UpdateDisplayAtCreatureData();
        UpdateDisplayAtSoulGear(invenCreatureData);
    }
    /// <summary>
    /// Shows an unowned definition at fixed values: level from GameRule.GetMaxLevelAsRebirth(4) and
    /// grade 5. invenCreatureData is cleared first so the helpers take their definition-based
    /// fallbacks.
    /// </summary>
    public override void UpdateDisplay(CreatureData data, int level = 1)
    {
        if (data == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(data, level);

        invenCreatureData = null;
        creatureData = data;

        dataID = creatureData.creatureId;
        HideStatOnOff(isStatHide);       

        UpdateDisplayAtCreatureData();
        UpdateDisplayAtLevel(GameRule.GetMaxLevelAsRebirth(4));
        UpdateDisplayAtGrade(5);
        // Only this overload refreshes the gene display.
        UpdateGene();

        UpdateDisplayAtStateInit();
        UpdateDisplayAtSoulGear(invenCreatureData);
    }

    /// <summary>
    /// Looks up the creature through the monster's creatureid and shows the monster's own level at
    /// grade 1. Unlike the other overloads, it leaves dataID and the cached overlay flags as they
    /// were.
    /// </summary>
    public override void UpdateDisplay(MonsterData data)
    {
        if (data == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(data);

        invenCreatureData = null;
        creatureData = CreatureDataManager.GetData(data.creatureid);

        HideStatOnOff(isStatHide);
        UpdateDisplayAtCreatureData();
        UpdateDisplayAtLevel(data.level);
        UpdateDisplayAtGrade(1);

        UpdateDisplayAtSoulGear(invenCreatureData);
    }
	
    /// <summary>
    /// Order matters: UpdateDisplayAtExist(false) clears isAttackTeam and isExpeditionTeam, and the
    /// next two calls then read those already-cleared fields. Impossible is applied before
    /// AttackTeamState because the black overlay is suppressed while impossible is set.
    /// </summary>
    protected void UpdateDisplayAtStateInit()
    {
        UpdateDisplayAtNew(false);
        UpdateDisplayAtSelect(isSelected);
        UpdateDisplayAtImpossible(isImpossibleSelected);
        UpdateDisplayAtExist(isExist);        
        UpdateDisplayAtAttackTeam(isAttackTeam);
        UpdateDisplayAtExpeditionTeam(isExpeditionTeam);
        UpdateDisplayAtPossibleRebirth(isRebirth);
        UpdateDisplayAtAttackTeamState(isFullAsAttackTeam);
    }

    // 속성, 잡 타입, 캐릭터 이미지 변경
    protected virtual void UpdateDisplayAtCreatureData()
    {
        ReserveUpdateIllust();

        // The numbering info supplies the job type; the combat type comes straight from
        // creatureData.
        GameRule.CreatureNumberingInfo info = GameRule.GetCreatureNumbering(creatureData.creatureId);

        if (uiJobTypeBackground != null)
        {
            if (invenCreatureData == null)            
                uiJobTypeBackground.color = ResourceManager.GetJobTypeColor(JobType.None);  // Initialize(CreateData) 경우를 대비해서
            else
                uiJobTypeBackground.color = ResourceManager.GetJobTypeColor((JobType)info.jobType);
        }

        uiJobType.spriteName = SpriteManager.GetJobType(info.jobType);
        uiCombatType.spriteName = SpriteManager.GetCombatType((CombatType)creatureData.combatType);
        uiName.text = creatureData.name;
        uiTitle.text = creatureData.title;
    }

    /// <summary>
    /// Forwards straight to the illustration update; nothing is deferred.
    /// </summary>
    private void ReserveUpdateIllust()
    {
        UpdateIllustAtCreatureData();
    }

    private void UpdateIllustAtCreatureData()
    {
        string spriteName = GetIllustSpriteName();
        UIAtlas illustAtals = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        UpdateIllustUIWithAtals(illustAtals, spriteName);
    }

    /// <summary>
    /// An owned creature uses its stored illustName; otherwise the name is built from creatureIcon
    /// with variant 1.
    /// </summary>
    private string GetIllustSpriteName()
    {
        return (invenCreatureData != null) ? (invenCreatureData.illustName) : (GameRule.GetCreatureIllustSpriteName(creatureData.creatureIcon, 1));
    }

    /// <summary>
    /// When the atlas lookup fails, both sprites are blanked so a recycled icon does not keep a
    /// previous creature's picture. The colour is reset to white only on success, and the
    /// silhouette is optional.
    /// </summary>
    private void UpdateIllustUIWithAtals(UIAtlas illustAtals, string spriteName)
    {
        if (illustAtals != null)
        {			
		
            uiCreatureIlust.atlas = illustAtals;
            uiCreatureIlust.spriteName = spriteName;
            uiCreatureIlust.color = Color.white;
            if (uiSilhouette != null)
            {
                uiSilhouette.atlas = illustAtals;
                uiSilhouette.spriteName = spriteName;
            }
        }
        else
        {            
            uiCreatureIlust.atlas = null;
            uiCreatureIlust.spriteName = string.Empty;
            if (uiSilhouette != null)
            {
                uiSilhouette.atlas = null;
                uiSilhouette.spriteName = string.Empty;
            }
        }
    }

    // 레벨 변경
    public override void UpdateDisplayAtLevel(int level)
    {
        // The level is inserted into a localized format string, so the prefix text comes from the
        // string table.
        uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);        
    }

    // 유전 개체 상태 변경
    protected override void UpdateGene()
    {
        if (GUIManager.instance.visitMode != VisitMode.None)
        {
            uiGeneParentMode.gameObject.SetActive(false);
            isGene = false;
            return;
        }
        
        GeneData geneData = GeneDataManager.instance.GetGeneData(creatureData.creatureId);
        if (geneData == null)
        {
            // Already hidden with no gene data: nothing to change.
            if (isGene == false && (uiGeneParentMode == null || uiGeneParentMode.gameObject.activeSelf == false)) 
                return;

            isGene = false;
            uiGeneParentMode.gameObject.SetActive(false);
        }
        else
        {
            // Ownership means any inventory item of the same creature id, not a specific instance.
            InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
            bool isHave = (invenData == null)? false : true;
            // A needCount that fails Global.IsValidValue is treated as 0; an unowned creature with
            // need 0 hides the group entirely.
            int needCount = (Global.IsInvalidValue(geneData.needCount)) ? (0) : (geneData.needCount);

            if (isHave == false && needCount == 0)
            {
                isGene = false;
                if (uiGeneParentMode != null)
                    uiGeneParentMode.gameObject.SetActive(false);
                return;
            }   
            
            // 게이지, 가진갯수, 필요갯수
            if(uiGeneGauge != null)
            {
                if(isHave == false)
                {
                    uiGeneGauge.gameObject.SetActive(true);
                    if (needCount == 0) // 유전 불가(소실) 캐릭 정보 표시
                    {
                        uiGeneGauge.value = 0f;
                    }
                    else
                        uiGeneGauge.value = (float)geneData.haveCount / (float)needCount;
                }
                else
                {
                    uiGeneGauge.gameObject.SetActive(false);
                }
            }

            string have_count_str = string.Format(StringTableManager.GetString(UIText.StatInteger), geneData.haveCount);
            string need_count_str = string.Format(StringTableManager.GetString(UIText.StatInteger), needCount);
            // Every assigned count label gets the same text; null entries are skipped.
            for (int i = 0; i < uiGeneCount.Length; ++i)
            {
                if (uiGeneCount[i] == null)
                    continue;
                
                if (isHave)
                {
                    uiGeneCount[i].text = have_count_str;
                }
                else
                {
                    uiGeneCount[i].text = string.Format("{0}/{1}", have_count_str, need_count_str);
                }
                uiGeneCount[i].gameObject.SetActive(true);
            }            

            if (uiGeneParentMode != null)
            {
                if (isHave)
                {
                    uiGeneParentMode.state = ButtonState.Off;
                }
                else
                {
                    uiGeneParentMode.state = ButtonState.On;
                }
                // The Off or On state above is still written even when the group was already
                // visible.
                if (isGene == true && uiGeneParentMode.gameObject.activeSelf == true)
                    return;

                isGene = true;
                uiGeneParentMode.gameObject.SetActive(true);
            }            
        }
    }

    /// <summary>
    /// Hides the gene group unconditionally, regardless of visit mode; it is a no-op when already
    /// hidden.
    /// </summary>
    public void HideGene()
    {
        if (isGene == false && uiGeneParentMode.gameObject.activeSelf == false)
            return;

        isGene = false;
        uiGeneParentMode.gameObject.SetActive(false);        
    }

    // 등급 변경
    public void UpdateDisplayAtGrade(int grade)
    {
        uiGrades.UpdateDisplay(grade);
    }

    // 캐릭터 선택 변경
    public override void UpdateDisplayAtSelect(bool selected)
    {
        // Skips only when the flag and the icon already agree; uiSelectIconInOff is an optional
        // second object mirrored to the same state.
        if(isSelected == selected && isSelected == uiSelectIcon.activeSelf)        
            return;

        isSelected = selected;
        uiSelectIcon.SetActive(isSelected);
        if(uiSelectIconInOff != null)
					uiSelectIconInOff.SetActive(isSelected);
			}

    // 캐릭터 선택 표시 번호와 표시
    public override void UpdateDisplayAtSelectWithNumber(bool selected, int number = 0)
    {
        // The early exit compares the label text with number.ToString(), so a new number is still
        // written while the selection stays the same. The number is also written when deselecting,
        // with its group hidden.
        if (isSelected == selected && uiSelectNumberingGroup.activeSelf == isSelected && uiSelectNumbering.text.Equals(number.ToString()))
            return;

        isSelected = selected;
        UpdateDisplayAtSelect(isSelected);
        uiSelectNumberingGroup.SetActive(isSelected);
        uiSelectNumbering.text = string.Format("{0}", number);
    }

    // 캐릭터 선택 불가 표시
    public override void UpdateDisplayAtImpossible(bool impossible)
    {
        // Always writes with no early exit, so the marker follows the latest call.
        isImpossibleSelected = impossible;
        uiImpossibleIcon.SetActive(isImpossibleSelected);
    }
	
	// 캐릭터 사용가능(생성가능) 표시
    public override void UpdateDisplayAtExist(bool exist)
    {
        // A creature that does not exist gets the neutral job colour and loses its attack and
        // expedition team markers, which also clears those cached flags.
        if (isExist == exist && uiNotExist.activeSelf == (isExist == false))
            return;

        isExist = exist;
        if (isExist == false)
        {
            if (uiJobTypeBackground != null)
                uiJobTypeBackground.color = ResourceManager.GetJobTypeColor(JobType.None);
            
            UpdateDisplayAtAttackTeam(false);            
            UpdateDisplayAtExpeditionTeam(false);
        }        

        if (uiNotExist != null)
        {
            if (isExist)
            {
                uiNotExist.SetActive(false);
            }
            else
            {
                uiNotExist.SetActive(true);                
            }
        }
    }
    
    /// <summary>
    /// The mapping is inverted: hidden stats use the Off sprite state and visible stats use On. It
    /// returns early only when both the flag and the sprite already match.
    /// </summary>
    public override void HideStatOnOff(bool isHide)
    {
        if (isStatHide == isHide)
        {
            if (isStatHide == true && uiHideStat.state == ButtonState.Off)
                return;
            if (isStatHide == false && uiHideStat.state == ButtonState.On)
                return;
        }

        isStatHide = isHide;
        if (isHide)
            uiHideStat.state = ButtonState.Off;
        else
            uiHideStat.state = ButtonState.On;
    }
    
    /// <summary>
    /// With no marker assigned, isAttackTeam is never updated and stays at its last value.
    /// </summary>
    public void UpdateDisplayAtAttackTeam(bool attackTeam)
    {
        if (uiJoinAttackTeam != null)
        {
            if(isAttackTeam == attackTeam && isAttackTeam == uiJoinAttackTeam.activeSelf)            
                return;

            isAttackTeam = attackTeam;
            uiJoinAttackTeam.SetActive(isAttackTeam);
        }
    }

    /// <summary>
    /// The isAttackTeam parameter shadows the field and only picks the sprite state (Off when also
    /// in the attack team). Because of the early exit, that state is rewritten only when the
    /// visibility changes. Visit mode always hides the marker.
    /// </summary>
    public void UpdateDisplayAtExpeditionTeam(bool expeditionTeam, bool isAttackTeam = false)
    {
        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            if (isExpeditionTeam == expeditionTeam && isExpeditionTeam == uiJoinExpeditionTeam.gameObject.activeSelf)
                return;

            isExpeditionTeam = expeditionTeam;
            uiJoinExpeditionTeam.gameObject.SetActive(isExpeditionTeam);
            
            if (isAttackTeam)
                uiJoinExpeditionTeam.state = ButtonState.Off;
            else
                uiJoinExpeditionTeam.state = ButtonState.On;
        }
        else
        {
            isExpeditionTeam = false;
            uiJoinExpeditionTeam.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// The effect object is switched only when the rebirth flag or marker changes, using isEffect
    /// from that call.
    /// </summary>
    public void UpdateDisplayAtPossibleRebirth(bool rebirth, bool isEffect = false)
    {
        if (isRebirth == rebirth && isRebirth == uiPossibleRebirth.gameObject.activeSelf)
            return;

        isRebirth = rebirth;
        uiPossibleRebirth.SetActive(rebirth);

        if (uiRebirthEffect != null)
            uiRebirthEffect.SetActive(isEffect);
    }

    /// <summary>
    /// While impossible is set, the early exit never applies, so each call re-hides the black
    /// overlay while still recording isFull.
    /// </summary>
    public void UpdateDisplayAtAttackTeamState(bool isFull) // 공격대 최대치
    {
        if (isFullAsAttackTeam == isFull && isFullAsAttackTeam == uiBlack.gameObject.activeSelf && isImpossibleSelected == false)
            return;

        isFullAsAttackTeam = isFull;
        
        // 선택불가와 함께 사용하지 않는다.
        if (isImpossibleSelected)
        {
            uiBlack.gameObject.SetActive(false);
            return;
        }

        uiBlack.SetActive(isFull);
    }

    /// <summary>
    /// Values are indices into uiDecoFrames, so their order must match the frame objects.
    /// </summary>
    private enum FrameState
    {
        Normal,
        SoulGearSetEffect,
    }
    /// <summary>
    /// The set-effect frame appears only when both active gear parts share one valid set group. For
    /// example, groups 7 and 7 give count 2 and the set frame. Groups 7 and 8, or a missing part,
    /// give count 1 and the normal frame.
    /// </summary>
    protected virtual void UpdateDisplayAtSoulGear(InventoryCreatureData invenCreature)
    {
        if (invenCreature == null)
        {
            uiDecoFrames.OnOnlyAtIndex((int)FrameState.Normal);

            for (int i = 0; i < soulGearIcons.Length; ++i)
            {
                soulGearIcons[i].SetActive(false);
            }

            return;
        }

        int setGroupId = -1;
        int setGroupCount = 0;
        // Parts are requested as 1 and 2; soulGearIcons needs at least two entries.
        for (int i = 0; i < 2; ++i) // 소울기어는 2조각
        {
            InventorySoulGearData sgData = invenCreature.GetActiveSoulGear((SoulGearParts)(byte)(i + 1));
            if (sgData == null)
            {
                soulGearIcons[i].SetActive(false);
                continue;
            }
            else
            {
                soulGearIcons[i].SetActive(true);
            }

            // While setGroupId fails Global.IsValidValue, the first part with a valid group claims
            // it; after that, a part counts only if its group matches.
            if (Global.IsValidValue(setGroupId))
            {                
                // 셋트 세력 그룹이 같으면
                if (setGroupId == sgData.data.setgroupid)
                {
                    setGroupCount++;
                }
            }
            else
            {                
                // 셋트 세력 그룹이 있으면
                if (Global.IsValidValue(sgData.data.setgroupid) == true)
                {
                    setGroupId = sgData.data.setgroupid;
                    setGroupCount++;
                }
            }            
        }

        if (setGroupCount == 2)
        {
            uiDecoFrames.OnOnlyAtIndex((int)FrameState.SoulGearSetEffect);
        }
        else
        {
            uiDecoFrames.OnOnlyAtIndex((int)FrameState.Normal);
        }
    }

    /// <summary>
    /// The silhouette shares the illustration's atlas, so it is cleared as well.
    /// </summary>
    public override void ClearIllust()
    {
        base.ClearIllust();

        if (uiSilhouette != null)
            uiSilhouette.atlas = null;
    }

    /// <summary>
    /// The marker is cleared first and each matching flag can only turn it on, so any failing check
    /// wins. The checks read invenCreatureData, so this expects an inventory creature to be shown.
    /// </summary>
    public override void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag)
    {
        UpdateDisplayAtImpossible(false);

        // 해당 캐릭은 성장  불가
        if (UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.CreatureGradeUp))        
            ImpossibleSelectedAsGradeUp();

        // 공격대 혹은 주둔대에 참여하고 있다.
        if (UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.CreatureJoinTeam))        
            ImpossibleSelectedAsJoinTeam();
        
        // 해당 캐릭은 레벨높음
        if (UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.CreatureLevelUp))        
            ImpossibleSelectedAsLevelUp();

        // 해당 캐릭은 잠재력 키울수 없음
        if (UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.CreaturePotentialLack))        
            ImpossibleSelectedAsPotential();

        // 해당 캐릭은 환생 불가
        if (UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.CreatureRebirth))        
            ImpossibleSelectedAsRebirth();
    }

    /// <summary>
    /// Marks impossible while the creature belongs to either team.
    /// </summary>
    private void ImpossibleSelectedAsJoinTeam()
    {
        // 진형 등록중
        if (invenCreatureData.IsAttackTeam() || invenCreatureData.IsExpeditionTeam())
            UpdateDisplayAtImpossible(true);
    }

    /// <summary>
    /// The error text from the rule check is not shown here; only the boolean result is used.
    /// </summary>
    private void ImpossibleSelectedAsGradeUp()
    {
        string strError = string.Empty;
        if (GameRule.CanCreatureUpgrade(invenCreatureData.instanceId, false, out strError) == false)
            UpdateDisplayAtImpossible(true);
    }
    
    /// <summary>
    /// The level flag changes nothing on this icon.
    /// </summary>
    private void ImpossibleSelectedAsLevelUp()
    {
    }
    
    /// <summary>
    /// Grades below 3 are marked impossible; for example, grade 2 is blocked and grade 3 is not.
    /// </summary>
    private void ImpossibleSelectedAsPotential()
    {
        if (invenCreatureData.grade < 3)
            UpdateDisplayAtImpossible(true);
    }
    
    private void ImpossibleSelectedAsRebirth()
    {
        string strError = string.Empty;
        if (GameRule.CanRebirthCreature(invenCreatureData.instanceId, false, out strError) == false)
            UpdateDisplayAtImpossible(true);
    }
}
