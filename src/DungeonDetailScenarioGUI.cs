/*
 * Shows a scenario dungeon's name, description and first-clear reward, and starts the dungeon when
 * the enter button is pressed. UpdateDisplay resolves the mission-0 id for the dungeon, creates
 * the reward icon once, and marks the reward as cleared, special or normal. Entering checks that
 * the dungeon can be played and asks for confirmation when it is already cleared. It then
 * dispatches to the start routine for the current region type. While enabled, the window returns
 * to the world map when infinity dungeon entry is prevented.
 */
using UnityEngine;

public class DungeonDetailScenarioGUI : WindowGUI
{
    [SerializeField]	private UILabel				uiMainMissionDescScene;

	[SerializeField]	private GameObject			uiIconParent;
	[SerializeField]	private GameObject			uiRewardClear;
    [SerializeField]    public UIButton             uiEnterButton;
    [SerializeField]	public SpriteOnOff			uiSpecialReward;

    [SerializeField]	private UILabel				uiDungeonName;

    [SerializeField]    private UILabel             uiTipTitle;
    [SerializeField]    private UILabel             uiTipDesc;
    [SerializeField]    private UILabel             uiClearTitle;

    /// <summary>
    /// Created on the first UpdateDisplay and destroyed together with this window.
    /// </summary>
    private RewardIcon  uiFirstRewardIcon;

    protected override void Awake()
    {
        uiSpecialReward.SetOffLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleNormal));
        uiSpecialReward.SetOnLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleSpecial));
    }

    protected override void OnEnable()
    {
        // Subscribed on enable and removed on disable, so events arrive only while the window is
        // active.
        EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent;
    }

    protected override void OnDisable()
    {
        EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
    }

    protected override void Start()
    {
        UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;

        uiTipTitle.text = StringTableManager.GetString(UIText.ScenarioFirstClearRewardTitle);
        uiTipDesc.text = StringTableManager.GetString(UIText.ScenarioFirstClearRewardDesc);
        uiClearTitle.text = StringTableManager.GetString(UIText.ScenarioFirstClearReward);
    }

    public override bool OpenWindow()
    {


        return base.OpenWindow ();
    }

    public override bool CloseWindow()
    {


        return base.CloseWindow ();
    }

    protected override void OnDestroy()
    {
		if (uiFirstRewardIcon != null)
		{
			UtilFunc.Destroy(uiFirstRewardIcon.gameObject);
		}
                
        if (uiEnterButton != null)
        {
            UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnEnterButtonPressed;
        }
    }

    public void UpdateDisplay(int dungeonID)
    {
        // The name comes from the current dungeon, not from dungeonID.
        uiDungeonName.text = string.Format("{0}", DungeonManager.instance.curDungeon.dgName);

        // The icon must exist before UpdateReward, which uses it without a null check.
        CreateFirstRewardIcon();

        // The description and reward both use the id of mission 0 of this dungeon rather than
        // dungeonID itself.
        int missionNoAsFirstRewardId = GameRule.GetDungeonIDAsMissionNo(dungeonID, 0);

        UpdateDesc(missionNoAsFirstRewardId);
        UpdateReward(missionNoAsFirstRewardId);
    }

    private void UpdateDesc(int dungeonID)
    {
        DungeonData missionData = DungeonDataManager.GetData(dungeonID);

        uiMainMissionDescScene.text = missionData.epiName;
    }

    private void CreateFirstRewardIcon()
    {
        // Reused across updates, so only one icon is instantiated per window.
        if (uiFirstRewardIcon != null)
        {
            return;
        }

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        RewardIcon rewardIconPrefab = widgetGUIPrefabs.rewardIconPrefab;

        uiFirstRewardIcon = Instantiate(rewardIconPrefab) as RewardIcon;
        UtilFunc.SetTransform(uiFirstRewardIcon.gameObject, uiIconParent.transform, rewardIconPrefab.transform);
        uiFirstRewardIcon.transform.localPosition = Vector3.zero;
    }

    private void UpdateReward(int dungeonID)
    {
        FirstRewardData firstRewardData = FirstRewardDataManager.GetData(dungeonID);

        // When there is no first-reward entry, the icon and the clear and special markers are hidden.
        if(firstRewardData==null)
        {
            uiFirstRewardIcon.gameObject.SetActive(false);
            uiRewardClear.SetActive(false);
            uiSpecialReward.state = ButtonState.None;
            return;
        }

        // A lord skill tied to this dungeon takes precedence over the reward data for the icon
        // display.
        int lordSkillId = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(dungeonID);
        bool isUpdateAsLordSkill = Global.IsValidValue(lordSkillId);

        if (isUpdateAsLordSkill)
        {
            uiFirstRewardIcon.UpdateDisplayAtLordSkill(lordSkillId, true);
        }
        else
        {
            uiFirstRewardIcon.UpdateDisplayAtReward(firstRewardData, true);
        }

        uiFirstRewardIcon.gameObject.SetActive(true);

        // A cleared dungeon shows the clear marker with no special or normal label. Otherwise the
        // label shows On when the reward has a valid special effect and Off when it does not.
        bool isClearDungeon = DungeonManager.instance.isClearDungeon(dungeonID);

        if(isClearDungeon)
        {
            uiRewardClear.SetActive(true);
            uiSpecialReward.state = ButtonState.None;

            return;
        }

        uiRewardClear.SetActive(false);

        bool isSpecialReward = Global.IsValidValue(firstRewardData.specialeffect);

        if(isSpecialReward)
        {
            uiSpecialReward.state = ButtonState.On;

            return;            
        }

        uiSpecialReward.state = ButtonState.Off;
    }

    private void OnEnterButtonPressed(GameObject go)
    {
        // An unplayable dungeon only plays the cancel sound.
        bool canPlayDungeon = GameRule.CanPlayDungeon(DungeonManager.instance.curDungeonId); 

        if (canPlayDungeon == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        bool isClearDungeon = DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId);

        if(isClearDungeon)
        {
            // Replaying a cleared dungeon requires the player to confirm; any result other than Ok
            // cancels.
            AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(UIText.ReplayScenarioDungeon), OnReplayeScenarioDunge);
        }
        else
        {
            EnterDungeon();
        }
    }

    private void OnReplayeScenarioDunge(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.Ok)
        {
            return;
        }

        EnterDungeon();
    }

    private void EnterDungeon()
    {
        // Infinity, guild raid and defense regions have their own start routines; every other
        // region uses the standard one.
        RegionType regionType = (RegionType)DungeonManager.instance.curRegion.regionType;

        if (regionType == RegionType.InfinityDungeon)
        {
            DungeonInfinityManager.instance.StartGame();	
        }
        else if(regionType == RegionType.GuildRaid)
        {
            DungeonManager.instance.StartGuildRaid(ServerResourceType.None);	
        }
        else if(regionType == RegionType.Defense)
        {
            DungeonDefenseManager.instance.StartGame();
        }
        else
        {
            DungeonManager.instance.StartGame();
        }
    }

    private void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        // Only EnterPreventByNotUpdate is handled. The world map is entered after the alarm
        // closes, or at once when no alarm is shown.
        if (dungeonEvent == InfinityDungeonEvent.EnterPreventByNotUpdate)
        {
            if (isShowAlram)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityReturnWorldMapByInit, OnCloseAlarm); 
            } 
            else
            {
                GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
            }
        }
    }

    private void OnCloseAlarm(MessageBoxResult result)
    {
        GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
    }
}
