/*
 * Keeps one shared set of client settings and session flags. Some live only in memory; many are
 * stored with ES2 under paths built by UtilFunc.VALRITOSaveFilePath. Most stored properties load
 * lazily: the backing field starts at a sentinel (-1, None or uint.MaxValue), the first read loads
 * the saved value or a default, and the setter skips unchanged values, otherwise storing and
 * saving. A few getters reread their file on every access instead. timeScale, StopTimeScale and
 * RestoreTimeScale share isTimeStop and restoreTimeScale to pause and resume Unity's clock, and
 * dungeonTimeScale feeds timeScale while a dungeon scene is active.
 */
using UnityEngine;
using System;
using NPA;

/// <summary>
/// Only one instance exists, built by the static field initializer through the private constructor
/// and reached through the instance property.
/// </summary>
[System.Serializable]
public class GameConfig
{
	/// <summary>
	/// Values of optionGraphicQuality (0 to 2).
	/// </summary>
	public static class GraphicQuality
	{
		/// <summary>
		/// These match the 0 to 2 range that the optionGraphicQuality setter clamps to; that
		/// getter's fallback of 2 is High.
		/// </summary>
		public const int Low = 0;
		public const int Middle = 1;
		public const int High = 2;
	}

	/// <summary>
	/// Eagerly created when the type is first touched, so the NativePlatformOption file load in the
	/// constructor runs at that moment.
	/// </summary>
	private static readonly GameConfig _instance = new GameConfig();

	private bool  _isGuestMode;
	
	private LogOutType   _logOutType;

	private bool         _isTimeStop;
	/// <summary>
	/// The public field and the dungeonTimeScale_ref property reach the same value, and the
	/// property adds no checks, so writing either is equivalent.
	/// </summary>
	public float        _dungeonTimeScale_ref = -1.0f;
	/// <summary>
	/// -1 marks the value as not loaded; the dungeonTimeScale getter then loads it, and
	/// InitDungeonTimeScle puts -1 back to force a reload.
	/// </summary>
	private float        _dungeonTimeScale = -1.0f;
	
    private bool _isUsedAuto;       /*연중자동 유무 출력*/ 
    public bool isAutoReserverLordSkill; /* 군주신 인벤에서 창조물 선택시 군주 스킬 자동 변경 체크 옵션 */
    public bool isAutoPlay_ref;      /* 자동 터치 모드 on/off */
    private bool _showOnlyHaveHero;     /* 인벤토리 창조물 리스트에서 보유한 창조물만 보기 */

    private bool    _detailStatViewPercent; /* 세부능력치 표시방식 퍼센트 온오프 옵션 */
	
	/// <summary>
	/// Holds -1 until first read, then 1 or 0 for true or false; any nonzero value reads as true.
	/// </summary>
	public int          _doesGameDirectionShow = -1;
	/// <summary>
	/// The getter writes -1 back here, and saves it, when the stored region no longer counts as
	/// cleared.
	/// </summary>
	public int          _clearDirectRegionID = -1;                              // 마지막으로 이펙트를 보여준 클리어던전 ID
	
	/// <summary>
	/// -1 until first read, then the saved 0 or 1.
	/// </summary>
	public  int         _isShowedFiveStar = -1;
																				
	/// <summary>
	/// Filled only by LoadUserConfig or the setter; the getter does not load it on its own.
	/// </summary>
	private int  _openDirectDungeonID = -1;
	
// 인벤
    private CreatureInventoryIconMode _creatureIconMode = CreatureInventoryIconMode.None;
    /// <summary>
    /// None means not loaded yet; the getter replaces it with the saved value or Recent.
    /// </summary>
    private InventoryCreatureSortType _creatureSortType = InventoryCreatureSortType.None;
    /// <summary>
    /// -1 until first read; the fallback is the integer value of InventoryCreatureSortType.Recent.
    /// </summary>
    private int               _smallInventorySortIndex = -1;                  // Small Inventory 전용
    private int               _mercenaryInventorySortIndex = -1;              // Mercenary Inventory 전용
    private int               _guildRaidSetMercenaryInventorySortIndex = -1;              // Mercenary Inventory 전용
    private InventoryEquipSortType _equipSortType = InventoryEquipSortType.None;
	private int               _equipNormalDictionarySortIndex = -1;				// 장비도감 일반 정렬값
	private int               _equipSetDictionarySortIndex = -1;				// 장비도감 세트 정렬값
	private int               _equipPlatinumDictionarySortIndex = -1;			// 장비도감 플래티늄 정렬값
	
	private InventoryMonsterSortType _monsterSortType = InventoryMonsterSortType.None;
	private FriendSortType			 _friendSortType = FriendSortType.None;
	
	/// <summary>
	/// Kept in memory only; nothing here saves or loads it.
	/// </summary>
	private int					 _subScenarioReadInde = -1;
	
	private GuildSortType _guildSortType = GuildSortType.None;

	/// <summary>
	/// None triggers the language getter to derive a value from the account locale.
	/// </summary>
	private VALRITOLanguage          _language = VALRITOLanguage.None;
	public VALRITOCountry            _country = VALRITOCountry.Korea;
	/// <summary>
	/// The serverNode setter writes here, but the serverNode getter never reads this field.
	/// </summary>
	public int                   _serverNode = -1;
	/// <summary>
	/// Set by callers, consumed by SetServerNodeWithReserved, which then resets it to None.
	/// </summary>
	private VALRITOServerNode        _reservedServerNode;
	/// <summary>
	/// Set to true by SetServerNodeWithReserved; this class never sets it back to false.
	/// </summary>
	public bool isChangingServerNode;
	
	/// <summary>
	/// -1 until loaded, and also the value used for a saved channel outside 0 to 99.
	/// </summary>
	private int                  _chattingChannel = -1;
	
	/// <summary>
	/// This initializer only matters before the first read; the getter overwrites the field from
	/// disk or with true on every access.
	/// </summary>
	private bool                 _chattingWithGuild = true;
	private bool                 _chattingGuildAlarm = false;
	
	/// <summary>
	/// -1 until first read, then 1 (show) or 0 (hide).
	/// </summary>
	public int					_isShowPromotion = -1;
	
	public bool guildRaidRewardReceiveButton = false;				// 길드레이드의 아이템 보상받기 화면에서 수령 버튼을 눌렀는지 : UIWindow_GuildRaidFinalReward >
	
	/// <summary>
	/// Saved under user data, whereas policyTermsAgreement below is saved under option data.
	/// </summary>
	private int					_ageLimitAgreement = -1;
	private int					_policyTermsAgreement = -1;
	
	/// <summary>
	/// -1 until first read, then 1 or 0; the fallback is 1, so auto selection starts on.
	/// </summary>
	private int                 _autoSelectExpeditionMercenary = -1;
	private int                 _autoSelectMercenary = -1;
	
