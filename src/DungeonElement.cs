/*
 * Shows one dungeon slot on the region map and turns clicks on it into entering the dungeon
 * detail. The slot shows a type sprite, a route number, mission star grades and, when one applies,
 * a creature portrait for a first-clear creature reward or a gene. The list owner calls
 * UpdateDungeonElement with the data and a button state, then SetCurrentDungeon. The type sprites
 * read whether the shared creature icon is visible, so the icon is refreshed before them.
 * DirectOpenDungeon plays an unlock effect while an input-blocking window is open, and closes that
 * window from the effect's before-destroy event.
 */
using UnityEngine;

public class DungeonElement : MonoBehaviour
{
    [SerializeField]
    protected UIButton uiDungeonEnter;
    [SerializeField]
    protected UILabel uiNumber;
    [SerializeField]
    private GameObject uiEventPoint;

    [SerializeField]
    protected SpriteOnOff[] uiDungeonTypes = new SpriteOnOff[(int)DungeonType.Key + 1];		// (0~4) : Scenario, Tower, Sacred, Challenger, Key
    [SerializeField]
    protected GameObject uiCreatureIconParent;
    [SerializeField]
    protected DungeonStarGroups[] uiStartGradeGroup = new DungeonStarGroups[4];
    [SerializeField]
    protected UILabel[] uiStroyTitle;		// story title language 3개

    [SerializeField]
    private UILabel uiEventTitle;
    [SerializeField]
    private GameObject uiAcquireObj;
    [SerializeField]
    private UILabel uiAcquireLabel;
    [SerializeField]
    private UILabel uiAcquireStateTypeLabel;

    protected DungeonData _dungeonData = null;
    protected GameStageType gameStageType;
    protected int dungeonIndex;

    // Gene
    private PortraitIconAsPlayer creatureIcon = null;

    // Property

    public int dungeonId {
        get {
            // Reads -1 until UpdateDungeonElement has assigned data.
            return (_dungeonData == null) ? -1 : _dungeonData.dgId;
        }
    }

    #region MonoBehaviour Functions

    private void Start()
    {
        string storyTitle = StringTableManager.GetString(UIText.CommonStory);
        for(int i = 0; i < uiStroyTitle.Length; ++i)
        {
            uiStroyTitle[i].text = storyTitle;
        }

        uiEventTitle.text = StringTableManager.GetString(UIText.CommonMailEventBox);

        // The acquire labels are null-checked because they may be left unassigned.
        if(uiAcquireLabel != null)
        {
            uiAcquireLabel.text = StringTableManager.GetString(UIText.AcquireAvailable);
        }

        if(uiAcquireStateTypeLabel != null)
        {
            uiAcquireStateTypeLabel.text = StringTableManager.GetString(UIText.CommonStory);
        }

        // The enter button and, later, the creature icon both route clicks to OnGoButtonPressed.
        UIEventListener.Get(uiDungeonEnter.gameObject).onClick += OnGoButtonPressed;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        // Drops the unlock-effect handler in case the element is disabled before the effect ends,
        // and hides the event point so it is not still showing on the next enable.
        if(GUIManager.instance != null && GUIManager.instance.composeDirectManager != null)
        {
            GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent -= OnCompleteOpenDungeonEffect;
        }

        if(uiEventPoint != null)
        {
            if(uiEventPoint.activeSelf)
            {
                uiEventPoint.SetActive(false);
            }
        }
    }

    private void OnDestory()
    {
        if(uiDungeonEnter != null)
        {
            UIEventListener.Get(uiDungeonEnter.gameObject).onClick -= OnGoButtonPressed;
        }

        if(creatureIcon != null)
        {
            UIEventListener.Get(creatureIcon.gameObject).onClick -= OnGoButtonPressed;
            UtilFunc.Destroy(creatureIcon.gameObject);
        }
    }
    #endregion
    #region Update Funcs

    /// <summary>
    /// Order matters: _dungeonData is stored first because UpdateDungeonNumber reads its region,
    /// and the creature icon is refreshed before UpdateDungeonTypes, which hides the type sprite
    /// whenever that icon is active. The gene icon is tried only when no first-reward creature was
    /// shown, so the two uses of the one icon do not overwrite each other.
    /// </summary>
    public void UpdateDungeonElement(DungeonData dungeon, GameStageType gameStageType, byte index, ButtonState state)
    {
        _dungeonData = dungeon;

        this.gameStageType = gameStageType;

        if(!UpdateAcquireCreature(dungeon))
        {
            UpdateGene();
        }

        UpdateDungeonTypes(dungeon.dgType, state);
        UpdateDungeonNumber(index);

        // All star groups are hidden first; only On state shows the group for the current mission
        // count, since UpdateGradesNone does nothing.
        for(int i = 0; i < uiStartGradeGroup.Length; ++i)
        {
            uiStartGradeGroup[i].gameObject.SetActive(false);
        }

        if(state == ButtonState.On)
        {
            UpdateGrades();
        }
        else
        {
            UpdateGradesNone();
        }
    }

