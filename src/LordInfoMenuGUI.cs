/*
 * Fills the lord information panel: level, experience bar, gauge pips, a row of lord skill icons
 * and the player's editable line of text. UpdateLordInfo loads lord data from the user manager,
 * refreshes the base labels, builds the skill icons once, sets their on, off and selected looks,
 * and closes the skill popup. Pressing an icon opens the skill popup and marks that skill
 * selected, and closing the popup clears the selection. The text line is sent on deselect after a
 * character check, and lord events for setting the line reload it from the user data.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class LordInfoMenuGUI : MonoBehaviour
{
    [SerializeField]
    private UILabel uiLordLevel;

    [SerializeField]
    private UILabel uiLordEXP;

    [SerializeField]
    private UISlider uiLordEXPBar;

    [SerializeField]
    private UILabel uiMyWordTitle;

    [SerializeField]
    private UILabel uiMyWordLabel;

    [SerializeField]
    private UIInput myWordInput;

    [SerializeField]
    private UnityEngine.GameObject uiSkillIconParent;

    [SerializeField]
    private UILabel uiLordSkillName;

    [SerializeField]
    private UILabel uiLordSkilDesc;

    [SerializeField]
    private LordSkillInfoPopupGUI uiLordSkillInfoPopup;

    [SerializeField]
    private Vector2 gapPosition = new Vector2(130, 0);

    [SerializeField]
    private UISprite[] uiGaugeSprites = new UISprite[ 15 ];

    [SerializeField]
    private UILabel uiLordGaugeTitle;

    [SerializeField]
    private UILabel uiLordSkillTitle;

    [SerializeField]
    private UIButton uiCostumeButton;

    private LordData lordData;
    private LordUser lordUser;


    private List<LordSkillIcon> icons = new List<LordSkillIcon>();
    /// <summary>
    /// Skill id shown in the popup, or -1 for none; UpdateLordSkill compares each icon's id with
    /// it.
    /// </summary>
    private int selectLordSkill = -1;
    /// <summary>
    /// Set by UpdateLordInfo so that the very next OnSkillIconPressed, its own call for the first
    /// skill, only clears the flag; no popup opens and no sound plays.
    /// </summary>
    private bool isFirstEnable;


    private void Awake()
    {
        uiCostumeButton.titleText = StringTableManager.GetString( UIText.Costume );
        uiMyWordTitle.text = StringTableManager.GetString( UIText.MyWordTitle );
        uiMyWordLabel.text = StringTableManager.GetString( UIText.MyWord );

        EventDelegate evt = new EventDelegate( OnMyWordSubmit );
        // The line is submitted when the input loses focus, not on each keystroke.
        this.myWordInput.onDeselect.Add( evt );
        myWordInput.defaultText = LordUserManager.instance.lordUser.myWord;

        EventGenerator.instance.OnLordEvent += OnLordEvent;

        uiLordSkillInfoPopup.OnCloseEvent += OnCloseLordSkillInfo;

        UIEventListener.Get( uiCostumeButton.gameObject ).onClick += OnClickCostume;
    }

    void OnEnable()
    {
        UpdateMyWord();
    }

    void OnDisable()
    {

    }

    private void Start()
    {       
        uiLordGaugeTitle.text = StringTableManager.GetString( UIText.CommonLordGauge );
        uiLordSkillTitle.text = StringTableManager.GetString( UIText.CommonLordSkill );
    }

    void OnDestroy()
    {
        for ( int i = 0; i < icons.Count; ++i )
        {
            if ( icons[i] != null )
            {
                UnityEngine.Object.Destroy( icons[ i ].gameObject );
            }
        }

        if ( uiCostumeButton != null )
        {
            UIEventListener.Get( uiCostumeButton.gameObject ).onClick -= OnClickCostume;
        }

        if ( EventGenerator.instance != null )
        {
            EventGenerator.instance.OnLordEvent -= OnLordEvent;
        }

        if ( uiLordSkillInfoPopup != null )
        {
            uiLordSkillInfoPopup.OnCloseEvent -= OnCloseLordSkillInfo;
        }                
    }

    public void UpdateLordInfo()
    {
        lordData = LordUserManager.instance.lordData;
        lordUser = LordUserManager.instance.lordUser;

        selectLordSkill = -1;

        UpdateBaseInfo();
        CreateLordSkillICon();
        UpdateLordSkill();

        uiLordSkillInfoPopup.CloseWindow();

        isFirstEnable = true;
        OnSkillIconPressed( ActiveDataManager.instance.data[ 0 ].lordskillId );

        gameObject.SetActive( true );
    }

    private void UpdateBaseInfo()
    {
        uiLordLevel.text = string.Format( StringTableManager.GetString( UIText.LvPlusValue ), lordData.lordLevel );

        LordLevelTable levelTable = LordLevelTableManager.GetDataWithValue( (int)eCulumType.LEVEL, lordData.lordLevel );
        if ( levelTable == null )
        {
            uiLordEXPBar.value = 1;
            uiLordEXP.text = string.Format("0/0");
        }
        else
        {
            // Experience is shown within the current level: totalExp 1000 and needExp 400 put the
            // level start at 600, so exp 700 shows 100/400 and a bar of 0.25. With no table row,
            // the bar is full and shows 0/0.
            float exp = levelTable.totalExp - levelTable.needExp;
            float percent = ( lordData.exp - exp ) / levelTable.needExp;

            uiLordEXPBar.value = percent;
            uiLordEXP.text = string.Format( "{0}/{1}", lordData.exp - exp, levelTable.needExp );
        }

        // The first lordGauge sprites are shown and the rest up to 15 are hidden, so lordGauge
        // must stay within 0 to 15 and the array must hold 15 sprites.
        for ( int i = 0; i < lordData.lordGauge; i++ )
        {
            uiGaugeSprites[ i ].gameObject.SetActive( true );
        }

        for ( int i = lordData.lordGauge; i < 15; i++ )
        {
            uiGaugeSprites[ i ].gameObject.SetActive( false );
        }
    }

    private void UpdateMyWord()
    {
        this.myWordInput.value = LordUserManager.instance.lordUser.myWord;
    }


    private void CreateLordSkillICon()
    {
        // Icons are built once, one for each ActiveDataManager entry, and reused on later calls.
        if ( icons.Count > 0 )
        {
            return;
        }

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;

        for ( int i = 0; i < ActiveDataManager.instance.data.Length; ++i )
        {
            LordSkillIcon lordSkillIcon = UnityEngine.Object.Instantiate( widgetGUIPrefabs.lordSkillIconPrefab ) as LordSkillIcon;
            UtilFunc.SetTransform( lordSkillIcon.gameObject, uiSkillIconParent.transform, widgetGUIPrefabs.lordSkillIconPrefab.transform );

            int lordSkillId = ActiveDataManager.instance.data[ i ].lordskillId;
            lordSkillIcon.UpdateSkillIcon( lordSkillId );
            lordSkillIcon.OnButtonPressedEvent += OnSkillIconPressed;

            Vector3 pos = Vector3.zero;
            // Icons lie in one row: the third icon (i = 2) sits at x = 260 with the default 130
            // gap.
            pos.x += gapPosition.x * i;

            lordSkillIcon.transform.localPosition = pos;

            icons.Add( lordSkillIcon );
        }
    }

    private void UpdateLordSkill()
    {
        for ( int i = 0; i < icons.Count; ++i )
        {
            int lordSkillId = icons[ i ].lordSkillId;

			// In a guild raid dungeon stage every icon is shown on and the enable check is
			// skipped; elsewhere a disabled skill is shown off and never marked selected.
			if ( GameStage.instance != null && GameStage.instance.stageType == GameStageType.GuildRaidDungeon )
			{
				icons[ i ].IconOn();

				if ( icons[ i ].lordSkillId == selectLordSkill )
				{
					icons[ i ].IconSelect();
				}
				else
				{
					icons[ i ].IconNoneSelect();
				}
			}
			else
			{
				if ( LordActiveSkillManager.instance.IsEnableActiveSkill( lordSkillId ) == false )
				{
					icons[ i ].IconOff();
				}
				else
				{
					icons[ i ].IconOn();

					if ( icons[ i ].lordSkillId == selectLordSkill )
					{
						icons[ i ].IconSelect();
					}
					else
					{
						icons[ i ].IconNoneSelect();
					}
				}
			}
            
        }
    }

    private void OnMyWordSubmit()
    {
        // The text is filtered first, then rejected if any single character matches the pattern's
        // ranges; on rejection nothing is sent and the input keeps its text.
        string myWord = GameRule.FilterChatMessage( this.myWordInput.label.processedText );
        char c;

        for ( int i = 0; i < myWord.Length; ++i )
        {
            c = myWord[ i ];
            string pattern = @"^[ㄱ-ㅣ가-힣]*$";
            bool b = Regex.IsMatch( c.ToString(), pattern );
            if ( b )
            {
                AlarmManager.instance.AlarmClientMessage( ClientMessage.BannedText );
                return;
            }
        }

        // The filtered text replaces what was typed before it is sent through NetworkManager.
        this.myWordInput.value = myWord;
        NetworkManager.instance.SendSetLine( myWord );
    }

    private void OnSkillIconPressed( int lordSkillId )
    {
        if ( isFirstEnable == true )
        {
            isFirstEnable = false;
            return;
        }

        // Reaching here means a real press: the popup shows the skill's data and the icon row is
        // redrawn with that skill selected.
        SoundManager.PlayTouchSound( UITouchSoundType.Popup );

        ActiveData data = ActiveDataManager.GetData( lordSkillId );
        uiLordSkillInfoPopup.UpdateDisplay( data );

        selectLordSkill = lordSkillId;

        UpdateLordSkill();
    }

    private void OnCloseLordSkillInfo()
    {
        selectLordSkill = -1;
        UpdateLordSkill();
    }

    private void OnClickCostume( GameObject go )
    {
        SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

        // The lord menu closes and the costume window opens before GetWindow fetches it to receive
        // the lord's creature and costume data.
        EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.ShopTopMenu );
        GUIManager.instance.CloseWindow( WindowType.LordMenu );
        GUIManager.instance.OpenWindow( WindowType.CostumeGUI );

        LordData data = LordUserManager.instance.lordData;

        CostumeGUI costumeGUI = GUIManager.instance.GetWindow( WindowType.CostumeGUI ) as CostumeGUI;
        costumeGUI.SetCreatureCostume( data.creatureData, data.costumeData );
    }

    private void OnLordEvent( LordEventType lordEventType, int param )
    {
        // Success and failure both reload the input from lordUser.myWord, so the input shows
        // whatever line the user data holds after either outcome.
        if ( lordEventType != LordEventType.SetMyWord && lordEventType != LordEventType.FailToSetMyWord )
        {
            return;
        }

        UpdateMyWord();
    }
}
