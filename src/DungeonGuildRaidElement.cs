/*
 * Drives one entry of the guild raid dungeon list, used both for raid days and for scenario
 * dungeons. For day entries, UpdateDungeonElement sets the day sprites, type badge, clear toggles
 * and creature-icon area. It also creates the guild flag icon that UpdateGuildInfo fills later, so
 * it must run first. currentDungeonType decides which badge shows, whether base grades are drawn,
 * and how the enter button responds.
 */
using UnityEngine;


public class DungeonGuildRaidElement : DungeonElement
{
	#region SERIALIZED FIELDS
	[SerializeField] private UILabel uiGuildName = null;
    [SerializeField] private SpriteOnOff[] uiClearOnOff = null;	
	[SerializeField] private UISprite[] uiBackgroundsSprites = null;
	[SerializeField] private UISprite[] uiToDayIcon = null;
	[SerializeField] private UISprite[] uiLastIcon = null;
	#endregion // SERIALIZED FIELDS
	
	#region MEMBER VARIABLES
	/// <summary>
	/// Created once by CreateIcon, reused on later updates, and destroyed in OnDestroy.
	/// </summary>
	private PortraitIconAsGuildFlagSmall flagIcon = null;
	int dayIndex = 0;
	/// <summary>
	/// Set to GuildRaid by UpdateDungeonElement and overwritten by UpdateDungeonTypes; read by
	/// UpdateGrades and OnGoButtonPressed.
	/// </summary>
	DungeonType currentDungeonType;
	#endregion // MEMBER VARIABLES
	#region MONOBEHAVIOUR METHODS
	
	void Awake()
	{
		// Attached in Awake and removed in OnDestroy, so the handler survives the entry being
		// disabled and enabled again.
		UIEventListener.Get(uiDungeonEnter.gameObject).onClick += OnGoButtonPressed;
		
		string str = StringTableManager.GetString(UIText.CommonStory);
		for(int i = 0; i < uiStroyTitle.Length; i++)
		{
			uiStroyTitle[i].text = str;
		}
	}
	
	void OnEnable()
	{
		// Nothing to do.
	}
	
	void OnDisable()
	{
		// Nothing to do.
	}
	
	void Start()
	{
		// Nothing to do.
	}
	
	void OnDestroy()
	{
		if (uiDungeonEnter != null)
		{
			UIEventListener.Get(uiDungeonEnter.gameObject).onClick -= OnGoButtonPressed;
		}
		if (flagIcon != null)
		{
			UtilFunc.Destroy(flagIcon.gameObject);
		}
		for(int i = 0; i < uiBackgroundsSprites.Length; i++)
		{
			if(uiBackgroundsSprites[i] != null)
			{
				uiBackgroundsSprites[i].atlas = null;
			}
			if(uiToDayIcon[i] != null)
			{
				uiToDayIcon[i].atlas = null;
			}
			
		}
	}
	#endregion // MONOBEHAVIOUR METHODS
	#region PUBLIC METHODS
	
	/// <summary>
	/// isToday and isFutrue pick one of three looks. Today turns the clear toggles On and shows the
	/// creature area. Future turns them Off and hides it. Past sets None and shows it. While
	/// dungeon 4194448 is uncleared the list passes false and true, so every day looks like a
	/// future day.
	/// </summary>
	public void UpdateDungeonElement(DungeonData dungeon, int dayIndex, bool isToday, bool isFutrue)
	{
		_dungeonData = dungeon;
		this.dayIndex = dayIndex;
		this.currentDungeonType = DungeonType.GuildRaid;
		CreateIcon();
		UpdateImage();
		// For GuildRaid the override shows badge 0 without reading this state; badge 0's state is
		// set by the dgId check below.
		if(isFutrue)
		{
			this.UpdateDungeonTypes((int)DungeonType.GuildRaid, ButtonState.Off);
		}
		else
		{
			this.UpdateDungeonTypes((int)DungeonType.GuildRaid, ButtonState.On);
		}
		// dgId 4194416 turns badge 0 Off; every other dgId turns it On.
		if(_dungeonData.dgId == 4194416)
		{
			uiDungeonTypes[0].state = ButtonState.Off;
		}
		else
		{
			uiDungeonTypes[0].state = ButtonState.On;
		}
		for(int i = 0; i < uiClearOnOff.Length; i++)
		{
			if (isToday) 
			{
				uiClearOnOff[i].state = ButtonState.On;
			}
			else if (isFutrue) 
			{
				uiClearOnOff[i].state = ButtonState.Off;
			}
			else
			{
				uiClearOnOff[i].state = ButtonState.None;
			}
		}
		if (isToday)
		{
			uiCreatureIconParent.transform.parent.gameObject.SetActive (true);
		}
		else if (isFutrue)
		{
			uiCreatureIconParent.transform.parent.gameObject.SetActive (false);
		}
		else
		{
			uiCreatureIconParent.transform.parent.gameObject.SetActive (true);
		}
	}
	#endregion // PUBLIC METHODS
	#region PRIVATE METHODS
	/// <summary>
	/// Returns early once flagIcon exists; otherwise instantiates the small guild flag prefab under
	/// uiCreatureIconParent at zero local position and opens it.
	/// </summary>
	private void CreateIcon()
	{
		if (flagIcon != null)
		{
			return;
		}
		
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsGuildFlagSmall prefab = widgetGUIPrefabs.guildPortraitFlagSmall;
		
		flagIcon = GameObject.Instantiate(prefab) as PortraitIconAsGuildFlagSmall;
		
		UtilFunc.SetTransform(flagIcon.gameObject, uiCreatureIconParent.transform, prefab.transform);
		flagIcon.transform.localPosition = Vector3.zero;
		
		flagIcon.OpenWindow ();
	}
	
