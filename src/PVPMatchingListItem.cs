/*
 * One opponent row in the PvP matching list. Awake makes one portrait icon per team slot from the
 * shared player icon prefab and parents each under its slot. SetItemData looks up the opponent
 * team by index in PVPManager.instance.myMatchingPVPTeams and fills the portraits, frames, texts
 * and grade icon. UnsetItemData drops the team, so both button handlers do nothing until data is
 * set again. The portrait icons are owned by this row and are destroyed in OnDestroy.
 */
using UnityEngine;

public class PVPMatchingListItem : MonoBehaviour
{
    // opponent info
    [SerializeField]
    SpriteOnOff             uiOppCreatureListCollapseOnOff;
    [SerializeField]
    UIButton                uiOppCreatureListExpandButton;
    [SerializeField]
    UIButton                uiOppCreatureListCollapseButton;
    [SerializeField]
    UILabel                 uiOppLordLevel;
    [SerializeField]
    UILabel                 uiOppNickName;
    [SerializeField]
    UILabel                 uiOppHonourPoint;
    [SerializeField]
    UILabel                 uiOppCombatPower;

    [SerializeField]
    SpriteOnOff             uiClearOnOff;
    [SerializeField]
    SpriteOnOff             uiStartButton;
    [SerializeField]
    UISprite                uiGradeIcon;

    /// <summary>
    /// Null before the first SetItemData and after UnsetItemData. Both button handlers return early
    /// while it is null.
    /// </summary>
    PVPMonsterManager       oppPVPTeam;

    /// <summary>
    /// Awake and SetItemData index every slot up to MaxNumberOfMyPVPTeamMember, so both serialized
    /// arrays need at least that many entries.
    /// </summary>
    [SerializeField]
    GameObject[]            oppCreatureIconParents = new GameObject[GameRuleConstants.MaxNumberOfMyPVPTeamMember];
    [SerializeField]
    SpriteOnOff[]           uiOppCreatureIconOnOffs = new SpriteOnOff[GameRuleConstants.MaxNumberOfMyPVPTeamMember];
    PortraitIconAsPlayer[]  oppCreatureIcons = new PortraitIconAsPlayer[GameRuleConstants.MaxNumberOfMyPVPTeamMember];

    void Awake()
    {
        LocalizeDisplayText();

        WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // Icons are created once per row and reused by every later SetItemData. They start hidden
        // until a team fills them.
        for (int i = 0; i < GameRuleConstants.MaxNumberOfMyPVPTeamMember; ++i)
        {
            oppCreatureIcons[i] = Object.Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
            UtilFunc.SetTransform(oppCreatureIcons[i].gameObject, oppCreatureIconParents[i].transform, widgets.playerIconPrefab.transform);
            oppCreatureIcons[i].transform.localPosition = Vector3.zero;
            oppCreatureIcons[i].gameObject.SetActive(false);

            // Each icon's collider is turned off where one exists.
            if (oppCreatureIcons[i].collider != null)
            {
                oppCreatureIcons[i].collider.enabled = false;
            }
        }
    }

    void OnEnable()
    {
        UIEventListener.Get(uiOppCreatureListExpandButton.gameObject).onClick  += OnCreatureListToggleButtonPressed;
        UIEventListener.Get(uiOppCreatureListCollapseButton.gameObject).onClick += OnCreatureListToggleButtonPressed;
        UIEventListener.Get(uiStartButton.gameObject).onClick                   += OnStartButtonPressed;
    }

    void OnDisable()
    {
        if (uiOppCreatureListExpandButton != null)
        {
            UIEventListener.Get(uiOppCreatureListExpandButton.gameObject).onClick -= OnCreatureListToggleButtonPressed;
        }

        if (uiOppCreatureListCollapseButton != null)
        {
            UIEventListener.Get(uiOppCreatureListCollapseButton.gameObject).onClick -= OnCreatureListToggleButtonPressed;
        }

        if (uiStartButton != null)
        {
            UIEventListener.Get(uiStartButton.gameObject).onClick -= OnStartButtonPressed;
        }
    }

    protected void OnDestroy()
    {
        for (int i = 0; i < GameRuleConstants.MaxNumberOfMyPVPTeamMember; ++i)
        {
            if ( oppCreatureIcons[i] != null )
            {
                UtilFunc.Destroy(oppCreatureIcons[i].gameObject);
            }
        }
    }

    void LocalizeDisplayText()
    {
    }