	/// <summary>
	/// Each option field below starts at -1 and is filled on the first read of its property.
	/// </summary>
	private int                 _optionSoundBGM = -1;
	private int                 _optionSoundEffect = -1;
	private int                 _optionShake = -1;
	private int                 _optionSleep = -1;
	private int                 _optionScene = -1;
	private int                 _optionGraphicQuality = -1;
	private int                 _optionGraphicFrame = -1;
	private int                 _optionDungeonUI = -1;
	
	/// <summary>
	/// Assigned once in the constructor and exposed read-only through nativePlatformOption.
	/// </summary>
	private NativePlatformOption _nativePlatformOption = null;
	
	/// <summary>
	/// None means not loaded; the getter falls back to Soul when nothing is saved.
	/// </summary>
	private RewardType			_dungeonEnterEventRewardType = RewardType.None;
	
	/// <summary>
	/// Compared directly with -1 in its getter rather than through Global.IsInvalidValue; saved
	/// under system data.
	/// </summary>
	private int					_isEnteredToy = -1;

	public EnterToyStatus statusForEnterToy;

    /*
    ** 타이틀 화면을 보여줬는지 여부.
    */
    private bool                _isShowTitleAtFirstTime = true;

    /*
    ** lobby 화면을 처음 보여줬는지 여부.
    */
    private bool                _isShowLobbyAtFirstTime = true;

	/// <summary>
	/// Overwritten from disk on every getter call, so it mainly serves the setter's equality check.
	/// </summary>
	private GoogleGamesLoginStatus _requireGoogleGamesLogin = GoogleGamesLoginStatus.None;
	private bool				   _isConnectAccoutnAtTitle = false;						// 타이틀에서 계정 연결을 시도했는지(자동로그인)
	private bool				   _isInspectServer = false;						// 로비에서 서버점검 화면을 보여줬는지

    /// <summary>
    /// Mirrors the last value pushed to Time.timeScale; it is not updated while isTimeStop is true.
    /// </summary>
    private float           _timeScale = 1.0f;
	
	/// <summary>
	/// uint.MaxValue marks the count as not loaded, since -1 is not available for an unsigned
	/// field.
	/// </summary>
	private uint		_gameRunCount = uint.MaxValue;
	
	public bool gcCollect = true;					// 포인터가 가리키는 객체를 free 시키면서 삭제할 것인가?
	public bool objectCaching = true;				// PoolManager에 객체들을 보관할 것인가?
	public bool assetBundleCaching = true;			// asset bundle의 캐싱 조건
	public bool unloadAsset = true;					// 객체를 해제하면서 asset bundle의 unload(bool) 조건
	
	/// <summary>
	/// Initializes a new instance of the <see cref="GameConfig"/> class.
	/// </summary>
	private GameConfig()
	{
		// Loaded here and never reassigned, so changes to the file after startup are not seen.
		_nativePlatformOption = LocalData.LoadOption <NativePlatformOption> (GameDefs.nativePlatformOptionFilePath);
	}
	/// <summary>
	/// Load based Platform
	/// </summary>
	public bool isGuestMode
	{
		get 
		{
			return _isGuestMode;
		}
		set
		{
			_isGuestMode = value;
		}
	}
		
	public LogOutType logOutType
	{
		get 
		{ 
			return _logOutType;
		}
		set
		{
			_logOutType = value;
		}
	}

	/// <summary>
	/// Load based User
	/// </summary>
	
	public float timeScale
	{
		get
		{
            return _timeScale;
		}
		// Every accepted value is written through to Unity's Time.timeScale, so this setter is the
		// single path that changes game speed.
		set
		{
			//유저가 인게임 매뉴버튼으로 게임을 멈출 경우빼고는
			//비정상으로 인한 타임스케일이 0인 상황이 온다
			if ( isTimeStop == true )
			{
				// While paused, the requested speed is parked for RestoreTimeScale instead of
				// applied, so Time.timeScale stays at the 0 set by StopTimeScale and the latest
				// request wins on resume.
				restoreTimeScale = value;
				return;
			}
			
			// Bounded to 0..3 before reaching Unity, e.g. a request of 5 is applied as 3.
			_timeScale = UtilFunc.MinMax(0.0f, value, 3.0f);
			Time.timeScale = _timeScale;
		}
	}


	/// <summary>
	/// The speed to return to after a pause; written by StopTimeScale and by the timeScale setter
	/// while paused, and read by RestoreTimeScale.
	/// </summary>
	private float restoreTimeScale = 1.0f;
	/// <summary>
	/// Load based System
	/// </summary>
	public bool                 isTimeStop
	{
		get {return _isTimeStop;}
		set {_isTimeStop = value;}
	}

	
	public float       dungeonTimeScale_ref
	{
		get
		{
			return _dungeonTimeScale_ref;
		}
		set
		{
			_dungeonTimeScale_ref = value;
		}
	}
	
	/// <summary>
	/// Fixed at 2.0; the dungeonTimeScale setter compares against it.
	/// </summary>
	public float       dungeonTimeMaxScale
	{
		get
		{
			float value = 2.0f;

			return value;
		}
	}
	
	public float       dungeonTimeScale
	{
		get
		{
			// Loads lazily from option data, falling back to 1.0 when nothing is saved.
			if ( Global.IsInvalidValue(_dungeonTimeScale) == true )
			{
				string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");		
				_dungeonTimeScale = (ES2.Exists(path) == true ) ? ES2.Load<float>(path) : 1.0f;

				// Any loaded speed under 0.99 becomes 1.0, e.g. a saved 0.5 reads back as 1.0,
				// although the setter itself accepts values down to 0.
				if (_dungeonTimeScale < 0.99f )
					_dungeonTimeScale = 1.0f;
			}
			
		    return _dungeonTimeScale;
		}
		set
		{
			// Values above the maximum reset to normal speed instead of being capped: 2.5 becomes
			// 1.0, while 1.5 stays 1.5 and -1 becomes 0 through MinMax.
			float maxTimeScale = dungeonTimeMaxScale;
			if( value > maxTimeScale )
			{
				_dungeonTimeScale = 1.0f;
			}
			else
			{
				_dungeonTimeScale = UtilFunc.MinMax(0.0f, value, maxTimeScale);
			}
			
			// The new speed reaches Unity only in a dungeon scene; elsewhere it is just stored.
			// Nothing is saved here; SaveGameSpeed writes it to disk.
			if( GameApp.instance.gameSceneType == GameSceneType.Dungeon )
				timeScale = _dungeonTimeScale;
		}
	}

	public bool                isUsedAuto
	{
		get {return _isUsedAuto;}
		set {_isUsedAuto = value;}
	}

    /// <summary>
    /// Only InitAutoPlay, SetAutoPlay and LoadAutoPlay change this, and only SetAutoPlay also
    /// updates the UI and players.
    /// </summary>
    public bool isAutoPlay { get; private set; }

