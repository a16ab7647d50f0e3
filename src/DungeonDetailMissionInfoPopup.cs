/*
 * Fills a dungeon info popup with a score section and a monster section. The score section's grade
 * rows depend on the stage type. The monster section totals monsters per job type into stacked
 * bars and fills a scroll view of monster icons. Opening pushes the close handler onto the input
 * controller and refreshes both sections before the base open, and closing removes the handler.
 * The score update sets additionalLevel, which is added to every displayed monster level, so it
 * runs before the monster update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DungeonDetailMissionInfoPopup : WindowGUI
{
    [SerializeField]    private UISprite[]  uiGradeIcons;
    [SerializeField]    private UIScrollView2       uiMonsterIconParent;

    [SerializeField]    private UIButton            uiCloseButton;

    [SerializeField]    private UILabel             uiScoreTitle;
    [SerializeField]    private UILabel[]           uiGradeTitles;
    [SerializeField]    private UILabel             uiGradeAlert;

    [SerializeField]    private UILabel             uiMonsterTitle;
    [SerializeField]    private UILabel             uiMonsterAlert;

    [SerializeField]    private SpriteOnOff			spriteOnOff;

    [SerializeField]    private UIButton			uiMagninifyingButton;

    [SerializeField]    private UISprite[]          uiJobSprites = new UISprite[3];
    [SerializeField]    private UILabel[]           uiJobCountes = new UILabel[3];

    [SerializeField]    private GameObject[]        uiJobGroup = new GameObject[3];
	[SerializeField]	private UILabel[]			uiGuildScoreLabel = new UILabel[4];
    /// <summary>
    /// Full bar width in local units; group labels are placed using half of it.
    /// </summary>
    public float maxJobSpriteLength = 1100f;

    private List<DungeonMonsterRaceInfo> monsterDataes = new List<DungeonMonsterRaceInfo>();
    private List<PortraitIconAsMonster> monsterIcons = new List<PortraitIconAsMonster>();
    /// <summary>
    /// Reset to 0 by every score update and set above 0 only for infinity dungeons.
    /// </summary>
    private int additionalLevel = -1;

    protected override void Awake()
    {
        uiMonsterTitle.text = StringTableManager.GetString(UIText.CommonMonsterInfo);
        uiCloseButton.titleText = StringTableManager.GetString(UIText.OK);

        uiMonsterAlert.text = StringTableManager.GetString(UIText.DungeonInfoMonsterTip);

        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
        UIEventListener.Get(uiMagninifyingButton.gameObject).onClick += OnDetailButtonEvent;

        spriteOnOff.gameObject.SetActive(true);
    }

    protected override void OnEnable()
    {
        // If the scroll view did not reset its position, its items are refreshed through the item
        // callback instead.
        bool isReset = uiMonsterIconParent.ResetPosition();

        if(isReset == false)
        {
            uiMonsterIconParent.UpdateItemCallback();
        }
    }

    protected override void OnDisable()
    {

    }

    protected override void Start()
    {

    }
    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }

        if (uiMagninifyingButton != null)
        {
            UIEventListener.Get(uiMagninifyingButton.gameObject).onClick -= OnDetailButtonEvent;
        }
    }

    public override bool OpenWindow()
    {
        // Pushing the close handler lets the input controller's back action close this popup.
        InputController.instance.PushPopup(OnCloseButtonPressed);

        UpdateDisplay();

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);

        return base.CloseWindow();
    }

    public void UpdateDisplay()
    {
        UpdateScoreInfo();
        UpdateMonsterInfo();
    }

    private void UpdateScoreInfo()
    {
        int turnLimit = 0;
        int dungeonId = DungeonManager.instance.curDungeonId;


        DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(dungeonId);
        
        additionalLevel = 0;

        for (int i = 0; i < uiGradeIcons.Length; i++)
        {
            // All grade rows are shown first; only the guild raid branch hides them again.
            uiGradeIcons[i].transform.parent.gameObject.SetActive(true);
        }

        GameStageType stageType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegion.regionId);

        spriteOnOff.state = ButtonState.On;
        uiScoreTitle.text = StringTableManager.GetString(UIText.DungeonInfoScoreLimitTitle);
		uiMagninifyingButton.gameObject.SetActive(false);


        // Infinity dungeons show a single SS row in the middle slot and return before the turn
        // table is read, so the shared grade loop below does not run.
        if (stageType == GameStageType.InfinityDungeon)
        {
            turnLimit = DungeonManager.instance.curDungeon.endTurn;
            additionalLevel = DungeonManager.instance.curDungeon.extraLevel;

            for (int i = 0; i < uiGradeIcons.Length; i++)
            {
                uiGradeIcons[i].spriteName = SpriteManager.GetScoreGradeSprite(ScoreGradeType.SS);
                uiGradeTitles[i].text = StringTableManager.GetString(UIText.InfinityDungeonScoreTurnLimitTitle);

                if (i == 1)
                {
                    uiGradeIcons[i].gameObject.SetActive(true);
                    uiGradeTitles[i].gameObject.SetActive(true);
                    continue;
                }

                uiGradeIcons[i].gameObject.SetActive(false);
                uiGradeTitles[i].gameObject.SetActive(false);
            }

            uiGradeAlert.gameObject.SetActive(false);
            uiGradeAlert.text = StringTableManager.GetString(UIText.DungeonInfoScoreTip);

            return;
        }
		else if (stageType == GameStageType.GuildRaidDungeon)
		{


            // Guild raids hide the grade row parents and fill the guild score labels. They still
            // fall through to the shared grade loop below with turnLimit 0, whose rows stay under
            // hidden parents.
            for (int i = 0; i < uiGradeIcons.Length; i++)
            {
                uiGradeIcons[i].transform.parent.gameObject.SetActive(false);
            }

			spriteOnOff.state = ButtonState.Off;
			uiMagninifyingButton.gameObject.SetActive(true);

			string[] scoreTableData = GetGuildScoreTableData();
            for (int i = 0; i < uiGuildScoreLabel.Length; i++)
			{
				// Each label gets the range row with the same index, from B up to SS.
				uiGuildScoreLabel[i].text = scoreTableData[i];
			}
			uiScoreTitle.text = StringTableManager.GetString(UIText.GuildRaidScoreInfoTitle);
			uiGradeAlert.text = StringTableManager.GetString(UIText.GuildRaidTurnGradeDesc);
		}
        else if (dungeonMissionType == DungeonMissionType.Prologue)
        {
            MissionData missionData = MissionDataManager.GetData(dungeonId);
            turnLimit = missionData.turnlimit;
            uiGradeAlert.text = StringTableManager.GetString(UIText.DungeonInfoScoreTip);
        }
        else
        {
            turnLimit = DungeonManager.instance.curMissionTurn;
            uiGradeAlert.text = StringTableManager.GetString(UIText.DungeonInfoScoreTip);
        }

        int[] scoreGrades = ScoreTurnTableManager.instance.GetScoreGrades(turnLimit);

        // Row i gets grade (i + 1) and the turn threshold scoreGrades[i], so both arrays are read
        // in matching order.
        for (int i = 0; i < uiGradeIcons.Length; i++)
        {
            uiGradeIcons[i].spriteName = SpriteManager.GetScoreGradeSprite((ScoreGradeType)(i + 1));
            uiGradeTitles[i].text = string.Format(StringTableManager.GetString(UIText.DungeonInfoScoreAsTurn), scoreGrades[i]);

            uiGradeIcons[i].gameObject.SetActive(true);
            uiGradeTitles[i].gameObject.SetActive(true);
        }

        uiGradeAlert.gameObject.SetActive(true);
    }

    private void UpdateMonsterInfo()
    {
        monsterDataes = DungeonManager.instance.monsterList;

        int countRock = 0;
        int countScissors = 0;
        int countPaper = 0;

        // Counts are weighted by each entry's count; creatures of any other job type are ignored.
        for (int i = 0; i < monsterDataes.Count; i++)
        {
            GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering (monsterDataes [i].creatureData.creatureId);

            if (numberingInfo.jobType == JobType.Rock)
            {
                countRock += monsterDataes[i].count;
            }
            else if (numberingInfo.jobType == JobType.Scissors)
            {
                countScissors += monsterDataes[i].count;
            }
            else if(numberingInfo.jobType == JobType.Paper)
            {
                countPaper += monsterDataes[i].count;
            }
        }

        int total = countRock + countScissors + countPaper;

        float[] ratio = new float[3];
        // With no monsters every ratio is 0, which avoids dividing by zero and hides all three
        // groups.
        if(total ==0)
        {
            ratio[0] = 0f;
            ratio[1] = 0f;
            ratio[2] = 0f;
        }
        else
        {
            ratio[0] = (float)countRock / (float)total;
            ratio[1] = (float)countScissors / (float)total;
            ratio[2] = (float)countPaper / (float)total;
        }

        uiJobCountes[0].text = string.Format(StringTableManager.GetString(UIText.StatInteger), countRock);
        uiJobCountes[1].text = string.Format(StringTableManager.GetString(UIText.StatInteger), countScissors);
        uiJobCountes[2].text = string.Format(StringTableManager.GetString(UIText.StatInteger), countPaper);

        float percentTotal = 0f;

        Vector3 offsetLocalPosition = uiJobGroup[0].transform.localPosition;
        offsetLocalPosition.x = 0f;
        float prevLength = 0f;

        // The bars are stacked: each sprite's fill is the running total of ratios. Each group's x
        // is half the bar width times the current plus previous running total, which is the
        // midpoint of its segment measured from the bar's start. Example with ratios 0.5, 0.25,
        // 0.25 and a width of 1100: the running totals 0.5, 0.75 and 1.0 give x values of 275,
        // 687.5 and 962.5.
        for (int i = 0; i < 3; i++)
        {
            percentTotal += ratio[i];
            uiJobSprites[i].fillAmount = percentTotal;

            float currentLength = percentTotal * maxJobSpriteLength * 0.5f;

            offsetLocalPosition.x = currentLength + prevLength;

            // An empty job hides its group without moving it.
            if(ratio[i] == 0f)
            {
                uiJobGroup[i].gameObject.SetActive(false);
            }
            else
            {
                uiJobGroup[i].gameObject.SetActive(true);
                uiJobGroup[i].transform.localPosition = offsetLocalPosition;
            }

            prevLength = currentLength;
        }

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // The scroll view gets one item per entry and calls UpdateItemsAsDraggable to fill each
        // one.
        uiMonsterIconParent.Init(monsterDataes.Count, UpdateItemsAsDraggable, widgetGUIPrefabs.monsterIconPrefab.gameObject);
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        PortraitIconAsMonster monsterIcon = item.Target.GetComponent<PortraitIconAsMonster>();

        // A reused item whose index is past the list is hidden.
        if (monsterDataes.Count <= index)
        {
            monsterIcon.gameObject.SetActive(false);
        }
        else
        {
            monsterIcon.UpdateDisplay(monsterDataes[index].monsterData);

            monsterIcon.UpdateDisplayAtCount(monsterDataes[index].count);
            // The displayed level is the monster's level plus the additionalLevel set by the score
            // section.
            monsterIcon.UpdateDisplayAtLevel(monsterDataes[index].monsterData.level + additionalLevel);
            monsterIcon.HideOtherInfo(true);

            monsterIcon.gameObject.SetActive(true);
        }

        // Each icon is tracked once, so its selection handler is attached only the first time that
        // icon is filled.
        if (monsterIcons.Contains(monsterIcon) == false)
        {
            monsterIcon.OnSelectPortraitEvent -= OnSelectIcon;
            monsterIcon.OnSelectPortraitEvent += OnSelectIcon;

            monsterIcons.Add(monsterIcon);
        }
    }

    private void OnDetailButtonEvent(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidRewardInfoPopupGUI);
        GUIManager.instance.OpenWindow(WindowType.GuildRaidRewardInfoPopupGUI);
    }

    private void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();
    }

    private void OnSelectIcon(PortraitIconBase icon)
    {
        PortraitIconAsMonster monster = (PortraitIconAsMonster)icon;

        // Icons without monster data ignore selection.
        if (monster.monsterData == null)
        {
            return;
        }

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.CharacterDetailPopupGUI);
        // The window is looked up after the Create event has been sent.
        CharacterDetailPopupGUI popup = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
        popup.UpdatePopup(monster.monsterData.monsterId, CharacterType.Monster);
        popup.HideBackground(true);
    }

	/// <summary>
	/// For each grade from B to SS, this scans the first twelve reward entries and keeps the lowest
	/// valueMin and highest valueMax among the matching entries. The first three grades show "min ~
	/// max"; SS shows only "min ~". Numbers are formatted with thousands separators.
	/// </summary>
	private string[] GetGuildScoreTableData()
	{
		string[] table = new string[4];

		double min = double.MaxValue;
		double max = 0;

		string[] titles = new string[] { "B", "A", "S", "SS" };

		int guildRaidDataCount = titles.Length * 3; //3 is difficult number.
		GuildRaidReward[] guildRaid = GuildRaidRewardManager.instance.data;
		for(int j = 0; j < titles.Length; ++j)
		{
			string key = titles[j];
			for (int i = 0; i < guildRaidDataCount; ++i)
			{
				GuildRaidReward raid = guildRaid[i];
                string rewardTitle = raid.rewardTitle;
                // The last character is read directly, so titles must be non-empty. With the
                // trailing sign stripped, "A+" and "A-" both match "A".
                char lastCharacter = rewardTitle[rewardTitle.Length - 1];
                if (lastCharacter.Equals('+') || lastCharacter.Equals('-'))
                {
                    rewardTitle = rewardTitle.Remove(rewardTitle.Length - 1);
                }
                if (rewardTitle.Equals(key))
				{
					//find index min/max in data
					if (min > raid.valueMin)
					{
						min = raid.valueMin;
					}

					if (max < raid.valueMax)
					{
						max = raid.valueMax;
					}
				}
			}

		    if (j < 3)
		    {
		        table[j] = string.Format("{0} ~ {1}", min.ToString("#,##0"), max.ToString("#,##0"));
		    }
		    else
		    {
		        table[j] = string.Format("{0} ~ ", min.ToString("#,##0"));
		    }

			// Each grade starts from a fresh range.
			min = double.MaxValue;
			max = 0;
		}

		return table;
	}
}