    public void SetItemData(int index)
    {
        // An out-of-range index returns without touching the row, so it keeps its previous data
        // and active state.
        if (index < 0 || index >= PVPManager.instance.myMatchingPVPTeams.Count)
        {
            return;
        }

        oppPVPTeam = PVPManager.instance.myMatchingPVPTeams[index];
        if (oppPVPTeam == null)
        {
            // A null team hides the whole row.
            gameObject.SetActive(false);
            return;
        }

        // Slots are filled by position. An empty slot hides both its portrait and its frame and
        // sets the frame state to None.
        for (int i = 0; i < GameRuleConstants.MaxNumberOfMyPVPTeamMember; ++i)
        {
            InventoryCreatureData oppCreatureData = oppPVPTeam.GetCreatureDataAt(i);
            if ( oppCreatureData != null )
            {
                oppCreatureIcons[i].UpdateDisplay(oppCreatureData);
                oppCreatureIcons[i].gameObject.SetActive(true);

                uiOppCreatureIconOnOffs[i].state = ButtonState.On;
                uiOppCreatureIconOnOffs[i].gameObject.SetActive(true);
            }
            else
            {
                oppCreatureIcons[i].gameObject.SetActive(false);

                uiOppCreatureIconOnOffs[i].state = ButtonState.None;
                uiOppCreatureIconOnOffs[i].gameObject.SetActive(false);
            }
        }
        
        // After the loop, one frame is forced to Off at index userId % (Max - 1) + 1. That index
        // is never 0. For example, if Max were 5, userId 10 gives 10 % 4 + 1 = 3. The frame is set
        // even when that slot is empty.
        uiOppCreatureIconOnOffs[(oppPVPTeam.userId % (GameRuleConstants.MaxNumberOfMyPVPTeamMember - 1)) + 1].state = ButtonState.Off;

        // The creature list state is reset to On every time data is set.
        uiOppCreatureListCollapseOnOff.state = ButtonState.On;

        uiOppLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), oppPVPTeam.lordLevel);
        uiOppNickName.text = oppPVPTeam.nickName;
        uiOppHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), oppPVPTeam.honourPoint);
        uiOppCombatPower.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, oppPVPTeam.GetTeamCP(), false);

        // The state is cast from 1 when the team is cleared, or 0 otherwise.
        uiClearOnOff.state = (ButtonState)(oppPVPTeam.isClear ? 1 : 0);
        // The start button gets 1 only when the team is not cleared and its composition is valid,
        // and 0 otherwise.
        uiStartButton.state = (ButtonState)((!oppPVPTeam.isClear && oppPVPTeam.isValidTeamComposition) ? 1 : 0);

        PvPGradeGuide gradeGuide = PvPGradeGuideManager.GetData(oppPVPTeam.grade);
        if (gradeGuide != null)
        {
            uiGradeIcon.gameObject.SetActive(true);
            uiGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(gradeGuide.gradeIcon, string.Empty);
            uiGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(gradeGuide.gradeIcon, string.Empty);
        }
        else
        {
            uiGradeIcon.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Illustrations are cleared only while isActiveOffDirect is false. The team reference is
    /// dropped in either case.
    /// </summary>
    public void UnsetItemData()
    {
        if (GUIManager.instance.isActiveOffDirect == false)
        {
            for (int i = 0; i < GameRuleConstants.MaxNumberOfMyPVPTeamMember; ++i)
            {
                oppCreatureIcons[i].ClearIllust();
            }
        }
        oppPVPTeam = null;
    }

    /// <summary>
    /// The start button is forced Off, so a later press plays the cancel sound and does not start a
    /// game.
    /// </summary>
    public void SetSeasonOff()
    {
        uiStartButton.state = ButtonState.Off;
    }

    /// <summary>
    /// Ignored with no team or when the team is cleared. Otherwise On becomes Off, and any other
    /// state becomes On.
    /// </summary>
    void OnCreatureListToggleButtonPressed(GameObject go)
    {
        if (oppPVPTeam == null || oppPVPTeam.isClear == true)
        {
            return;
        }

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        uiOppCreatureListCollapseOnOff.state = uiOppCreatureListCollapseOnOff.state == ButtonState.On ? ButtonState.Off : ButtonState.On;
    }

    void OnStartButtonPressed(GameObject go)
    {
        // An invalid team composition returns silently, before the button state is checked.
        if ( oppPVPTeam == null || oppPVPTeam.isValidTeamComposition == false )
        {
            return;
        }

        // A start button in any state but On gives only the cancel sound.
        if ( uiStartButton.state != ButtonState.On )
        {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // start game
        PVPManager.instance.StartGame(oppPVPTeam.userId, false);
    }
}