    protected virtual void UpdateDungeonTypes(int dungeonType, ButtonState isClear)
    {
        // An out-of-range type returns before any sprite changes, leaving the previous display in
        // place.
        if(dungeonType >= uiDungeonTypes.Length)
        {
            return;
        }

        for(int i = 0; i < uiDungeonTypes.Length; ++i)
        {
            if(uiDungeonTypes[i] == null)
            {
                continue;
            }

            if(i == dungeonType && (creatureIcon == null || creatureIcon.gameObject.activeSelf == false))
            {
                uiDungeonTypes[i].gameObject.SetActive(true);
            }
            else
            {
                uiDungeonTypes[i].gameObject.SetActive(false);
            }
        }

        // 현재 타입으로 되어 있는 것의 상태(Clear/Off)를 업뎃
        if(uiDungeonTypes[dungeonType] != null)
        {
            uiDungeonTypes[dungeonType].state = isClear;
        }
    }

    protected virtual void UpdateDungeonNumber(int dungeonNumber)
    {
        // Route number 0 hides the number plate (the label's parent); otherwise regionNo 2 and
        // index 5 give "2-5".
        if (dungeonNumber == 0)
        {
            uiNumber.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            RegionData regionData = RegionDataManager.GetData(_dungeonData.regionId);
            uiNumber.transform.parent.gameObject.SetActive(true);
            uiNumber.text = string.Format("{0}-{1}", regionData.regionNo, dungeonNumber);
        }
    }

    // UI State Functions
    protected virtual void UpdateGrades()
    {
        // Mission ids come from the dungeon id and a mission index, and the count is read with
        // mission 0's id. With 3 missions, indices 0 to 2 are drawn into uiStartGradeGroup[2] and
        // index 3 is skipped; a mission with no clear record shows grade None.
        int id = _dungeonData.dgId;
        int missionNo = GameRule.GetDungeonIDAsMissionNo(id, 0);
        int missionCount = DungeonManager.instance.GetDungeonMissionCount(missionNo);
        for(int missionIndex = 0; missionIndex < 4; ++missionIndex)
        {
            int missionId = GameRule.GetDungeonIDAsMissionNo(id, missionIndex);
            if(missionIndex >= missionCount)
            {
                continue;
            }

            DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(missionId);
            if(dungeonClear == null)
            {
                uiStartGradeGroup[missionCount - 1].UpdateDisplay(missionIndex, ScoreGradeType.None);
            }
            else
            {
                uiStartGradeGroup[missionCount - 1].UpdateDisplay(missionIndex, (ScoreGradeType)(byte)dungeonClear.scoreGrade);
            }

            uiStartGradeGroup[missionCount - 1].gameObject.SetActive(true);
        }
    }


    protected virtual void UpdateGradesNone()
    {
    }

    /// <summary>
    /// Plays the highlight tween on the visible type sprite when isCurrent is true and resets every
    /// other sprite; when the creature icon shows, its parent tweens instead.
    /// </summary>
    public virtual void SetCurrentDungeon(bool isCurrent)
    {

        int dungeonType = _dungeonData.dgType;
        for(int i = 0; i < uiDungeonTypes.Length; ++i)
        {
            if(uiDungeonTypes[i] == null)
            {
                continue;
            }
            if(i == dungeonType && (creatureIcon == null || creatureIcon.gameObject.activeSelf == false))
            {
                uiDungeonTypes[i].PlayTweenAtOn(isCurrent);
            }
            else
            {
                uiDungeonTypes[i].PlayTweenAtOn(false);
            }
        }

        if(creatureIcon != null && creatureIcon.gameObject.activeSelf)
        {
            TweenScale tweenScale = uiCreatureIconParent.GetComponent<TweenScale>();
            AnimationUtil.PlayTween(uiCreatureIconParent, isCurrent, 0, true);
        }
    }

    /// <summary>
    /// Must run after the element is updated: the event point's parent becomes the object the
    /// dungeon GUI waits for a touch on, and the handler is subscribed before the effect starts so
    /// the InputBreaker window is closed when the effect is about to be destroyed.
    /// </summary>
    public void DirectOpenDungeon()
    {
        ShowPointDungeon();
        GUIManager.instance.dungeonGUIManager.waitForTouchGameObject = uiEventPoint.transform.parent.gameObject;
        GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent += OnCompleteOpenDungeonEffect;
        GUIManager.instance.composeDirectManager.PlayComposeDirect(ComposeTypes.HiddenDungeon, uiDungeonTypes[(int)DungeonType.Key].gameObject, ResultType.Good, PotentialGrade.None, true);
    }

    public void ShowPointDungeon()
    {
        uiEventPoint.SetActive(true);
    }

    /// <summary>
    /// Closes the input-blocking window and removes itself, so it runs once per DirectOpenDungeon.
    /// </summary>
    private void OnCompleteOpenDungeonEffect()
    {
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
        GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent -= OnCompleteOpenDungeonEffect;
    }

    #region Gene Functions