    /// <summary>
    /// Load based System
    /// </summary>
    public void SetCountryCode(int countryCode)
    {
		// Casts the raw integer to VALRITOCountry without a range check, so unknown codes give
		// unnamed enum values.
		country = (VALRITOCountry)countryCode;
    }

    public void SetServerNode(int countryCode, bool isForce)
    {
		// Maps the country to a node with Global.GetNodeFromCountry and passes the result on with
		// the same force flag.
		SetServerNode(Global.GetNodeFromCountry((VALRITOCountry)countryCode), isForce);
    }

	public void SetServerNode(VALRITOServerNode newServerNode, bool isForce)
    {
        // The current node is read through serverNode, whose getter returns Japan, so this None
        // test does not pass and only isForce leads to assignment through the serverNode setter.
        if (serverNode == VALRITOServerNode.None || isForce == true)
		{
			serverNode = newServerNode;
		}
    }
	
	public void SetServerNodeWithDefault()
    {
		// Not forced, so it goes through the same None check as any other unforced call.
		SetServerNode(VALRITOServerNode.Global, false);
    }
	
	public void SetServerNodeWithReserved(bool isChanging = true)
	{
		SetServerNode(reservedServerNode, true);
		// The game server URL is looked up after the forced set, so it follows whatever serverNode
		// reports at that point.
		NetworkDefine.urlGameServer = NetworkDefine.GetServerAddress(serverNode);
		// Clearing the reservation means a second call without a new reservation would apply None.
		reservedServerNode = VALRITOServerNode.None;
		if ( isChanging == true )
			isChangingServerNode = true;
	}

    /// <summary>
    /// Load based User
    /// </summary>
    public void SaveGameSpeed()
    {

        try
        {
            // If the speed was never loaded, the saved value, or 1.0, is loaded and written back,
            // so the file exists afterwards. Unlike the dungeonTimeScale getter, this path does
            // not raise speeds under 0.99.
            if (Global.IsInvalidValue(_dungeonTimeScale) == true)
            {
                string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                _dungeonTimeScale = (ES2.Exists(tempPath) == true) ? ES2.Load<float>(tempPath) : 1.0f;


                tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                ES2.Save(_dungeonTimeScale, tempPath);
            }
            else
            {
                // Otherwise the in-memory speed, which may have been set by the dungeonTimeScale
                // setter, is written as is.
                string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                ES2.Save(_dungeonTimeScale, tempPath);
            }
        }
        catch (System.Exception) { }

    }

	/// <summary>
	/// Resetting to -1 makes the next dungeonTimeScale read reload from disk, so any speed not
	/// written by SaveGameSpeed is lost.
	/// </summary>
	public void InitDungeonTimeScle()
	{
		_dungeonTimeScale = -1.0f;
	}
	
	/// <summary>
	/// Load Based DungeonStage
	/// </summary>
	public void InitAutoPlay()
	{
		// Changes only the flag; the menu button and players keep their current state, and nothing
		// is saved.
		isAutoPlay = false;
	}
	
	public void ToggleAutoPlay()
	{
		// Goes through SetAutoPlay so the menu button and every player follow the new value.
		SetAutoPlay(! isAutoPlay);
	}
	
	public void SetAutoPlay(bool value)
	{
		isAutoPlay = value;
		// The menu window may be absent, in which case only the players are updated.
		MenuButtonGUI uiDialog = GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI;
		if (uiDialog != null)
		{
			uiDialog.SetAutoButtonState(isAutoPlay);
		}
		
		// Entries of playerCamp that are not Player are skipped by the as cast. GameStage.instance
		// must exist for this loop to run.
		for(int i = 0; i < GameStage.instance.playerCamp.Count; ++i)
		{
			Player player = GameStage.instance.playerCamp[i] as Player;
			if (player != null)
			{
				player.SetAutoPlay(isAutoPlay);
			}
		}
	}
	
	public void LoadAutoPlay(bool isClear)
	{
		bool isAutoPlayValue = false;
		// The saved value is used only when isClear is true; otherwise auto play always starts
		// off, e.g. LoadAutoPlay(false) gives false even if true was saved.
		if (isClear == true)
		{
			string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isAutoPlay");
			isAutoPlayValue = ES2.Exists(path) == true ? ES2.Load<bool>(path) : false;
		}
		isAutoPlay = isAutoPlayValue;
	}
	
	public void SaveAutoPlay()
	{
		// When DungeonManager reports the current region equals 256, nothing is saved and the
		// previously stored value stays on disk.
		if (DungeonManager.instance.IsEqaulCurRegionID(256) == true)
		{
			return;
		}
		
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isAutoPlay");
		ES2.Save(isAutoPlay, path);
	}
	
