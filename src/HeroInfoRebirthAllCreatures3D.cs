/*
 * Shows a creature's five rebirth stages as 3D models side by side. For a selected stage it also
 * shows the grade, the maximum level, the equipment grade, and either skill icons or a friendship
 * reward sprite. UpdateDisplay rebuilds the models through CreateResources and picks a starting
 * stage. Tapping a model's collider calls ShowInfoAsGrade for that stage, and dragging rotates the
 * model's parent. The fields currentGrade and targetCreature are read later by the info button and
 * skill popup handlers. Models are destroyed before each rebuild and on disable, close and
 * destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroInfoRebirthAllCreatures3D : WindowGUI
{
    /// <summary>
    /// Raised by the info button with the creature, the creature ID of the selected rebirth stage,
    /// and that stage index (0 to 4).
    /// </summary>
    public delegate void OnCreatureClickHandler(InventoryCreatureData targetCreature, int rebirthCreaturenID, int rebirthCount);
    public event OnCreatureClickHandler OnCreatureClickEvent;
    public delegate void OnCloseHandler();
    public event OnCloseHandler OnCloseEvent;
    [SerializeField]
    UILabel uiCreatureName = null;
    [SerializeField]
    UIButton uiCloseButton = null;
    [SerializeField]
    GameObject[] uiPrefabParents = new GameObject[5];
    [SerializeField]
    GameObject[] uiPrefabBoxCollider = new GameObject[5];
    /// <summary>
    /// Filled by CreateResources; null entries mean no model and are skipped by DestoryResources
    /// and ShowCreature.
    /// </summary>
    GameObject[] uiPrefabs = new GameObject[5];
    [SerializeField]
    GameObject[] uiStatGroups;
    [SerializeField]
    GradesGroupGUI uiGrade;
    [SerializeField]
    UILabel uiLevel;
    [SerializeField]
    GradesGroupGUI uiEquipGrades;
    [SerializeField]
    SpriteOnOff uiSkillorFriend;
    [SerializeField]
    GameObject uiSkillIconParent;
    /// <summary>
    /// Both icons are created on the first CreateResources, reused across later UpdateDisplay
    /// calls, and destroyed only in OnDestroy.
    /// </summary>
    CreatureSkillIcon[] uiSkillIcons = new CreatureSkillIcon[2];
    [SerializeField]
    UISprite uiFriendSprite;
    [SerializeField]
    UILabel uiFriendNameTooltip;
    [SerializeField]
    UIButton uiInfoButton;
    [SerializeField]
    UILabel uiLevelTitle ;
    [SerializeField]
    UILabel uiPotentialTitle;
    [SerializeField]
    UILabel uiEquipSlotTitle;
    [SerializeField]
    UILabel uiGetSkillTitle;
    [SerializeField]
    UILabel uFriendlyTitle;

    /// <summary>
    /// The selected grade is 1-based, as passed to ShowInfoAsGrade, and stays -1 until a grade is
    /// first shown.
    /// </summary>
    int currentGrade = -1;
    InventoryCreatureData targetCreature;
    /// <summary>
    /// When two skill icons are shown, the first sits at -x and the second at +x.
    /// </summary>
    public Vector2 gapPositionSkillIcon = new Vector2(80f, 0f);

    protected override void Awake()
    {
        // closeButton
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;

        // The click and drag handlers find the stage by searching this array for the sender, so a
        // collider's index decides which stage it acts on.
        for (int i = 0; i < uiPrefabBoxCollider.Length; i++)
        {
            UIEventListener.Get(uiPrefabBoxCollider[i]).onClick += OnClickCreature;
            UIEventListener.Get(uiPrefabBoxCollider[i]).onDrag += OnDragCreature;
        }

        UIEventListener.Get(uiInfoButton.gameObject).onClick += OnInfoPressed;
        UIEventListener.Get(uiFriendSprite.gameObject).onClick += OnFriendSpritePressed;

        uiLevelTitle.text = StringTableManager.GetString(UIText.RebirthMaxLevelTitle);
        uiPotentialTitle.text = StringTableManager.GetString(UIText.CommonPotential);
        uiEquipSlotTitle.text = StringTableManager.GetString(UIText.RebirthEquipSlotTitle);
        uiGetSkillTitle.text = StringTableManager.GetString(UIText.RebirthGetSkillTitle);
        uFriendlyTitle.text = StringTableManager.GetString(UIText.CommonFriendly);
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
        // Models are released whenever the window is hidden, so UpdateDisplay must run again
        // before they show.
        DestoryResources();
        if( uiFriendNameTooltip != null)
        {
            uiFriendNameTooltip.gameObject.SetActive(false);
        }
    }

    protected override void Start()
    {
        uiFriendNameTooltip.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }

        for (int i = 0; i < uiPrefabBoxCollider.Length; i++)
        {
            if (uiPrefabBoxCollider[i] != null)
            {
                UIEventListener.Get(uiPrefabBoxCollider[i]).onClick -= OnClickCreature;
                UIEventListener.Get(uiPrefabBoxCollider[i]).onDrag -= OnDragCreature;
            }
        }

        if ( uiInfoButton != null)
        {
            UIEventListener.Get(uiInfoButton.gameObject).onClick -= OnInfoPressed;
        }
        
        if(uiFriendSprite != null)
        {
            UIEventListener.Get(uiFriendSprite.gameObject).onClick -= OnFriendSpritePressed;
        }

        DestoryResources();

        for (int i = 0; i < uiSkillIcons.Length; i++)
        {
            if( uiSkillIcons[i] != null)
            {
                UtilFunc.Destroy(uiSkillIcons[i]);
            }
        }
    }

    public override bool OpenWindow()
    {
        // The close handler is pushed onto the input controller's popup stack so its back action
        // closes this window, and CloseWindow removes the same delegate.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // Closes the skill detail popup, which OnSkillIconPressed may have parented under this
        // window.
        GUIManager.instance.CloseWindow(WindowType.CharacterSkillDetailPopup);
        if( InputController.instance != null )
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }
        return base.CloseWindow();
    }

    public void UpdateDisplay(InventoryCreatureData invenCreature)
    {
        // The previous models are destroyed before targetCreature changes, because CreateResources
        // reads targetCreature.dataId.
        DestoryResources();
        targetCreature = invenCreature;

        uiCreatureName.text = invenCreature.name;

        CreateResources();

        // Starts on the stage after the current grade, except that grade 5 stays 5: grade 2 shows
        // 3, grade 5 shows 5.
        int currentGrade = (int)(invenCreature.grade == 5 ? invenCreature.grade : (invenCreature.grade + 1));
        ShowInfoAsGrade(currentGrade);
    }

    void ShowInfoAsGrade(int grade)
    {
        currentGrade = grade;
        // Converts the 1-based grade to a stage index clamped to the five slots: grade 3 gives 2,
        // and grade 0 or below gives 0.
        int rebirthGrade = Mathf.Clamp(grade - 1, 0, 4);

        // update Grade
        uiGrade.UpdateDisplay(grade);
        uiGrade.gameObject.SetActive(true);

        // update Level
        int rebirthMaxLevel = GameRule.GetMaxLevelAsRebirth(rebirthGrade);
        uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), rebirthMaxLevel);

        // update Equip Grade
        uiEquipGrades.UpdateDisplay(grade);

        // skillorfriendgroup
        CreatureInventoryEventType spriteState = GameRule.instance.GetRewardAsGradeAndLevel(grade, rebirthMaxLevel);
        // The reward for this grade at its maximum level picks the lower panel. A second-skill
        // unlock shows the first and second skill icons, a third or passive skill shows one icon,
        // a love reward shows the friend sprite, and anything else sets the state to None.
        if (spriteState == CreatureInventoryEventType.OpenSecondSkill)
        {
            UpdateSkillIcon(CreatureInventoryEventType.OpenFirstSkill);
            UpdateSkillIcon(CreatureInventoryEventType.OpenSecondSkill);
        }else if( spriteState == CreatureInventoryEventType.OpenThirdSkill || spriteState == CreatureInventoryEventType.OpenPassiveSkill)
        {
            UpdateSkillIcon(spriteState);
        }else if( spriteState == CreatureInventoryEventType.OpenLoveC2 || spriteState == CreatureInventoryEventType.OpenLoveC3)
        {
            UpdateFriendSprite(spriteState);
        }
        else
        {
            uiSkillorFriend.state = ButtonState.None;
        }
    }

    void UpdateSkillIcon(CreatureInventoryEventType type)
    {
        // An invalid index returns at once and leaves the icons and uiSkillorFriend as they were.
        int index = GameRule.instance.GetSkillIndexAsCretureInventoryEventType(type);
        if( Global.IsInvalidValue(index) == true)
        {
            return;
        }
        
        SkillData data = SkillDataManager.GetDataAtIndexInCreatureData(targetCreature.data, index);
        // With no skill data, both icons are hidden but the uiSkillorFriend state is not changed.
        if (data == null)
        {
            for (int i = 0; i < uiSkillIcons.Length; i++)
            {
                if (uiSkillIcons[i] != null)
                {
                    uiSkillIcons[i].gameObject.SetActive(false);
                }
            }
            return;
        }

        Vector3 position = Vector3.zero;
        // The first and second skills use their own slot, placed left for index 0 and right
        // otherwise. Other skill types reuse slot 0 at the centre and hide slot 1.
        if (type == CreatureInventoryEventType.OpenFirstSkill || type == CreatureInventoryEventType.OpenSecondSkill)
        {
            data = SkillDataManager.GetDataAtIndexInCreatureData(targetCreature.data, index);

            uiSkillIcons[index].gameObject.SetActive(true);
            uiSkillIcons[index].UpdateDisplay(data, index);
            uiSkillIcons[index].UpdateLevel();

            if ( index == 0)
            {
                position.x = -gapPositionSkillIcon.x;
            }else
            {
                position.x = gapPositionSkillIcon.x;
            }
            uiSkillIcons[index].transform.localPosition = position;
        }
        else
        {
            uiSkillIcons[0].gameObject.SetActive(true);
            uiSkillIcons[0].UpdateDisplay(data, index);
            uiSkillIcons[0].UpdateLevel();
            uiSkillIcons[0].transform.localPosition = position;

            uiSkillIcons[1].gameObject.SetActive(false);
        }

        // The skill path sets On, while UpdateFriendSprite sets Off on the same group.
        uiSkillorFriend.state = ButtonState.On;
    }

    void UpdateFriendSprite(CreatureInventoryEventType type)
    {
        // 친밀도 보상중 하나의 아이콘만 표시한다.
        int index = GameRule.instance.GetFriendlyIndexAsCretureInventoryEventType(type);
        if (Global.IsInvalidValue(index) == true)
        {
            return;
        }

        // The friend index is looked up in the intimacy data of this creature to get the partner
        // creature's ID.
        int nextCreatureId = IntimacyDataManager.GetCreatureIDAtIndex(targetCreature.dataId, index);
        CreatureData nextCreatureData = CreatureDataManager.GetData(nextCreatureId);
        if( nextCreatureData == null)
        {
            uiFriendSprite.gameObject.SetActive(false);
            uiFriendNameTooltip.gameObject.SetActive(false);

            return;
        }

        uiFriendSprite.gameObject.SetActive(true);
        // The tooltip text is filled but kept hidden; OnFriendSpritePressed shows it for one
        // second.
        uiFriendNameTooltip.gameObject.SetActive(false);
        uiFriendNameTooltip.text = nextCreatureData.name;

        uiSkillorFriend.state = ButtonState.Off;
        // If the player owns the partner and it wears a costume, the costume icon is used;
        // otherwise the partner's base creature icon is used.
        InventoryCreatureData targetCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(nextCreatureData.creatureId);
        if( targetCreatureData != null && targetCreatureData.costume != null)
        {
            CostumeData costumneData = targetCreatureData.costume.data;
            uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumneData.costumeIcon);
            uiFriendSprite.spriteName = costumneData.costumeIcon;
        }else
        {
            uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, nextCreatureData.creatureIcon);
            uiFriendSprite.spriteName = nextCreatureData.creatureIcon;
        }

        
    }

    void CreateResources()
    {
        int creaturedID = 0;
        // Builds the model for stage i; the creature option decides whether soul gear is shown.
        for (int i = 0; i < 5; i++)
        {
            creaturedID = CreatureRebirthManager.GetCreatureIDAsRebirth(i, targetCreature.dataId);
            CreatureOption option = CreatureOptionManager.instance.GetCreatureOption(creaturedID);
            uiPrefabs[i] = ResourceManager.CreateCreaturePrefabInLobby(creaturedID, false, true, option.isShowSoulGear, null, targetCreature);
            // The parent's rotation is reset before scaling, so the scale is applied to an
            // unrotated parent.
            uiPrefabParents[i].transform.localRotation = Quaternion.identity;
            GUIManager.instance.SetModelScale(uiPrefabs[i], uiPrefabParents[i].transform, GameDefs.modelScaleMultiInLobby, 1);

           SpinWithMouse swMouse = uiPrefabs[i].GetComponent<SpinWithMouse>();
           if (swMouse == null)
               swMouse = uiPrefabs[i].AddComponent<SpinWithMouse>();

           // The model is detached while its parent takes the rotation read from SpinWithMouse,
           // then reattached. Assigning Transform.parent keeps the world pose, so the model keeps
           // its orientation and later drags rotate it through the parent.
           var parentRot = swMouse.GetRotation();
           uiPrefabs[i].transform.parent = null;
           uiPrefabParents[i].transform.localRotation = parentRot;
           uiPrefabs[i].transform.parent = uiPrefabParents[i].transform;
        }

        // The icons are created only once; slot 0 being filled is taken to mean both slots are.
        if (uiSkillIcons[0] == null)
        {
            WidgetGUIPrefabs wdefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            CreatureSkillIcon uiSkillIcon = wdefab.creatureSkillIconPrefab;

            for (int i = 0; i < 2; i++)
            {
                CreatureSkillIcon skillIcon = Instantiate(uiSkillIcon) as CreatureSkillIcon;
                // Each icon is placed under uiSkillIconParent and starts hidden until
                // UpdateSkillIcon shows it.
                UtilFunc.SetTransform(skillIcon.gameObject, uiSkillIconParent.transform, uiSkillIcon.transform);
                skillIcon.transform.localPosition = Vector3.zero;
                skillIcon.gameObject.SetActive (false);
                // Every icon's click opens the skill detail popup for that icon's current skill.
                skillIcon.OnSkillIConClickEvent += OnSkillIconPressed;

                uiSkillIcons[i] = skillIcon;
            }
        }
    }

    void DestoryResources()
    {
        for (int i = 0; i < 5; i++)
        {
            if (uiPrefabs[i] != null)
            {
                Destroy(uiPrefabs[i].gameObject);
                uiPrefabs[i] = null;
                // Asks Unity to unload assets that are no longer referenced after each destroyed
                // model.
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// With isCenter set, slots 0 and 4 are skipped, so only the three middle models are toggled.
    /// </summary>
    public void ShowCreature(bool isShow, bool isCenter = false)
    {
        for (int i = 0; i < 5; i++)
        {
            if (uiPrefabs[i] == null)
            {
                continue;
            }

            if( isCenter == true)
            {
                if( i == 0 || i == 4)
                {
                    continue;
                }
            }
            uiPrefabs[i].SetActive(isShow);
        }
    }
    
    void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // The models are destroyed before OnCloseEvent fires, so listeners run with no models
        // present.
        DestoryResources();
        if (OnCloseEvent != null)
        {
            OnCloseEvent();
        }

        CloseWindow();
    }

    void OnClickCreature(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        int touchIndex = -1;
        for (int i = 0; i < uiPrefabBoxCollider.Length; i++)
        {
            if (uiPrefabBoxCollider[i] == go)
            {
                // 최초 등급은 1등급 + 1임
                touchIndex = i + 1;
                break;
            }
        }

        // A tap on the third collider (i = 2) selects grade 3, which ShowInfoAsGrade maps to stage
        // 2.
        ShowInfoAsGrade(touchIndex);
    }

    void OnDragCreature(GameObject go, Vector2 delta)
    {
        int index = -1;
        for (int i = 0; i < uiPrefabBoxCollider.Length; i++)
        {
            if (uiPrefabBoxCollider[i].gameObject == go)
            {
                index = i;
                break;
            }
        }

        if( Global.IsInvalidValue(index) == true )
        {
            return;
        }

        if ( uiPrefabParents[index] == null )
        {
            return;
        }

       // Half the horizontal drag, negated, turns the parent about its local Z axis: a delta.x of
       // 20 rotates it by -10 degrees.
       float y = 0.5f * delta.x;
       uiPrefabParents[index].transform.Rotate(new Vector3(0f, 0f, 1f), -y);
    }

    void OnInfoPressed(GameObject go)
    {
        if (OnCreatureClickEvent != null)
        {
            // Converts the 1-based grade back to a stage index (grade 3 gives 2). That index is
            // used for the ID lookup and is passed as the rebirth count.
            int grade = Mathf.Clamp(currentGrade - 1, 0, 4);
            int rebirthCreatureID = CreatureRebirthManager.GetCreatureIDAsRebirth(grade, targetCreature.dataId);
            OnCreatureClickEvent(targetCreature, rebirthCreatureID, grade);
        }

        // Hides every model while the listener shows the stat popup.
        ShowCreature(false);
    }

    void OnSkillIconPressed(CreatureSkillIcon go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        // The skill level is computed from the tapped icon's current skill and the target
        // creature.
        byte skillLevel = GameRule.instance.GetSkillLevel(go.curSkillData, targetCreature);
        // The popup is created through the event generator, then fetched and parented under this
        // window with an identity transform.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.CharacterSkillDetailPopup);
        CharacterSkillDetailPopup popup = GUIManager.instance.GetWindow(WindowType.CharacterSkillDetailPopup) as CharacterSkillDetailPopup;
        popup.transform.parent = transform;
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        popup.transform.localRotation = Quaternion.identity;

        // OnSkillDetailPopupClose removes this handler, so each open adds one subscription that is
        // removed on close.
        popup.OnCloseEvent += OnSkillDetailPopupClose;
        if (targetCreature != null)
        {
            popup.UpdateSkillDetail(targetCreature.data, go.curSkillData, go.curIndex, skillLevel, true, targetCreature);
        }
        else
        {
            popup.UpdateSkillDetail(targetCreature.data, go.curSkillData, go.curIndex, skillLevel, true);
        }

        // Hides only the three middle models while the popup is shown; its close handler shows all
        // of them again.
        ShowCreature(false, true);
    }

    void OnSkillDetailPopupClose()
    {
        CharacterSkillDetailPopup popup = GUIManager.instance.GetWindow(WindowType.CharacterSkillDetailPopup) as CharacterSkillDetailPopup;
        popup.OnCloseEvent -= OnSkillDetailPopupClose;

        ShowCreature(true, false);
    }

    void OnFriendSpritePressed(GameObject go)
    {
        // Each press starts its own coroutine, which shows the tooltip and hides it again one
        // second later.
        StartCoroutine(OnTimeToDisable());
    }

    IEnumerator OnTimeToDisable()
    {
        uiFriendNameTooltip.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        uiFriendNameTooltip.gameObject.SetActive(false);
    }
}