    /// <summary>
    /// Shows a gene creature portrait when GetGeneIDInDungeonAllMission returns a valid creature id
    /// for this dungeon, otherwise hides an existing icon.
    /// </summary>
    private void UpdateGene()
    {
        int outMissionNo = -1;
        int creatureId = GameRule.GetGeneIDInDungeonAllMission(dungeonId, out outMissionNo);
        if(Global.IsInvalidValue(creatureId))
        {
            if(creatureIcon != null)
            {
                creatureIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            // Built once from the shared player icon prefab at the parent's origin and wired to
            // the same click handler as the enter button.
            if(creatureIcon == null)
            {
                WidgetGUIPrefabs dungeonListMenu = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                PortraitIconAsPlayer playerIcon = dungeonListMenu.playerIconPrefab;

                creatureIcon = Instantiate(playerIcon) as PortraitIconAsPlayer;
                UtilFunc.SetTransform(creatureIcon.gameObject, uiCreatureIconParent.transform, playerIcon.transform);
                creatureIcon.transform.localPosition = Vector3.zero;
                UIEventListener.Get(creatureIcon.gameObject).onClick += OnGoButtonPressed;
            }

            CreatureData creatureData = CreatureDataManager.GetData(creatureId);

            creatureIcon.UpdateDisplay(creatureData, 1);
            creatureIcon.HideGene();
            creatureIcon.HideStatOnOff(true);
            creatureIcon.BoxColliderOnOFF(false);
            creatureIcon.gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Returns true only when the dungeon is in region 257, is not cleared, has a first-reward
    /// entry and that reward is a creature; then the icon shows that creature and the acquire
    /// widgets appear. Every false return leaves those widgets hidden, since they are switched off
    /// before any check.
    /// </summary>
    private bool UpdateAcquireCreature(DungeonData dungeonData)
    {
        if(uiAcquireStateTypeLabel != null)
        {
            uiAcquireStateTypeLabel.gameObject.SetActive(false);
        }

        if(uiAcquireObj != null)
        {
            uiAcquireObj.SetActive(false);
        }

        if(dungeonData.regionId != 257)
        {			// 첫번째 지역 아니면, foss획득 없음.
            return false;
        }

        bool isClear = DungeonManager.instance.isClearDungeon(dungeonData.dgId, false);
        if(isClear)
        {			// 획득한 적이 있으면, foss획득 없음
            return false;
        }

        FirstRewardData firstRewardData = FirstRewardDataManager.GetData(dungeonData.dgId);
        if(firstRewardData == null)
        {
            return false;
        }

        ServerResourceType resourceType = (ServerResourceType)firstRewardData.resourceType;
        // A non-creature reward returns false, letting UpdateDungeonElement fall back to the gene
        // icon.
        if(resourceType != ServerResourceType.Creature)
        {
            return false;
        }
        #region SetCreature
        if(creatureIcon == null)
        {
            WidgetGUIPrefabs dungeonListMenu = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            PortraitIconAsPlayer playerIcon = dungeonListMenu.playerIconPrefab;

            creatureIcon = Instantiate(playerIcon) as PortraitIconAsPlayer;
            UtilFunc.SetTransform(creatureIcon.gameObject, uiCreatureIconParent.transform, playerIcon.transform);
            creatureIcon.transform.localPosition = Vector3.zero;
            UIEventListener.Get(creatureIcon.gameObject).onClick += OnGoButtonPressed;
        }

        CreatureData creatureData = CreatureDataManager.GetData(firstRewardData.id);

        creatureIcon.UpdateDisplay(creatureData, 1);
        creatureIcon.HideGene();
        creatureIcon.HideStatOnOff(true);
        creatureIcon.BoxColliderOnOFF(false);
        creatureIcon.gameObject.SetActive(true);

        #endregion

        if(uiAcquireObj != null)
        {
            uiAcquireObj.gameObject.SetActive(true);
        }

        DungeonType dungeonType = (DungeonType)dungeonData.dgType;
        if(dungeonType == DungeonType.Scenario && uiAcquireStateTypeLabel != null)
        {
            // The story label is shown only for Scenario stages and, like the other acquire
            // widgets, only when it is assigned.
            uiAcquireStateTypeLabel.gameObject.SetActive(true);
        }

        return true;
    }

    #endregion

    #region Event Functions
    /// <summary>
    /// Entry requires this dungeon's type sprite to be in the On state, set from
    /// UpdateDungeonElement's state argument; a locked daily dungeon also shows the daily-dungeon
    /// lock message. On success the material-dungeon target is cleared, so the list no longer marks
    /// it or scrolls to it.
    /// </summary>
    protected virtual void OnGoButtonPressed(GameObject go)
    {
        if(uiDungeonTypes[_dungeonData.dgType].state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            if(gameStageType == GameStageType.DailyDungeon)
            {
                AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.DailyDungeon), null, false);
            }
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        DungeonManager.instance.targetMaterialDungeonID = -1;

        GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(_dungeonData.dgId);
    }
    #endregion
}