	public bool               doesGameDirectionShow
	{
		get 
		{
			// An unset value falls back to 1, so the getter returns true; no saved value is read
			// here.
			if( Global.IsInvalidValue(_doesGameDirectionShow) )
				_doesGameDirectionShow = (int)1;

			return _doesGameDirectionShow == 0 ? false : true;
		}
		set
		{
            // Stored as 1 or 0; setting the current value again returns early.
            int intValue = value == true ? 1 : 0;
			if (_doesGameDirectionShow == intValue)
				return;
			
			_doesGameDirectionShow = intValue;

			string DoesGameDirectionShow = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "doesGameDirectionShow"); 
		}
	}
	
	public int               clearDirectRegeionID
	{
		get 
		{
			// Loaded lazily from user data; with no saved file it stays -1.
			if( Global.IsInvalidValue(_clearDirectRegionID) )
			{
				string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "clearDirectRegionID");
				_clearDirectRegionID = (ES2.Exists(path) == true) ? ES2.Load<int>(path) : -1;
			}
			
			// 디멘션 브레이크도 클리어 체크에 포함
			if( Global.IsValidValue(_clearDirectRegionID) )
			{
			    // Region 1280 is checked against DimensionBreakManager.IsAllClear; every other
			    // region is checked as a cleared main mission in DungeonManager.
			    if( _clearDirectRegionID == 1280 )
                {
					// Resetting goes through the property setter, so -1 is also saved, and the
					// check repeats on every read while a valid ID is held.
					if( DimensionBreakManager.instance.IsAllClear() == false )
						clearDirectRegeionID = -1;
				}
			    else
			    {
                    if (DungeonManager.instance.IsClearRegion(_clearDirectRegionID, DungeonMissionType.Main) == false)
                        clearDirectRegeionID = -1;
                }
			    
			}
			
			return _clearDirectRegionID;
		}
		set
		{
			// Unchanged values skip the save; otherwise the new ID is written to user data.
			if (_clearDirectRegionID == value)
				return;
			
			_clearDirectRegionID = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "clearDirectRegionID");
            ES2.Save(_clearDirectRegionID, flamePath);
		}
	}	
	
	public bool                isShowedFiveStar
	{
		get 
		{
			if( Global.IsInvalidValue(_isShowedFiveStar) )
			{
				string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowedFiveStar");
				// Defaults to 0 (false) when nothing is saved; any nonzero saved value reads as
				// true.
				_isShowedFiveStar = (ES2.Exists(path) == true) ? ES2.Load<int>(path) : 0;
			}
			
			return _isShowedFiveStar == (int)0 ? false : true;
		}
		set
		{
			int intValue = value == true ? 1 : 0;
			if (_isShowedFiveStar == intValue)
				return;
			
			_isShowedFiveStar = intValue;
			
			string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowedFiveStar");
			ES2.Save(_isShowedFiveStar, path);
		}
	}
	
	/// <summary>
	/// Load based System
	/// </summary>
	public int                 openDirectDungeonID
	{
		get {return _openDirectDungeonID;}
		set 
		{
			// The setter saves under the same key that LoadUserConfig reads, so a value set here
			// returns on the next load.
			if (_openDirectDungeonID == value)
				return;
			
			_openDirectDungeonID = value;
			
			string openDirectionID = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "openDirectionID");
			
            ES2.Save(_openDirectDungeonID, openDirectionID);
		}
	}
	
	/// <summary>
	/// Load based User
	/// </summary>
	public CreatureInventoryIconMode creatureIconMode
	{
		get
		{
			// None means not loaded; the fallback is Image, and the enum is saved as int.
			if (_creatureIconMode == CreatureInventoryIconMode.None)
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureIconMode");
				_creatureIconMode = (ES2.Exists(flamePath) == true) ? (CreatureInventoryIconMode)ES2.Load<int>(flamePath) : CreatureInventoryIconMode.Image;
			}
			
			return _creatureIconMode;
		}
		set
		{
			if (_creatureIconMode == value)
				return;
				
			_creatureIconMode = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureIconMode");
            ES2.Save((int)_creatureIconMode, flamePath);
		}
	}
	
	public bool showOnlyHaveHero
	{
		get
		{
			// Reads the file on every access, so the cached field only reflects the last read for
			// the setter's equality check.
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showOnlyHaveHero");
			_showOnlyHaveHero = (ES2.Exists(flamePath) == true) ? ES2.Load<bool>(flamePath) : false;
			
			return _showOnlyHaveHero;
		}
		set
		{
			if (_showOnlyHaveHero == value)
				return;
				
			_showOnlyHaveHero = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showOnlyHaveHero");
            ES2.Save(_showOnlyHaveHero, flamePath);
		}
	}
	
	public InventoryCreatureSortType creatureSortType
	{
		get
		{
			// Falls back to Recent when nothing is saved; saved as int.
			if (_creatureSortType == InventoryCreatureSortType.None)
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureSortType");
				_creatureSortType = (ES2.Exists(flamePath) == true) ? (InventoryCreatureSortType)ES2.Load<int>(flamePath) : InventoryCreatureSortType.Recent;
			}
			
			return _creatureSortType;
		}
		set
		{
			if (_creatureSortType == value)
				return;
				
			_creatureSortType = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureSortType");
            ES2.Save((int)_creatureSortType, flamePath);
		}
	}
	
	
    /// <summary>
    /// Inventory 소환진, 소환 재료 좌측 팝업 리스트 UI 전용
    /// </summary>
    public int smallInventorySortIndex
	{
		get
		{
			// No range check on either side; the fallback is Recent's integer value, shared with
			// the other small-list sort indexes.
			if (Global.IsInvalidValue(_smallInventorySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "smallInventorySortIndex");
                _smallInventorySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryCreatureSortType.Recent;
			}
			
			return _smallInventorySortIndex;
		}
		set
		{
			if (_smallInventorySortIndex == value)
				return;
				
			_smallInventorySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "smallInventorySortIndex");
            ES2.Save(_smallInventorySortIndex, flamePath);
		}
	}
	
	/// <summary>
	/// Mercenary 적용 중 인 상태
	/// </summary>
    public int mercenaryInventorySortIndex
	{
		get
		{
			// Same lazy pattern as smallInventorySortIndex, under its own key.
			if (Global.IsInvalidValue(_mercenaryInventorySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mercenaryInventorySortIndex");
                _mercenaryInventorySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryCreatureSortType.Recent;
			}
			
			return _mercenaryInventorySortIndex;
		}
		set
		{
			if (_mercenaryInventorySortIndex == value)
				return;
				
			_mercenaryInventorySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mercenaryInventorySortIndex");
            ES2.Save(_mercenaryInventorySortIndex, flamePath);
		}
	}

	/// <summary>
	/// 길드레이드 적용 중 인 상태
	/// </summary>
    public int guildRaidSetMercenaryInventorySortIndex
	{
		get
		{
			// Kept under a separate key from mercenaryInventorySortIndex, so the two lists
			// remember their sort independently.
			if (Global.IsInvalidValue(_guildRaidSetMercenaryInventorySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "guildRaidSetMercenaryInventorySortIndex");
                _guildRaidSetMercenaryInventorySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryCreatureSortType.Recent;
			}
			
			return _guildRaidSetMercenaryInventorySortIndex;
		}
		set
		{
			if (_guildRaidSetMercenaryInventorySortIndex == value)
				return;
				
			_guildRaidSetMercenaryInventorySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "guildRaidSetMercenaryInventorySortIndex");
            ES2.Save(_guildRaidSetMercenaryInventorySortIndex, flamePath);
		}
	}
	
	public InventoryEquipSortType equipSortType
	{
		get
		{
			// Falls back to InventoryEquipSortType.Recent and saves the enum as int.
			if (_equipSortType == InventoryEquipSortType.None)
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSortType");
				_equipSortType = (ES2.Exists(flamePath) == true) ? (InventoryEquipSortType)ES2.Load<int>(flamePath) : InventoryEquipSortType.Recent;
			}
			
			return _equipSortType;
		}
		set
		{
			if (_equipSortType == value)
				return;
				
			_equipSortType = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSortType");
            ES2.Save((int)_equipSortType, flamePath);
		}
	}
	
    public int equipNormalDictionarySortIndex
	{
		get
		{
			// Each equipment dictionary tab (normal, set, platinum) keeps its own key, all
			// defaulting to InventoryEquipSortType.Recent as int.
			if (Global.IsInvalidValue(_equipNormalDictionarySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipNormalDictionarySortIndex");
                _equipNormalDictionarySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryEquipSortType.Recent;
			}
			
			return _equipNormalDictionarySortIndex;
		}
		set
		{
			if (_equipNormalDictionarySortIndex == value)
				return;
				
			_equipNormalDictionarySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipNormalDictionarySortIndex");
            ES2.Save(_equipNormalDictionarySortIndex, flamePath);
		}
	}
	
    public int equipSetDictionarySortIndex
	{
		get
		{
			if (Global.IsInvalidValue(_equipSetDictionarySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSetDictionarySortIndex");
                _equipSetDictionarySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryEquipSortType.Recent;
			}
			
			return _equipSetDictionarySortIndex;
		}
		set
		{
			if (_equipSetDictionarySortIndex == value)
				return;
				
			_equipSetDictionarySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSetDictionarySortIndex");
            ES2.Save(_equipSetDictionarySortIndex, flamePath);
		}
	}
	
    public int equipPlatinumDictionarySortIndex
	{
		get
		{
			if (Global.IsInvalidValue(_equipPlatinumDictionarySortIndex))
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipPlatinumDictionarySortIndex");
                _equipPlatinumDictionarySortIndex = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : (int)InventoryEquipSortType.Recent;
			}
			
			return _equipPlatinumDictionarySortIndex;
		}
		set
		{
			if (_equipPlatinumDictionarySortIndex == value)
				return;
				
			_equipPlatinumDictionarySortIndex = value;
			
			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipPlatinumDictionarySortIndex");
            ES2.Save(_equipPlatinumDictionarySortIndex, flamePath);
		}
	}
	
	public InventoryMonsterSortType monsterSortType
	{
		get
		{
			// Falls back to Recent when nothing is saved.
			if (_monsterSortType == InventoryMonsterSortType.None)
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "monsterSortType");
				_monsterSortType = (ES2.Exists(flamePath) == true) ? (InventoryMonsterSortType)ES2.Load<int>(flamePath) : InventoryMonsterSortType.Recent;
			}
			
			return _monsterSortType;
		}
		set
		{
			if (_monsterSortType == value)
				return;
				
			_monsterSortType = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "monsterSortType");
            ES2.Save((int)_monsterSortType, flamePath);
		}
	}
	
	public FriendSortType friendSortType
	{
		get
		{
			if (_friendSortType == FriendSortType.None)
			{
				//친구창은 옵션으로 보관 아직 메인에서 없으니
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "FriendSortType");
				// Falls back to Online when nothing is saved.
				_friendSortType = (ES2.Exists(flamePath) == true) ? (FriendSortType)ES2.Load<int>(flamePath) : FriendSortType.Online;
			}
			
			return _friendSortType;
		}
		set
		{
			if (_friendSortType == value)
				return;
				
			_friendSortType = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "FriendSortType");
            ES2.Save((int)_friendSortType, flamePath);
		}
	}
	
	/// <summary>
	/// Memory only; it resets to -1 for each new process.
	/// </summary>
	public int subScenarioReadInde
	{
		get
		{
			return _subScenarioReadInde;
		}
		set
		{
			_subScenarioReadInde = value;
		}
	}
	
	/// <summary>
	/// 세부능력치 퍼센트 옵션
	/// </summary>
	public bool detailStatViewPercent
	{
		get 
		{
			return _detailStatViewPercent;
		}
		set
		{
			// Memory only; the equality check just skips a redundant assignment.
			if (_detailStatViewPercent == value)
			{
				return;
			}
			
			_detailStatViewPercent = value;
		}
	}
	
	public GuildSortType guildSortType
	{
		get
		{
			if (_guildSortType == GuildSortType.None)
			{
				//길드창은 옵션으로 보관 아직 메인에서 없으니
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "GuildSortType");
				// Falls back to Level when nothing is saved.
				_guildSortType = (ES2.Exists(flamePath) == true) ? (GuildSortType)ES2.Load<int>(flamePath) : GuildSortType.Level;
			}
			
			return _guildSortType;
		}
		set
		{
			if (_guildSortType == value)
				return;
				
			_guildSortType = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "GuildSortType");
            ES2.Save((int)_guildSortType, flamePath);
		}
	}
	
	public VALRITOLanguage language
	{
		get 
		{
			if (_language == VALRITOLanguage.None)
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "VALRITOLanguage");
				// The locale conversion returns Japanese whatever locale NPAccount reports, so a
				// first read yields Japanese.
				_language = ConvertTo(NPAccount.Instance.getLocale());
                // Any language whose byte value is 8 or more is replaced by Japanese.
                if ( (byte)_language >= 8 )
					_language = VALRITOLanguage.Japanese;
			}
			
			return _language;
		}
		set
		{
			if (_language == value)
				return;
				
			_language = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "VALRITOLanguage");
            // The choice is not saved with ES2; it is handed to NPAccount as a locale, and then
            // language and lobby events fire so listeners refresh.
            NPAccount.Instance.setLocale(ConvertTo(value));

			EventGenerator.instance.UpdateLanguage();
			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.ChangeLanguageOnLobby);
		}
	}
	
	public VALRITOCountry country
	{
		get
		{
			return _country;
		}
		set
		{
			_country = value;
		}
	}
	
	public VALRITOServerNode serverNode
	{
		get
		{
			// Returns Japan whatever was assigned.
			return VALRITOServerNode.Japan;
		}
		set
		{
			// Stores the constant 4 in _serverNode whatever value is passed.
			_serverNode = 4;
		}
	}
	
	public VALRITOServerNode reservedServerNode 
	{
		get { return _reservedServerNode; }
		set { _reservedServerNode = value; }
	}
	
	
	/// <summary>
	/// 채팅창 채널관련
	/// </summary>
	public int chattingChannel
	{
		get 
		{
			if ( Global.IsInvalidValue(_chattingChannel) == true )
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingChannel");
				_chattingChannel = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : -1;

				// Loaded channels outside 0 to 99 become -1, e.g. a saved 150 reads as -1. The
				// setter does not apply this range.
				if ( _chattingChannel < 0 || 
	 				 _chattingChannel > 99 )   //exception
					_chattingChannel = -1;
			}
			
			return _chattingChannel;
		}
		set
		{
			if (_chattingChannel == value)
				return;
				
			_chattingChannel = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingChannel");
            ES2.Save(_chattingChannel, flamePath);
		}
	}
	
	public bool chattingWithGuild
	{
		get
		{
			string varPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingWithGuild");
			// Rereads the file on every access, defaulting to true; the setter saves even when the
			// value is unchanged.
			_chattingWithGuild = (ES2.Exists(varPath) == true) ? ES2.Load<bool>(varPath) : true;
			
			return _chattingWithGuild;
		}
		set
		{
			_chattingWithGuild = value;
			
			string varPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingWithGuild");
            ES2.Save(_chattingWithGuild, varPath);
		}
	}
	
	public bool chattingGuildAlarm
	{
		get
		{
			string varPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "chattingGuildAlarm");
			// Saved under user data, unlike chattingWithGuild, and defaults to false.
			_chattingGuildAlarm = (ES2.Exists(varPath) == true) ? ES2.Load<bool>(varPath) : false;
			
			return _chattingGuildAlarm;
		}
		set
		{
			_chattingGuildAlarm = value;
			
			string varPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "chattingGuildAlarm");
            ES2.Save(_chattingGuildAlarm, varPath);
		}
	}
	
	public bool isShowPromotion
	{
		get
		{
			if ( Global.IsInvalidValue(_isShowPromotion) == true )
			{
				// Starts from 1 and drops to 0 only when a saved 0 exists; any other saved number,
				// e.g. 5, still shows promotions.
				_isShowPromotion = 1;
					
				string varPath1 = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showPromotion");
				
				if ( ES2.Exists(varPath1) == true && ES2.Load<int>(varPath1) == 0 )
				{
					_isShowPromotion = 0;
				}
			}	
			
			return _isShowPromotion > 0 ? true : false;
		}
		set
		{
			int newValue = ( value == true ) ? 1 : 0;
			if ( _isShowPromotion == newValue )
				return;
				
			_isShowPromotion = newValue;
			
			string varPath1 = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showPromotion");
            ES2.Save(_isShowPromotion, varPath1);
		}
	}
	
	public int ageLimitAgreement
	{
		get
		{
			// Saved under user data. The setter stores whatever integer it receives.
			if ( Global.IsInvalidValue(_ageLimitAgreement) == true )
			{
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "ageLimitAgreement");
				_ageLimitAgreement = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : -1;
			}
			
			return _ageLimitAgreement;
		}
		set
		{
			if (_ageLimitAgreement == value)
				return;
				
			_ageLimitAgreement = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "ageLimitAgreement");
            ES2.Save(_ageLimitAgreement, flamePath);
		}
	
	}
		
	
	public int policyTermsAgreement
	{
		get
		{	
			if ( Global.IsInvalidValue(_policyTermsAgreement) == true )
			{
				// Same pattern as ageLimitAgreement but saved under option data.
				string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "policyTermsAgreement");
				_policyTermsAgreement = (ES2.Exists(flamePath) == true) ? ES2.Load<int>(flamePath) : -1;
			}
			
			return _policyTermsAgreement;
		}
		set
		{
			if (_policyTermsAgreement == value)
				return;
				
			_policyTermsAgreement = value;

			string flamePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "policyTermsAgreement");
            ES2.Save(_policyTermsAgreement, flamePath);
		}
	}
	
	public bool autoSelectExpeditionMercenary
	{
		get
		{
			if ( Global.IsInvalidValue(_autoSelectExpeditionMercenary) == true )
			{
			    string flamePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "autoSelectExpeditionMercenary" );
			    // Saved under user data, defaulting to 1; any positive stored value reads as true.
			    _autoSelectExpeditionMercenary = ES2.Exists( flamePath ) == true ? ES2.Load<int>( flamePath ) : 1;
            }
			
			return _autoSelectExpeditionMercenary > 0 ? true : false;
		}
		set
		{
			int newValue = ( value == true ) ? 1 : 0;
			if ( _autoSelectExpeditionMercenary == newValue )
				return;
				
			_autoSelectExpeditionMercenary = newValue;
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "autoSelectExpeditionMercenary");
            ES2.Save( _autoSelectExpeditionMercenary, userKey1 );
		}
	}
	
	public bool autoSelectMercenary
	{
		get
		{
			if ( Global.IsInvalidValue(_autoSelectMercenary) == true )
			{
			    string flamePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "autoSelectMercenary" );
			    // Saved under option data, unlike the expedition variant.
			    _autoSelectMercenary = ES2.Exists( flamePath ) == true ? ES2.Load<int>( flamePath ) : 1;
			}
			
			return _autoSelectMercenary > 0 ? true : false;
		}
		set
		{
			int newValue = ( value == true ) ? 1 : 0;
			if ( _autoSelectMercenary == newValue )
				return;
				
			_autoSelectMercenary = newValue;

			// The RepeatPlay event fires after the field changes but before the save.
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.ChangeAutoSelectMercenary);

			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "autoSelectMercenary" );
            ES2.Save(_autoSelectMercenary, userKey1);
		}
	}
	
    public int optoinSoundBGM
	{
		get
		{
			if ( Global.IsInvalidValue(_optionSoundBGM) == true )
			{
			    string sfrPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSoundBGM" );
			    // Defaults to 1 when nothing is saved.
			    _optionSoundBGM = ES2.Exists( sfrPath ) == true ? ES2.Load<int>( sfrPath ) : 1;
			}
			
			return _optionSoundBGM;
		}
		set
		{
			// The equality test runs before clamping, so setting 5 over a stored 1 still clamps to
			// 1 and rewrites the same value.
			if (_optionSoundBGM == value)
				return;
				
			_optionSoundBGM = Mathf.Clamp(value, 0, 1);

            string aPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSoundBGM" );
            ES2.Save(_optionSoundBGM, aPath);
		}
	}

    public int optionSoundEffect
	{
		get
		{
			if ( Global.IsInvalidValue(_optionSoundEffect) == true )
			{
                string aPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSoundEffect" );
                _optionSoundEffect = ES2.Exists( aPath ) == true ? ES2.Load<int>( aPath ) : 1;
			}
			
			return _optionSoundEffect;
		}
		set
		{
			if (_optionSoundEffect == value)
				return;

			//옵션 변경시 공격, 스킬 등 업데이트
			bool mute = (value == 0) ? true : false;
			// Only a raw value of exactly 0 mutes loop sounds, and this happens before the clamped
			// value is stored.
			SoundManager.instance.MuteLoopSound(mute);
				
			_optionSoundEffect = Mathf.Clamp(value, 0, 1);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSoundEffect" );
            ES2.Save(_optionSoundEffect, userKey1);
		}
	}
	
    public int optionShake
	{
		get
		{
			if ( Global.IsInvalidValue(_optionShake) == true )
			{
				string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionShake" );
				// Defaults to 0 when nothing is saved; the setter clamps to 0..1.
				_optionShake = ES2.Exists(userKey1) == true ? ES2.Load<int>(userKey1) : 0;
			}
			
			return _optionShake;
		}
		set
		{
			if (_optionShake == value)
				return;

			_optionShake = Mathf.Clamp(value, 0, 1);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionShake" );
            ES2.Save(_optionShake, userKey1);
		}
	}
	
    public int optionSleep
	{
		get
		{
			if ( Global.IsInvalidValue(_optionSleep) == true )
			{
				string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSleep" );
				// Defaults to -1 when nothing is saved.
				_optionSleep = ES2.Exists(userKey1) == true ? ES2.Load<int>(userKey1) : -1;
			}
			
			return _optionSleep;
		}
		set
		{
			if (_optionSleep == value)
				return;
			
			_optionSleep = value;
			
			// Only -1 and -2 are kept; any other value, e.g. 30, is replaced by -1 before saving.
			if ( _optionSleep != -1 && _optionSleep != -2 )
			{
				_optionSleep = -1;
			}
				
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionSleep" );
            ES2.Save(_optionSleep, userKey1);
			
			// The stored value is applied at once through GameRule.SetScreenSleepTimeOut.
			GameRule.instance.SetScreenSleepTimeOut( _optionSleep, true );
		}
	}
	
	public NativePlatformOption nativePlatformOption
	{
		get
		{
			return _nativePlatformOption;
		}
	}
	
    public int optionScene
	{
		get
		{
			if ( Global.IsInvalidValue(_optionScene) == true )
			{
			    string sfrPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionScene" );
			    // Defaults to 0 when nothing is saved; the setter clamps to 0..1.
			    _optionScene = ES2.Exists( sfrPath ) == true ? ES2.Load<int>( sfrPath ) : 0;
			}
			
			return _optionScene;
		}
		set
		{
			if (_optionScene == value)
				return;
				
			_optionScene = Mathf.Clamp(value, 0, 1);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionScene" );
            ES2.Save(_optionScene, userKey1);
		}
	}
	
    public int optionGraphicQuality
	{
		get
		{
			if ( Global.IsInvalidValue(_optionGraphicQuality) == true )
			{
				string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionGraphicQuality" );
				// Defaults to 2, GraphicQuality.High; the setter clamps to the 0..2 range of those
				// constants.
				_optionGraphicQuality = ES2.Exists(userKey1) == true ? ES2.Load<int>(userKey1) : 2;
			}
			
			return _optionGraphicQuality;
		}
		set
		{
			if (_optionGraphicQuality == value)
				return;
				
			_optionGraphicQuality = Mathf.Clamp(value, 0, 2);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionGraphicQuality" );
            ES2.Save(_optionGraphicQuality, userKey1);
		}
	}
	
    public int optionGraphicFrame
	{
		get
		{
			if ( Global.IsInvalidValue(_optionGraphicFrame) == true )
			{
				string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionGraphicFrame" );
				// Defaults to 2 and clamps to 0..2 like graphic quality.
				_optionGraphicFrame = ES2.Exists(userKey1) == true ? ES2.Load<int>(userKey1) : 2;
			}
			
			return _optionGraphicFrame;
		}
		set
		{
			if (_optionGraphicFrame == value)
				return;
				
			_optionGraphicFrame = Mathf.Clamp(value, 0, 2);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionGraphicFrame" );
            ES2.Save(_optionGraphicFrame, userKey1);
		}
	}
	
	
    public int optionDungeonUI
	{
		get
		{
			if ( Global.IsInvalidValue(_optionDungeonUI) == true )
			{
				string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionDungeonUI" );
				int optionDungeonUIValue = 0;
				
				// Outside play mode ES2 is not touched and 1 is used; the loaded value is clamped
				// to 0..1 as well.
				if ( Application.isPlaying == true )
				{
					optionDungeonUIValue = ES2.Exists(userKey1) == true ? ES2.Load<int>(userKey1) : 1;
				}
				else
				{
					optionDungeonUIValue = 1;
				}
				
				_optionDungeonUI = Mathf.Clamp(optionDungeonUIValue, 0, 1);
			}
			
			return _optionDungeonUI;
		}
		set
		{
			if (_optionDungeonUI == value)
				return;
				
			_optionDungeonUI = Mathf.Clamp(value, 0, 1);
			
			string userKey1 = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "optionDungeonUI" );
            ES2.Save(_optionDungeonUI, userKey1);
		}
	}
	
	public RewardType dungeonEnterEventRewardType
	{
		get
		{
			if( this._dungeonEnterEventRewardType == RewardType.None)
			{
				string stringPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "dungeonEnterEventRewardType" );				
				// Saved under user data, with Soul as the fallback.
				int tempValue = ES2.Exists(stringPath) == true ? ES2.Load<int>(stringPath) : (int)RewardType.Soul;
				// Passing through byte keeps only the low 8 bits, e.g. a saved 260 becomes 4; the
				// setter saves through byte the same way.
				this._dungeonEnterEventRewardType = (RewardType)(byte)tempValue;
			}
			
			return this._dungeonEnterEventRewardType;
		}
		set
		{
			if( this._dungeonEnterEventRewardType == value )
				return;
			
			this._dungeonEnterEventRewardType = value;
			
			string stringPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "dungeonEnterEventRewardType" );				
			ES2.Save((int)((byte)this._dungeonEnterEventRewardType), stringPath);
		}
	}
	public bool isEnteredToy
	{
		get
		{
			if(this._isEnteredToy == -1)
			{
				string stringPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOSystemData, "isEnteredToy" ); 
				// Saved under system data; Convert.ToBoolean treats any nonzero value as true, and
				// the setter saves on every assignment.
				this._isEnteredToy = ES2.Exists(stringPath) == true ? ES2.Load<int>(stringPath) : 0;
			}
			
			return Convert.ToBoolean(this._isEnteredToy);
		}
		set
		{
			this._isEnteredToy = Convert.ToInt32(value);
			
			string stringPath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOSystemData, "isEnteredToy" );
			ES2.Save(this._isEnteredToy, stringPath);
		}
	}
	
	//계정 정보
	public static NPLoginType npaLoginType
	{
		get
		{
			// Queried from NPAccount on every access; nothing is cached.
			return NPAccount.Instance.GetLoginType();
		}
	}
	
	public static bool isAccountRegistered
	{
		get{
			// True only when the login type is neither guest nor not logged in; each call queries
			// NPAccount twice.
			return npaLoginType != NPLoginType.NPLoginTypeGuest && npaLoginType != NPLoginType.NPLoginTypeNotLogined;
		}
	}
	
	public static bool isAccountLoggedIn
	{
		get
		{
			// Guests count as logged in here.
			return npaLoginType != NPLoginType.NPLoginTypeNotLogined;
		}
	}

	public bool isShowTitleAtFirstTime
	{
		get
		{
			// This and the flags below are memory only and start from their field initializers
			// each run.
			return _isShowTitleAtFirstTime;
		}
		set
		{
			_isShowTitleAtFirstTime = value;
		}
	}
	
	public bool isShowLobbyAtFirstTime
	{
		get
		{
			return _isShowLobbyAtFirstTime;
		}
		set
		{
			_isShowLobbyAtFirstTime = value;
		}
	}
	
	public bool isConnectAccoutnAtTitle
	{
		get
		{
			return _isConnectAccoutnAtTitle;
		}
		set
		{
			_isConnectAccoutnAtTitle = value;
		}
	}
	
	public bool isInspectServer
	{		
		get
		{
			return _isInspectServer;
		}
		set
		{
			_isInspectServer = value;
		}
	}

	public bool IsRequiredGoogleGamesLogin()
	{
		// Connecting, Canceled and Disconnected mean no login is required; every other status,
		// including None, returns true. Each comparison rereads the status from disk.
		if (requireGoogleGamesLogin == GoogleGamesLoginStatus.Connecting || 
			requireGoogleGamesLogin == GoogleGamesLoginStatus.Canceled ||
			requireGoogleGamesLogin == GoogleGamesLoginStatus.Disconnected )
		{
			return false;
		}
		
		return true;
	}
	
	public GoogleGamesLoginStatus requireGoogleGamesLogin
	{
		get
		{
			// Reloads from disk on every read, defaulting to None.
			string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "googleGamesLoginStatus");
			_requireGoogleGamesLogin = (ES2.Exists(tempPath) == true ) ? (GoogleGamesLoginStatus)ES2.Load<int>(tempPath) : GoogleGamesLoginStatus.None;

			return _requireGoogleGamesLogin;
		}
		set
		{
			// Compares against the last value read or set, then saves as int and logs the change.
			if (_requireGoogleGamesLogin == value)
				return;

			_requireGoogleGamesLogin = value;

			string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "googleGamesLoginStatus");
            ES2.Save((int)_requireGoogleGamesLogin, tempPath);

			Debug.Log("Google Login Status changed to " + value.ToString());
		}
	}
	
	public uint gameRunCount
	{
		get
		{
			if (Global.IsInvalidValue(_gameRunCount) == true )
			{
				string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "gameRunCount");
				// Loaded lazily as uint, starting from 0 when nothing is saved.
				_gameRunCount = (ES2.Exists(tempPath) == true ) ? ES2.Load<uint>(tempPath) : 0;
			}
				
			return _gameRunCount;
		}
		set
		{
			// Unchanged values skip the save; any other value is stored and written at once.
			if (_gameRunCount == value)
				return;
			
			_gameRunCount = value;
			
			string tempPath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "gameRunCount");
            ES2.Save(_gameRunCount, tempPath);
		}
	}
	/// <summary>
	/// Singletone
	/// </summary>
	public static GameConfig instance
	{
		get {return _instance;}
	}
	
	/// <summary>
	/// Converts to sF w_ language.
	/// </summary>
	/// <returns>
	/// The to sF w_ language.
	/// </returns>
	/// <param name='npLocale'>
	/// Np locale.
	/// </param>
	private VALRITOLanguage ConvertTo(NPLocale npLocale)
	{
		// Returns Japanese whatever locale is passed.
		return VALRITOLanguage.Japanese;
	}
	/// <summary>
	/// Converts to np locale.
	/// </summary>
	/// <returns>
	/// The to np locale.
	/// </returns>
	/// <param name='valritoLanguage'>
	/// Valrito language.
	/// </param>
	private NPLocale ConvertTo(VALRITOLanguage valritoLanguage)
	{
		// Returns JA_JP whatever language is passed.
		return NPLocale.JA_JP;
	}
	/// <summary>
	/// Converts to sF w_ country code.
	/// </summary>
	/// <returns>
	/// The to sF w_ country code.
	/// </returns>
	/// <param name='npCountryCode'>
	/// Np country code.
	/// </param>
	private VALRITOCountry ConvertTo(NPCountry npCountryCode)
	{
		// Converts by numeric value, so the two country enums must share numbering for the result
		// to be meaningful.
		return (VALRITOCountry)npCountryCode;
	}
	/// <summary>
	/// Converts to np country code.
	/// </summary>
	/// <returns>
	/// The to np country code.
	/// </returns>
	/// <param name='valritoCountryCode'>
	/// Valrito country code.
	/// </param>
	private NPCountry ConvertTo(VALRITOCountry valritoCountryCode)
	{
		// Inverse numeric cast of the conversion above.
		return (NPCountry)valritoCountryCode;
	}
	/// <summary>
	/// Loads the user config.
	/// </summary>
	public void LoadUserConfig() {
		// Writes the field directly instead of through the setter, so loading does not resave;
		// with no saved file the field keeps its current value.
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "openDirectionID");
        
		if (ES2.Exists(path) == true )
			_openDirectDungeonID = ES2.Load<int>(path);
	}
	/// <summary>
	/// Clear
	/// </summary>
	public void Clear() {
		// Resets memory only; the saved openDirectionID stays on disk for the next LoadUserConfig.
		_openDirectDungeonID = -1;
	}
	
	public void StopTimeScale()
	{
		// Already stopped at 0, so the saved restore speed is left untouched.
		if ( UtilFunc.IsEqualFloat(timeScale, 0.0f) == true )
			return;
		
		restoreTimeScale = timeScale;
		// The 0 is applied before isTimeStop is set; with the flag set first, the setter would
		// park 0 as the restore speed and leave the game running.
		timeScale = 0;
		isTimeStop = true;
	}
	
	public void RestoreTimeScale()
	{
		// Returns unless the clock is actually at 0.
		if ( UtilFunc.IsEqualFloat(timeScale, 0.0f) == false )
			return;
		
		// The flag is cleared first so the following assignment reaches Unity instead of being
		// parked again.
		isTimeStop = false;
		timeScale = restoreTimeScale;
	}
	
	public VALRITOCountry GetCountryOnGUI()
	{
		// Returns Japan regardless of the stored country.
		return VALRITOCountry.Japan;
	}
	
	public string GetShortLanguage()
	{
		// Maps each known language to a two-letter code; any other value, including None, gives
		// "et".
		switch (instance.language)
		{
		case VALRITOLanguage.Korean:
			return "kr";
		case VALRITOLanguage.English:
			return "en";
		case VALRITOLanguage.Japanese:
			return "jp";
		case VALRITOLanguage.Chinese:
			return "cn";
		case VALRITOLanguage.Chinese_CN:
			return "cc";
		case VALRITOLanguage.Thai:
			return "th";
		case VALRITOLanguage.German:
			return "ge";
		case VALRITOLanguage.Spanish:
			return "sp";
		default:
			return "et";
		}
	}
	
	public string GetShortServerName()
	{
		string shortServerName = string.Empty;
		// With serverNode always reporting Japan, this yields "jp"; unknown nodes fall back to
		// "gb" like Global.
		switch (instance.serverNode)
		{
		case VALRITOServerNode.Asia:
			shortServerName = "as";
			break;
		case VALRITOServerNode.Frontier:
			shortServerName = "ft";
			break;
		case VALRITOServerNode.Japan:
			shortServerName = "jp";
			break;
		case VALRITOServerNode.Korea:
			shortServerName = "kr";
			break;
		case VALRITOServerNode.Global:
			shortServerName = "gb";
			break;
		default:
			shortServerName = "gb";
			break;
		}
		
		return shortServerName;
	}
	
	public string GetShortSystemType()
	{
		// Returns the constant "a".
		return "a";
	}
}
