/*
 * Runs the ordered spawn of the attack team plus an optional mercenary. creatureList holds the
 * team members, tempPlayerList holds Character copies built from them with the mercenary last, and
 * selectedIndex marks the copy to spawn next. SpawnAction advances the index, and
 * NextSelectCreature hands the next copy to the map; once the index passes the team, the mercenary
 * copy is offered. The scroll list redraws through UpdateItemsAsDraggable. creatureList and the
 * mercenary are filled only by CreateSelectIcon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnSelectItemGUI : WindowGUI
{
    private List<InventoryCreatureData> creatureList = new List<InventoryCreatureData>();
    private List<PortraitIconAsPlayer> creatureIconList = new List<PortraitIconAsPlayer>();

    /// <summary>
    /// Indices below creatureList.Count select team members; creatureList.Count or more means the
    /// team is done and only the mercenary, if any, remains.
    /// </summary>
    private int selectedIndex = -1;

    [SerializeField]
    private UIScrollView2 uiGuildScroll;
    [SerializeField]
    private UIButton uiIniSpawnButton;
    [SerializeField]
    private UIButton uiAutoPlacementButton;
    [SerializeField]
    private Transform mercenaryParentTrans;

    bool IsCreateIcon = false;
    /// <summary>
    /// Set to 1 when a mercenary exists and 0 otherwise; four members plus a mercenary give a
    /// maxSpawnCount of 5.
    /// </summary>
    int addSpwnCount = 0;
    PortraitIconAsPlayer mercenaryIcon = null;
    InventoryCreatureData mercenaryCreatureData = null;

    public int maxSpawnCount { get { return creatureList.Count + addSpwnCount; } }
    public bool HasMercenaryCharacter { get { return addSpwnCount == 1 ? true : false; } }

#region BaseMethod
    protected override void Awake()
    {
        this.IsAutoPlaceSpawning = false;
        this.IsSpawnCompletedMessageBox = false;
        // Removing the handlers before adding them keeps each click handler attached once.
        UIEventListener.Get(uiIniSpawnButton.gameObject).onClick -= OnInitSpawnEvent;
        UIEventListener.Get(uiAutoPlacementButton.gameObject).onClick -= OnAutoPlacementPlayer;

        UIEventListener.Get(uiIniSpawnButton.gameObject).onClick += OnInitSpawnEvent;
        UIEventListener.Get(uiAutoPlacementButton.gameObject).onClick += OnAutoPlacementPlayer;

        uiAutoPlacementButton.titleText = StringTableManager.GetString(UIText.GuildRaidSpawnSelectRandomTitle);
        uiIniSpawnButton.titleText = StringTableManager.GetString(UIText.GuildRaidSpawnSelectInitTitle);
    }

    protected override void Start()
    {
    }

    protected override void Update()
    {
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    protected override void OnDestroy()
    {
        this.IsSpawnCompletedMessageBox = false;
        DestroyTempPlayerList();
        for (int i = 0; i < creatureIconList.Count; ++i)
        {
            if (null != creatureIconList)
            {
                UtilFunc.Destroy(creatureIconList[i].gameObject);
            }
        }
        if (null != creatureList)
        {
            creatureList.Clear();
        }

        if (null != uiIniSpawnButton)
        {
            UIEventListener.Get(uiIniSpawnButton.gameObject).onClick -= OnInitSpawnEvent;
        }
        if (null != uiAutoPlacementButton)
        {
            UIEventListener.Get(uiAutoPlacementButton.gameObject).onClick -= OnAutoPlacementPlayer;
        }
    }

    public override bool OpenWindow()
    {
        // Selection and the first spawn are prepared before the list is sized and the base class
        // shows the window.
        NextSelectCreature();
        UpdateItemList(creatureList.Count);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    public void InitTutorial()
    {
        this.IsSpawnCompletedMessageBox = false;
        ResetCratureData();
        NextSelectCreature();
        UpdateList();
        UpdateMecenaryIcon(true);

        GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadyFirstSpawn), 0.8f);
    }
 #endregion

    public bool IsAutoPlaceSpawning { get; private set; }

    #region Spawn
    /// <summary>
    /// Reset button: discards the copies, rebuilds them and restarts selection at the first member,
    /// clearing the marks on the mercenary icon.
    /// </summary>
    private void OnInitSpawnEvent(GameObject go)
    {
        ResetCratureData();

        NextSelectCreature();
        UpdateList();
        UpdateMecenaryIcon(true);
    }

    public int tutorialStep;

    public bool IsAutoSpawnPause = false;

    private void ResetCratureData()
    {
        DestroyTempPlayer();
        // The -1 lasts only briefly, because DestroyTempPlayerList below sets the index to 0.
        this.selectedIndex = -1;
        GameStage.instance.InitPlayerSpawnPlacement();
        GameStage.currentMap.InitMapTiles(false);
        // The copies must be dropped first, because ReCreateCreatureList builds only when
        // tempPlayerList is null.
        DestroyTempPlayerList();
        ReCreateCreatureList();
    }

    public void ReCreateCreatureList()
    {
        // Builds only when no copies exist, so calling it from every row redraw does nothing once
        // they are built.
        if (null == tempPlayerList)
        {
            tempPlayerList = new List<Character>();
            for (int index = 0; index < creatureList.Count; ++index)
            {
                Character tempPlayer = ResourceManager.CreateCharacter(typeof(Player), creatureList[index].dataId, null, null, creatureList[index]);
                // Copies are parked at (5000, 5000, 5000) and added to the player camp;
                // DestroyTempPlayerList removes them from the camp and destroys them.
                tempPlayer.transform.localPosition = new Vector3(5000f, 5000f, 5000f);
                tempPlayerList.Add(tempPlayer);
                GameStage.instance.playerCamp.AddMember(tempPlayer);
            }

            // The mercenary copy goes last, and GetToSpawnPlayer relies on that when it takes the
            // final entry.
            if (null != mercenaryCreatureData)
            {
                Character tempPlayer = ResourceManager.CreateCharacter(typeof(Player), mercenaryCreatureData.dataId, null, null, mercenaryCreatureData);
                tempPlayer.transform.localPosition = new Vector3(5000f, 5000f, 5000f);
                tempPlayerList.Add(tempPlayer);
                GameStage.instance.playerCamp.AddMember(tempPlayer);
            }

            List<int> buffIdlist = PVPManager.instance.GetDungeonBuffPassiveSkillIdList(CharacterType.Player, DungeonManager.instance.curDungeonId);

            // Every dungeon passive buff is applied to every copy, the mercenary included.
            for (int index = 0; index < buffIdlist.Count; ++index)
            {
                foreach (Character character in tempPlayerList)
                {
                    character.skills.AddAndApplyDungeonPassiveSkill(buffIdlist[index]);
                }
            }
        }
    }

    private void OnAutoPlacementPlayer(GameObject go)
    {
        // Ignored while paused or once the spawn-complete flag is set, and setting that flag here
        // blocks a second auto-placement.
        if (this.IsSpawnCompletedMessageBox || 
            true == this.IsAutoSpawnPause)
            return;

        this.IsAutoPlaceSpawning = true;
        this.IsSpawnCompletedMessageBox = true;

        StartCoroutine( IeAutoPlacement() );
    }

    IEnumerator IeAutoPlacement()
    {
        // Resets placement, waits half a second, then passes each member to the event generator by
        // position, with the mercenary at index creatureList.Count; with four members the
        // mercenary goes at index 4.
        GameStage.instance.InitPlayerSpawnPlacement();
        yield return new WaitForSeconds(0.5f);

        int index = 0;
        for (index = 0; index < creatureList.Count; ++index)
        {
            EventGenerator.instance.UpdateAutoPlacementSpawn(index, creatureList[index]);
        }
        if (addSpwnCount == 1)
        {
            EventGenerator.instance.UpdateAutoPlacementSpawn(index, mercenaryCreatureData);
        }

        this.IsAutoPlaceSpawning = false;
    }
    #endregion

    #region MercenaryIcon
    public void CreateSelectIcon()
    {
        // Runs once; later calls return at once, so creatureList is not filled twice.
        if (IsCreateIcon) return;

        IsCreateIcon = true;

        WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);

        PortraitIconAsPlayer iconPrefab = widget.playerIconPrefab;

        CreateMercenaryIcon(widget.playerIconPrefab, BattleManager.instance.tagManager.mercenaryCreatureData);

        // Empty team slots return null and are skipped, so creatureList has no gaps: if only slots
        // 0 and 2 are filled, it gets two entries.
        for (int index = 0; index < AttackTeamManager.instance.maxTeamCount; ++index)
        {
            InventoryCreatureData data = AttackTeamManager.instance.GetAttackTeamMemberInventoryData(index);
            if (null != data)
            {
                creatureList.Add(data);
            }
        }
        // The scroll starts with 0 rows, and UpdateItemList then sets the real count.
        uiGuildScroll.Init(0, UpdateItemsAsDraggable, iconPrefab.gameObject);
        UpdateItemList(creatureList.Count);

        AnimationUtil.PlayTweenWithChild(base.gameObject, true, 0);
    }

    private void UpdateItemList(int count)
    {
        uiGuildScroll.UpdateTotalCount(count);
        // When ResetPosition returns false, the rows are redrawn explicitly.
        if (!uiGuildScroll.ResetPosition())
            uiGuildScroll.UpdateItemCallback();
    }

    private void UpdateList()
    {
        uiGuildScroll.UpdateItemCallback();
    }

    private void UpdateMecenaryIcon(bool IsInit)
    {
        if (addSpwnCount != 1)
            return;

        // Once the team is done, the mercenary is marked selected, but the branches below can
        // still clear that mark.
        if (this.selectedIndex >= creatureList.Count)
            mercenaryIcon.UpdateDisplayAtSelect(true);

        if (IsInit)
        {
            mercenaryIcon.UpdateDisplayAtSelect(false);
            mercenaryIcon.UpdateDisplayAtImpossible(false);
            return;
        }
        // During auto-placement, the mercenary is shown as unavailable instead of selected.
        if (this.IsAutoPlaceSpawning)
        {
            mercenaryIcon.UpdateDisplayAtSelect(false);
            mercenaryIcon.UpdateDisplayAtImpossible(true);
            return;
        }
    }

    void CreateMercenaryIcon(PortraitIconAsPlayer prefab, InventoryCreatureData data)
    {
        mercenaryCreatureData = data;

        // The icon is created on first use and then reused; later calls change only its contents
        // and whether it is visible.
        if (mercenaryIcon == null)
        {
            PortraitIconAsPlayer icon = prefab;
            mercenaryIcon = GameObject.Instantiate(icon) as PortraitIconAsPlayer;
            UtilFunc.SetTransform(mercenaryIcon.gameObject, mercenaryParentTrans, icon.transform);
            mercenaryIcon.transform.localPosition = Vector3.zero;
            mercenaryIcon.transform.localScale = Vector3.one;
        }

        if (data != null)
        {
            addSpwnCount = 1;
            mercenaryIcon.UpdateDisplay(data);
            mercenaryIcon.UpdateDisplayAtSelect(false);
            mercenaryIcon.UpdateDisplayAtImpossible(false);
            mercenaryIcon.gameObject.SetActive(true);
            mercenaryParentTrans.gameObject.SetActive(true);
        }
        else
        {
            // Without a mercenary, the count is 0 and the whole mercenary slot is hidden.
            addSpwnCount = 0;
            mercenaryParentTrans.gameObject.SetActive(false);
        }
    }
    #endregion

    #region DRAGABLE CARD LIST
    bool IsSpawnCompletedMessageBox = false;

    void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        PortraitIconAsPlayer icon = item.Target.GetComponent<PortraitIconAsPlayer>();
        // Rows at or beyond creatureList.Count are hidden.
        if (index >= creatureList.Count)
        {
            icon.gameObject.SetActive(false);
            return;
        }

        if (!creatureIconList.Contains(icon))
        {
            creatureIconList.Add(icon);
        }

        // Builds the copies only if they are missing, so the first row drawn triggers the build.
        ReCreateCreatureList();

        icon.UpdateDisplay(creatureList[index]);
        icon.UpdateDisplayAtSelect(false);
        icon.UpdateDisplayAtImpossible(false);

        // Members before the selection have already been spawned and are shown as unavailable.
        // With selectedIndex 2, rows 0 and 1 are greyed and row 2 is highlighted.
        if (index < selectedIndex)
        {
            icon.UpdateDisplayAtImpossible(true);
        }
        else if (index == selectedIndex)
        {
            icon.UpdateDisplayAtSelect(true);
        }
        icon.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Finds a drawn icon by the instance id of the creature it shows; returns null when no drawn
    /// row matches.
    /// </summary>
    PortraitIconAsPlayer GetIconSameCreature(long instanceID)
    {
        for (int listIndex = 0; listIndex < creatureIconList.Count; ++listIndex)
        {
            if (creatureIconList[listIndex].curItem.instanceId == instanceID)
            {
                return creatureIconList[listIndex];
            }
        }
        return null;
    }
    #endregion

    #region CharacterController
    void NextSelectCreature()
    {
        // Past the team, only the mercenary copy is offered, and only when one exists.
        if (this.selectedIndex >= creatureList.Count)
        {
            if( addSpwnCount == 1 )
                GameStage.currentMap.SpawnAdvantageForPlayer(GetToSpawnPlayer(true), true);
            return;
        }

        // An invalid index is treated as the start of the team.
        if (Global.IsInvalidValue(this.selectedIndex))
            this.selectedIndex = 0;
        GameStage.currentMap.SpawnAdvantageForPlayer(GetToSpawnPlayer(false), true);
    }

    public void DestroyTempPlayer()
    {
    }

    public void DestroyTempPlayerList()
    {
        if (null != tempPlayerList)
        {
            foreach (Character s in tempPlayerList)
            {
                GameStage.instance.playerCamp.RemoveMember(s);
                if (null != s)
                    UtilFunc.Destroy(s.gameObject);
            }
            // With the list cleared and the index at 0, the next ReCreateCreatureList rebuilds the
            // copies and selection restarts at the first member.
            tempPlayerList = null;
        }
        this.selectedIndex = 0;
    }

    public void SpawnAction()
    {
        // Advances only while a team member is selected; past the team, the call just offers the
        // mercenary again and refreshes the icons.
        if (Global.IsValidValue(this.selectedIndex) && this.selectedIndex < creatureList.Count)
        {
            selectedIndex++;

            DestroyTempPlayer();
            uiGuildScroll.ScrollMoveFirstAtIndex(selectedIndex);
        }

        NextSelectCreature();
        UpdateList();
        UpdateMecenaryIcon(false);
    }
    #endregion

    public InventoryCreatureData GetCreatureData()
    {
        // Bounds and value are both taken from creatureList, since the icon list fills only as
        // the scroll draws rows.
        if (Global.IsValidValue(this.selectedIndex) && this.selectedIndex < creatureList.Count)
        {
            return creatureList[this.selectedIndex];
        }
        else if (this.selectedIndex >= creatureList.Count && addSpwnCount == 1)
        {
            return mercenaryCreatureData;
        }
        return null;
    }

    private Character tempPlayer;
    private List<Character> tempPlayerList;

    private Character GetToSpawnPlayer(bool mercenarySpawn)
    {
        // A held tempPlayer takes priority over the list.
        if (null != tempPlayer)
            return tempPlayer;

        if( Global.IsInvalidValue(selectedIndex) )
            return null;

        // Indices up to creatureList.Count read from the copies, where index creatureList.Count
        // holds the mercenary copy when one exists.
        if ( selectedIndex <= creatureList.Count)
        {
            return tempPlayerList[selectedIndex];
        }
        else if (mercenarySpawn)
        {
            return tempPlayerList[tempPlayerList.Count - 1];
        }
        return null;
    }

    public Character GetSpawningCurrentMember()
    {
        // Expects the copies to exist and selectedIndex to fall within them.
        return tempPlayerList[selectedIndex];
    }

    public InventoryCreatureData GetSpawningNextMemeber()
    {
        // Uses selectedIndex itself, because the next member to spawn is the one currently
        // selected.
        int nextSpawncount = selectedIndex;
        if (creatureList.Count <= nextSpawncount)
        {
            if (addSpwnCount == 1)
                return mercenaryCreatureData;
            return null;
        }
        return creatureList[nextSpawncount];
    }

    public bool IsMercenaryCreature(InventoryCreatureData data)
    {
        if (null == mercenaryCreatureData || null == data)
            return false;

        // Compares by reference, so only the same object counts, not an equal one.
        if (mercenaryCreatureData == data)
            return true;

        return false;
    }
}