	private void UpdateImage()
	{
		// uiToDayIcon and uiLastIcon share index i, so they must be at least as long as
		// uiBackgroundsSprites.
		for(int i = 0; i < uiBackgroundsSprites.Length; i++)
		{
			uiBackgroundsSprites[i].atlas = AtlasManager.GetAtlasSelf(AtlasType.GuildRaidListMenu);
			uiBackgroundsSprites[i].spriteName = SpriteManager.GetSpriteAsGuildRaidDayBackground(dayIndex);
			uiToDayIcon[i].atlas = AtlasManager.GetAtlasSelf(AtlasType.GuildRaidListMenu);
			uiToDayIcon[i].spriteName = SpriteManager.GetSpriteAsGuildRaidTodayIcon ((GuildRaidDay)dayIndex);
			uiLastIcon[i].atlas = AtlasManager.GetAtlasSelf(AtlasType.GuildRaidListMenu);
			uiLastIcon[i].spriteName = SpriteManager.GetSpriteAsGuildraidLastDayIcon ((GuildRaidDay)dayIndex);
		}
	}
	
	/// <summary>
	/// Hides every badge, then shows badge 0 for GuildRaid or badge 1 with the given state for
	/// Scenario; any other type leaves all badges hidden.
	/// </summary>
	protected override void UpdateDungeonTypes (int dungeonType, ButtonState isClear)
	{
		this.currentDungeonType = (DungeonType)dungeonType;
		for(int i = 0; i < uiDungeonTypes.Length; i++)
		{
			uiDungeonTypes[i].gameObject.SetActive(false);
		}
		if (currentDungeonType == DungeonType.GuildRaid)
		{
			uiDungeonTypes[0].gameObject.SetActive(true);			
		}
		else if (currentDungeonType == DungeonType.Scenario)
		{
			uiDungeonTypes[1].gameObject.SetActive(true);
			uiDungeonTypes[1].state = isClear;
		}
	}
	
	protected override void UpdateDungeonNumber (int dungeonNumber)
	{
		// Nothing to do;
	}
	
	/// <summary>
	/// Only scenario entries draw the base grades.
	/// </summary>
	protected override void UpdateGrades ()
	{
		if (currentDungeonType == DungeonType.Scenario)
		{
			base.UpdateGrades ();
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// A null info or empty guild name hides the name and flag area. Otherwise flagIcon must
	/// already exist, which UpdateDungeonElement ensures.
	/// </summary>
	public void UpdateGuildInfo(GuildDailyRank guildInfo)
	{
		if (guildInfo == null || string.IsNullOrEmpty (guildInfo.guild_name))
		{
			uiGuildName.gameObject.SetActive(false);
			uiCreatureIconParent.SetActive(false);
		}
		else
		{
			uiGuildName.text = guildInfo.guild_name;
			uiGuildName.gameObject.SetActive(true);
			uiCreatureIconParent.SetActive(true);
			
			flagIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(guildInfo.guild_panel, guildInfo.guild_logo)); 
		}
	}
	
	/// <summary>
	/// A day entry enters only when its first clear toggle is On, which happens only for today.
	/// Otherwise it reports either that dungeon 4194448 is uncleared or that it is the wrong day. A
	/// scenario entry needs badge 1 On, and a locked dgId 4194560 opens the all-clear popup
	/// instead. Other types enter without checks.
	/// </summary>
	protected override void OnGoButtonPressed (GameObject go)
	{
		if(currentDungeonType == DungeonType.GuildRaid)
		{
			if (uiClearOnOff[0].state != ButtonState.On)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				if (DungeonManager.instance.isClearDungeon(4194448, false) == false)
				{
					AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidNotClearBeforeDungeon, null, false);
				}
				else
				{
					AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidNotEnterWrongDay, null, false);
				}
				return;
			}
		}
		else if (currentDungeonType == DungeonType.Scenario)
		{
			if (uiDungeonTypes[1].state != ButtonState.On)
			{
				if(_dungeonData.dgId == 4194560)
				{
					SoundManager.PlayTouchSound(UITouchSoundType.Popup);
					EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidAllClearInfoPopupGUI);
					GUIManager.instance.OpenWindow(WindowType.GuildRaidAllClearInfoPopupGUI);
				}
				else
				{
					SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				}
				return;
			}
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);		
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(_dungeonData.dgId);
	}
	#endregion // PRIVATE METHODS
}
