/*
 * Drives the game's tutorials from one shared instance. It decides from cleared-tutorial flags,
 * dungeon clears and inventory contents whether a tutorial may start, loads its event object,
 * reports the step to the server, and then replays the server's result locally. A typical path
 * starts with a Send or Execute check that calls NetworkManager.SendTutorialStep and often
 * LoadTutorialFile. ResultTutorial then receives the reply, marks the tutorial cleared and keeps
 * serverReward and targetInstanceID, and the Direction methods consume these to update inventories
 * and raise events. Skipping goes through TutorialSkipDirecting, which runs the same Direction
 * methods back to back, and through the skip button callbacks, which destroy the event objects and
 * reset state. Fields such as curTutorialState, tutorialDirectingSkipStep, the button lock flags
 * and the saved game speed are shared by all these calls, and InitTutorialManager returns them to
 * their defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TutorialManager
{
    /// <summary>
    /// Created once, when the type is first used; every caller reaches it through instance.
    /// </summary>
    private static readonly TutorialManager _instance = new TutorialManager();
    TutorialNumbering	_curTutorialState = TutorialNumbering.None;
    public TutorialNumbering curTutorialState {
        get { return _curTutorialState; }
        // Only this class changes the state. Any value other than None stops repeat play with the
        // Tutorial reason. Setting None only stores the value, so ending a tutorial does not start
        // repeating again.
        private set {
            _curTutorialState = value;
            if( _curTutorialState != TutorialNumbering.None )
            {
                RepeatPlayManager.instance.StopRepeat( RepeatPlayStopReason.Tutorial ); // 튜토리얼이 시작되면 반복은 해제 
            }
        }
    }

    /// <summary>
    /// 튜토리얼 이벤트 컨트롤러
    /// </summary>
    public GameObject			tutorialEventObj;
	/// <summary>
	/// Records which one-time directing step has already run. DirectionSetEquipment,
	/// DirectionPotential and DirectionReadSubScenario proceed only while it is None and then set
	/// it. The expedition pair moves it from None to ExpedtionStart and then to ExpedtionFinish.
	/// Only InitTutorialManager puts it back to None.
	/// </summary>
	TutorialSkipStep			tutorialDirectingSkipStep = TutorialSkipStep.None;
	bool						_IsTutorialSkipEvent = false;						// 스킵 여부
    /// <summary>
    /// Becomes true in TutorialSkipDirecting and false again in InitTutorialManager.
    /// DirectionReadSubScenario and DirectionExpeditonStart read it to change their behaviour.
    /// </summary>
    public bool IsTutorialSkipEvent { get { return _IsTutorialSkipEvent; } }

	bool 						_IsLockPushButton;
	/// <summary>
	/// The instant-release flag overrides the lock. While UnLockInstantLockButton is in effect this
	/// reports false even after SetStopPushButton(true), and the stored lock shows again once
	/// InitializeInstantLockButton clears the flag.
	/// </summary>
	public bool IsLockPushButton { get { if( IsIstantReleaseButton ) return false; return _IsLockPushButton; } }

    /// <summary>
    /// Holds the button object passed to SetSelectedButton; both reset methods set it back to null.
    /// </summary>
    public GameObject       tempSelectedButtonGo
    {
        get ;
        private set ;
    }
	public bool 				IsLobbyWaitWindow = false;

	/// <summary>
	/// Set to true by ChangeEquipInven and ChangeMonsterInven; the reset methods leave it as it is.
	/// </summary>
	public bool					IsNotSort = false;
	bool						IsIstantReleaseButton = false;
	public bool					IsHaveToUseLordSkill = false;

    /// <summary>
    /// 튜토리얼 클리어 여부
    /// </summary>
    Dictionary<TutorialNumbering, bool> tutorialClear = new Dictionary<TutorialNumbering, bool>();

    /// <summary>
    /// Step counter inside the current tutorial. ChangeEquipInven treats 1 as the first equipment
    /// step, and the soul gear directing methods write 2, 3 and 5 into it. TutorialSkipDirecting
    /// reads it to decide which soul gear steps to leave out, and both reset methods set it to 0.
    /// </summary>
    int _tutorialStepCount = 0;
    public int tutorialStepCount
    {
        get { return _tutorialStepCount; }
        set { _tutorialStepCount = value; }
    }

    /// <summary>
    /// Instance id of the item or creature the current step works on, with -1 meaning none.
    /// ResultTutorial and the Send methods fill it, and the Direction methods use it for lookups
    /// and removal before setting it back to -1.
    /// </summary>
    long _targetInstanceID = -1;
    public long targetInstanceID { get { return _targetInstanceID; } }
    
	/// <summary>
	/// Member chosen for the tutorial. SendEquipment and the Equipment branch of ResultTutorial set
	/// it from the creature GetItemAsSameCreature finds for 1245201, ChangeEquipInven sets it from
	/// the dummy's crs_idx, and ChangeMonsterInven sets it through SetSelectedCharacterInstanceID.
	/// </summary>
	long _selectedMemeberIntanceID = -1;
	public long selectedMemeberIntanceID { get { return _selectedMemeberIntanceID; } }

	/// <summary>
	/// Creature data id that SendComposeCreature and SendPotentialCreature search for.
	/// SendServerRequestTutorial copies its dataId argument here just before calling them, and
	/// ResultTutorial and InitTutorialManager put -1 back.
	/// </summary>
	int selectedCreatureID = -1;

    /// <summary>
    /// Server result kept between ResultTutorial and the Direction method that replays it. Most
    /// Direction methods return at once while it is null, and several set it to null when they
    /// finish, so a result is applied once.
    /// </summary>
    Result_CLEAR_TUTORIAL _serverReward = null;
    public Result_CLEAR_TUTORIAL serverReward { get { return _serverReward; } private set { _serverReward = value; } }

	public long ExpeditionInfoID = -1;
	public bool IsAttackTeamThroughLobby = false;         // 공격대원을 우회하여 설정
	/// <summary>
	/// Marks a tutorial request sent to the server and not yet answered. ResultTutorial and
	/// InitRequestWaitServer clear it, and SendRequestTutorialProgress returns it.
	/// </summary>
	public bool IsWaitServerRequest = false;
	public bool IsReSendServer = false;

	/// <summary>
	/// Auto-play setting saved by SetGameConfig and put back by RestoreGameConfig.
	/// </summary>
	bool isrestreAutoPlay = false;

	/// <summary>
	/// Dungeon time scale saved by SetGameConfig. -1 means nothing is saved, and RestoreGameConfig
	/// acts only on values above 0.1.
	/// </summary>
	float restoreTimeScale = -1F;

	/// <summary>
	/// Set when EnableShowGridBox shows the auto-play grid box, so SendShowAutoGridBox reports the
	/// step only once for each showing.
	/// </summary>
	bool isTouchAuoPlay = false;

	/// <summary>
	/// Remembers that SetStopPuchButtonOnServerError lifted a button lock, so the lock can be put
	/// back later.
	/// </summary>
	bool isServerErrorRestoreLockPushButton = false;

	/// <summary>
	/// Gold cost stored by DirectionSetEquipment for the equipment's current enchant count and
	/// grade. It is reset to -1 once the upgrade has been replayed or the manager is reset.
	/// </summary>
	public int upgradeEquipmentCost = -1;

	/// <summary>
	/// Flat list of key/value pairs. Each even slot holds a TutorialUIBtnPhase as its integer text,
	/// and the slot after it holds the matching UI type.
	/// </summary>
	string[] tutorialButtonAssetData = null;

    public bool isMoveUIPage = false;
    public bool IsStopTutorialSkip = false;
    public static TutorialManager instance {
        get { return _instance; }
    }

    // 버튼 리소스들을 받아온다 (AssetBundleScriptableObject)
	public void SetTutorialButtonAsset( )
	{
		// Loads only once; later calls keep the first array.
		if( tutorialButtonAssetData == null )
			tutorialButtonAssetData = ResourceManager.GetTutorialButtonInfo( );
	}

	/// <summary>
	/// SetTutorialButtonAsset must have run first, because the search reads tutorialButtonAssetData
	/// directly. Example: a phase whose integer value is 3 gives the key "3". With the array
	/// {"1","A","3","B"} the loop checks indices 0 and 2 and returns "B". When no key matches, the
	/// result is an empty string.
	/// </summary>
	public string GetResButtonUIType( TutorialUIBtnPhase actionButtonPhase )
	{
		string intType = ((int)actionButtonPhase).ToString( );
		for( int i = 0; i < tutorialButtonAssetData.Length; i += 2 )
		{
			if( intType.Equals( tutorialButtonAssetData[i] ) )
				return tutorialButtonAssetData[i + 1];
		}

		return string.Empty;
	}

	public void SetSelectedCharacterInstanceID( long instanceID )
	{
		_selectedMemeberIntanceID = instanceID;
	}

    public void SetSelectedButton( GameObject go )
    {
        tempSelectedButtonGo = go;
    }

	public void SetStopPushButton( bool pushbutton )
	{
        _IsLockPushButton = pushbutton;
	}

    /// <summary>
    /// Lifts the button lock while a server error is handled and restores it later. Passing false
    /// while locked unlocks and remembers; passing true relocks only if that memory is set, then
    /// forgets it. Example: with the lock on, false gives lock off and memory on, and a later true
    /// gives lock on and memory off. Passing false while already unlocked changes nothing.
    /// </summary>
    public void  SetStopPuchButtonOnServerError( bool isEnablePushComplete )
    {
        if( isEnablePushComplete == true )
        {
            if( isServerErrorRestoreLockPushButton == true )
                _IsLockPushButton = true;

            isServerErrorRestoreLockPushButton = false;
        }
        else
        {
            if( _IsLockPushButton == true )
            {
                _IsLockPushButton = false;
                isServerErrorRestoreLockPushButton = true;
            }
        }
    }

	/// <summary>
    /// 애니메이션 이벤트에서 자동으로 호출합니다
	/// </summary>
	public void LoadTutorialFile( TutorialFileList tutorialName, TutorialNumbering tutorialServerNumber )
	{
        string nameID = tutorialName.ToString();

        // The lock is set before the load. If loading fails, InitTutorialManager below clears it
        // again along with the rest of the state.
        SetStopPushButton( true );

		LoadGameEvent loadGameEvent = new LoadGameEvent();
		// The loaded object is kept in tutorialEventObj, which OnSkipExecuteEvent and
		// InitTutorialManager later destroy.
		GameObject tutorialEvent = loadGameEvent.LoadTutorialGameEvents( nameID );
        tutorialEventObj = tutorialEvent;

        loadGameEvent = null;

		// When no event exists for this name, the whole manager is reset, which undoes the lock
		// above, and no tutorial state is set.
		if( tutorialEvent == null )
		{
			InitTutorialManager( true );
			return ;
		}

        // The state is set only after a successful load. A non-None state fades the screen and
        // stops repeat play.
        SetTutorialStateType( tutorialServerNumber );
		
		// The auto-destroy component is added only if the object has none yet. The five dungeon
		// tutorial files listed below mark it as in-dungeon.
		if( tutorialEvent.GetComponent<TutorialEventAutoDestroy>( ) == null )
		{
			TutorialEventAutoDestroy eventDestroy = tutorialEvent.AddComponent<TutorialEventAutoDestroy>( );
			if( nameID.Equals( TutorialFileList.UseLordSkill.ToString( ) ) || nameID.Equals( TutorialFileList.UseMercenary.ToString() ) || nameID.Equals( TutorialFileList.RaidAttackTeam.ToString( ) ) 
                || nameID.Equals( TutorialFileList.RaidGuildSkill.ToString( ) ) || nameID.Equals( TutorialFileList.DefenseStart.ToString( ) ) )
				eventDestroy.IsInDungeon = true;
		}

		tutorialEvent.SetActive( true );


        // 스킵이 되어도 튜토리얼이 진행되야하는 것은 제외
        if( IsSkipUITutorial( tutorialName ) )
		{
            // Hooks the skip callbacks but keeps the button hidden, because isOpenWindow is false.
            // This applies to every tutorial file outside the seven listed in IsSkipUITutorial.
            SkipUITutorial( false );
		}

        // 백키 막음
        InputController.instance.isTutoBackButtonLock = true;
	}

    /// <summary>
    /// 튜토리얼이 스킵되어도 서버 요청이 이루어 져야하는것
    /// </summary>
    bool IsSkipUITutorial( TutorialFileList tutoName )
    {
        // Returns false for the seven listed files, which therefore get no skip button from
        // LoadTutorialFile; every other file returns true.
        switch( tutoName )
        {
        case TutorialFileList.SetPartyAlfredo:
        case TutorialFileList.SetPartySraca:
        case TutorialFileList.UseLordSkill:
        case TutorialFileList.HiredSoldier:
        case TutorialFileList.UseMercenary:
        case TutorialFileList.StartGameTutorial:
        case TutorialFileList.RaidGuildSkill:
			return false ;
        }

        return true;
    }

    public bool IsPushBackButtonQuitBox()
    {
        // Depends only on curTutorialState. It returns true for the six listed states and false
        // for all others, including None.
        switch( curTutorialState )
        {
        case TutorialNumbering.HiredSoldier:
        case TutorialNumbering.SetPartyAlfredo:
        case TutorialNumbering.UseLordSkill:
        case TutorialNumbering.StartTutorial:
        case TutorialNumbering.SetPartySraca:
        case TutorialNumbering.UseMercenary:
            return true;
        }

        return false;
    }

    public void UITutorialClearInfomation( )
    {
        // Forgets every cleared tutorial, so IsGetTutorialClear reports false for all numbers
        // until SetTutorialClear marks them again.
        if( tutorialClear != null )
		    tutorialClear.Clear( );
	}

    /// <summary>
    /// 스페셜스킬 버튼 이벤트 호출 체크
    /// </summary>
    public bool IsUseSpecialSkillButton( TutorialSpecialButton tutoButtonType )
    {
        /// 핸들인풋 상태일때만 작동
        ///  핸드인풋이 아닐경우 버튼을 누르지 못한 처리  
        Character character = GameStage.instance.currentMember;
        // Returns true only when the current character exists, is of the Member type, has a state
        // machine, and is in HandleInputState. Every other case gives false.
        if( character == null )
            return false;

        if( character.characterType != CharacterType.Member )
            return false;

        if( character.states == null )
            return false;

        if( character.states.IsEqualState<HandleInputState>( ) )
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// 게임 시작 튜토리얼
	/// </summary>
	public bool IsEnableStartTutorial()
	{
        if( IsGetTutorialClear( TutorialNumbering.StartTutorial ) )
            return false ;

        if( DungeonManager.instance.isClearDungeon( 1048592 ) ) // 캠페인 완료 후 퀘스트가 수령할 수 없는 상태로 들어온 상태일 경우
        {

            return false ;
        }

		// Loads the event first and then reports step 0 of StartTutorial to the server. True tells
		// the caller the tutorial has begun.
		LoadTutorialFile( TutorialFileList.StartGameTutorial, TutorialNumbering.StartTutorial ) ;


        NetworkManager.instance.SendTutorialStep( TutorialNumbering.StartTutorial, 0, 0 );

		return true ;
	}

	/// <summary>
	/// 용병지정
	/// </summary>
	public bool ExecuteSetupHierdMacenary()
	{
        // Reads only the HiredSoldier flag: true while that tutorial is not cleared. Nothing is
        // loaded or sent here.
        if( !IsGetTutorialClear( TutorialNumbering.HiredSoldier ) ) 
		{
			return true ;
        }

		return false ;
	}

	/// <summary>
	/// 실험소 튜토리얼
	/// </summary>
	public void ExecuteLaboratory()
	{
        // Loads and reports the laboratory tutorial only while it is not cleared; otherwise does
        // nothing.
        if( !IsGetTutorialClear( TutorialNumbering.Laboratory ) )
		{
			LoadTutorialFile( TutorialFileList.Laboratory, TutorialNumbering.Laboratory ) ;
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.Laboratory , 0, 0);
		}
	}

	/// <summary>
	/// 네프티스 튜토리얼
	/// </summary>
	public void ExcuteNeptisTutorial()
	{
        // Runs only when NeptisTutorial is not yet cleared and AlramNeptis already is.
        if( true == IsGetTutorialClear( TutorialNumbering.NeptisTutorial ) )
            return ;

        if( false == IsGetTutorialClear( TutorialNumbering.AlramNeptis ) )
            return ;
        
        LoadTutorialFile( TutorialFileList.NeptisTutorial, TutorialNumbering.NeptisTutorial );

        NetworkManager.instance.SendTutorialStep( TutorialNumbering.NeptisTutorial, 0, 0 );
	}

    /// <summary>
    /// 네프티스 던전 튜토리얼, 알람텍스트 팝업후 진행
    /// </summary>
    public bool IsExcuteNeptisCompletedTutorial()
    {
        // True only when NeptisCompletedTutorial is still open and both AlramNeptis and
        // NeptisTutorial are cleared. SendRequestTutorialProgress checks this for dungeon 7340048
        // before it calls SendDefaultTutorial.
        if( IsGetTutorialClear( TutorialNumbering.NeptisCompletedTutorial ) )
            return false ;

        if( false == IsGetTutorialClear( TutorialNumbering.AlramNeptis ) )
            return false ;

        if( false == IsGetTutorialClear( TutorialNumbering.NeptisTutorial) )
            return false ;

		return true ;
    }

	/// <summary>
	/// 캠페인 스테이지 튜토리얼
	/// </summary>
	public bool IsClearTutorialStage()
	{
		// Depends only on whether dungeon 1048640 is cleared; no tutorial flag is read.
		if( !DungeonManager.instance.isClearDungeon( 1048640 ) ) 
			return false ;

		return true ;
	}

	public void ExecuteBernaDungeonTutorial()
	{
		if( IsGetTutorialClear(TutorialNumbering.BernaEnterDungeon) ) 
			return;

		// The event is loaded only when the current region is 256. The step is still reported to
		// the server in every region while BernaEnterDungeon is not cleared.
		if( DungeonManager.instance.curRegionId == 256 ) 
		{
			LoadTutorialFile(TutorialFileList.BernaEnterDungeon, TutorialNumbering.BernaEnterDungeon) ;
		} 
        NetworkManager.instance.SendTutorialStep( TutorialNumbering.BernaEnterDungeon, 0, 0 );
	}

	/// <summary>
	/// 이야기읽기
	/// </summary>
	bool SendSubStory()
	{
        // Loads no event here. It only reports the step, and the reply arrives in ResultTutorial.
        if( IsGetTutorialClear( TutorialNumbering.Substory ) ) 
		{
			return false ;
		}

		NetworkManager.instance.SendTutorialStep( TutorialNumbering.Substory, 0, 0 );
		return true ;
	}

	/// <summary>
	/// 장비 장착
	/// </summary>
	bool SendEquipment()
	{
        if( IsGetTutorialClear( TutorialNumbering.Equipment ) ) 
        {
            return false ;
        }

		// Needs the creature found for 1245201 to exist and to have nothing in weapon slot 1. If
		// either check fails, the method returns false without contacting the server.
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 ) ;
		if( inventoryCreature == null ) 
		{
			return false ;
		}

		InventoryEquipmentData inventoryEquipment = inventoryCreature.GetEquipment( EquipCategory.Weapon, 1 ) ;
		if( inventoryEquipment != null ) 
		{
			return false ;
		}

		// Stored before sending; ResultTutorial sets it again when equipment arrives.
		_selectedMemeberIntanceID = inventoryCreature.instanceId ;
        NetworkManager.instance.SendTutorialStep(TutorialNumbering.Equipment, 0, 0);
        return true;
	}

	/// <summary>
	/// 장비 분리 
	/// </summary>
	bool SendEquipDivert()
	{
        if( IsGetTutorialClear(TutorialNumbering.EquipDivert) ) 
		{
			return false ;
		}

		// The equipment manager chooses the target. If Global.IsInvalidValue rejects it, nothing
		// is sent, but the id stays stored in the field.
		_targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipDivertID( ) ;
		if( Global.IsInvalidValue( (float)targetInstanceID ) ) 
		{
			return false ;
		}

        NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipDivert, 0 ,0 );
        return true;
	}

	/// <summary>
	/// 장비 추출
	/// </summary>
	bool SendEquipExtract()
	{
        if( IsGetTutorialClear(TutorialNumbering.EquipExtract) ) 
		{
			return false ;
		}
		// No target is needed; the step is sent whenever EquipExtract is not cleared.
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipExtract, 0 ,0 );
        return true;
	}

	/// <summary>
	/// 장비 전승
	/// </summary>
	public bool SendTranscend()
	{
        if( IsGetTutorialClear(TutorialNumbering.EquipTranscend) ) 
		{
			return false ;
		}

		// Same pattern as SendEquipDivert, using the transcend target chosen by the equipment
		// manager.
		_targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipTranscendID( ) ;
		if( Global.IsInvalidValue( (float)targetInstanceID ) ) 
		{
			return false ;
        }

        NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipTranscend, 0, 0 );
        return true;
	}

	/// <summary>
	/// 경험치비커 조합
	/// </summary>
	bool SendComposeCreature()
	{
        if( IsGetTutorialClear(TutorialNumbering.ComposeExp) ) 
        {
            return false ;
        }

        string failMessage = string.Empty;
		// Takes the first inventory creature matching selectedCreatureID. If that creature fails
		// the compose check, the method returns false without trying the next match. No match at
		// all also gives false.
		foreach( var item in InventoryCreatureManager.instance.items )
		{
			if( !GameRule.IsSameCreature( item.data.creatureId, selectedCreatureID ) )
				continue ;
			if( !GameRule.CanCreatureComposeEXP( item.instanceId, false, out failMessage ) )
            {
				return false ;
            }
			
			// The matching creature's instance id goes out with the step.
			NetworkManager.instance.SendTutorialStep(TutorialNumbering.ComposeExp, item.instanceId, 0);
			return true ;
		}

        return false;
	}

	/// <summary>
	/// 힘의 근원 강화
	/// </summary>
	bool SendPotentialCreature()
	{
        if( IsGetTutorialClear(TutorialNumbering.Potential) ) 
        {
            return false ;
        }

		foreach( var item in InventoryCreatureManager.instance.items )
		{
			if( !GameRule.IsSameCreature( item.data.creatureId, selectedCreatureID ) )
				continue ;

			// Sends the first matching creature together with the instance id of its potential at
			// index 0.
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.Potential, item.instanceId, item.GetPotential( 0 ).instanceID ) ;
			return true ;
		}

		return false ;
	}

	/// <summary>
	/// 영혼보옥 기어 장착
	/// </summary>
	bool SendSoulGearEquipment()
	{
        if( IsGetTutorialClear(TutorialNumbering.SoulGearEquipment) ) 
		{
			return false ;
		}
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.SoulGearEquipment , 0, 0);
		return true;
	}

	/// <summary>
	/// 영혼보옥 기어 장착
	/// </summary>
	public bool EnableSoulGearTutorial( int creatureId )
	{
		// Returns false whenever visitMode is not None. After that it needs five things:
		// SoulGearEquipment not cleared, AlramSoulGear cleared, creatureId matching 1245201, that
		// creature owned, and no active weapon soul gear on it.
		if( GUIManager.instance.visitMode != VisitMode.None ) return false ;

		if( IsGetTutorialClear( TutorialNumbering.SoulGearEquipment ) ) 
		{
			return false ;
		}

        if( !IsGetTutorialClear( TutorialNumbering.AlramSoulGear ) )
            return false;

        if ( !GameRule.IsSameCreature ( creatureId, 1245201 ) )
		{
			return false ;
		}

		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 ) ;
		if ( inventoryCreature == null ) 
		{
			return false;
		}

		if( inventoryCreature.GetActiveSoulGear( SoulGearParts.Weapon ) != null )
		{
			return false;
		}

		// The result of SendServerRequestTutorial is not checked, so this returns true once the
		// checks above pass.
		SendServerRequestTutorial( TutorialFileList.SoulGearEquipment, -1 ) ;
		return true ;
	}

	/// <summary>
	/// 보물찾기
	/// </summary>
	bool SendExpedition()
	{
        if( IsGetTutorialClear(TutorialNumbering.Expedition) ) 
		{
			return false ;
		}

		// The reward manager is initialised and the state is set here, before the server replies.
		GUIManager.instance.rewardManager.Init( ) ;
		curTutorialState = TutorialNumbering.Expedition ;

        NetworkManager.instance.SendTutorialStep(TutorialNumbering.Expedition, 0, 0);
        return true;
	}

	/// <summary>
	/// 신규 보물찾기
	/// </summary>
	bool SendNewExpedtion()
	{
        if( IsGetTutorialClear(TutorialNumbering.NewExpedition) )
		{
			return false ;
		}
        
        NetworkManager.instance.SendTutorialStep(TutorialNumbering.NewExpedition, 0, 0);
        return true;
    }

	/// <summary>
	/// 로드 스킬 강화
	/// </summary>
	bool SendLordSkillMastery()
	{
        if( IsGetTutorialClear(TutorialNumbering.LordMateryUpgrade) ) 
		{
			return false ;
		}

		int id = -1 ; // 다크 엠블럼
		int lv = -1 ; // 하위 특성이 있으면, 최대 레벨을 구한다.

		// 전체 중에 가진 스킬 하나를  강화 해준다.
		List<LordMasteryUpgrade> masteryUps = LordMasteryUpgradeController.instance.masteryUpContainer ;
		foreach( var item in masteryUps )
		{
			// 얻어진 특성만
			if( item.originalMastery.lmasteryId != 65793 ) continue ;

			id = (int)item.originalMastery.lmasteryId ;
			lv = item.reservedLevel - item.originalMastery.masteryLevel ;
			break ;
		}

		// Without an entry for 65793 nothing is sent and the state stays as it is.
		if( id == -1 )
			return false ;

		// Sets the state itself. SendServerRequestTutorial's LordMasteryUpgrade case depends on
		// this when it passes curTutorialState to ExecuteTutorialEvent.
		curTutorialState = TutorialNumbering.LordMateryUpgrade ;
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.LordMateryUpgrade, id, 0 );

		return true ;
	}

	/// <summary>
	/// 에키식 뽑기 연출
	/// </summary>
	public void DirectionGetEquipmentGacha( ShopData shopdata )
	{
        // serverReward must already hold the gacha result. Each equipment in it gets one inventory
        // entry: an existing entry with the same instance id is reused, or the new one is added.
        // GachaManager then receives all entries for the shop presentation.
        GUIManager.instance.SetActiveForDirect( false );

		List<EquipmentInfo> equipments = instance.serverReward.equipments ;
		InventoryEquipmentData[] equipmentData = new InventoryEquipmentData[ equipments.Count ] ;

		for( int i = 0; i < equipmentData.Length; i++ )
		{
			InventoryEquipmentData tempData = new InventoryEquipmentData( equipments[ i ] ) ;
			equipmentData[i] = InventoryEquipmentManager.instance.GetItem( tempData.instanceId ) ;

			if( equipmentData[i] == null )
			{
				InventoryEquipmentManager.instance.AddItem( tempData ) ;
				equipmentData[i] = tempData ;
			}
		}
		GachaManager.instance.StartDirection( shopdata, null, equipmentData, null, null, WindowType.Shop ) ;
	}


    /// <summary>
    /// 장비 장착 연출
    /// </summary>
    public void DirectionSetEquipment()
    {
        // Runs once per tutorial. The step moves from None to Equipment, and later calls return at
        // once until InitTutorialManager resets it.
        if( tutorialDirectingSkipStep != TutorialSkipStep.None ) return;
        tutorialDirectingSkipStep = TutorialSkipStep.Equipment;

		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 ) ;
        EquipmentInfo equipmentInfo = instance.serverReward.equipments[ 0 ] ;

        InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem( equipmentInfo.equip_idx ) ;

        // 튜토리얼 에퀴업 슬롯 혹시나 타겟으로 잡을 시, 변경해주어야한다. 
        if( equipment == null ) 
        {
            // When the reward's equipment is not yet in the inventory, an entry one enchant level
            // lower and with no owner (crs_idx -1) is added. DirectionEquipmentGradeUP later
            // increments enchant_cnt and updates the item. Example: server enchant 5 gives a local
            // item at 4.
            equipmentInfo.enchant_cnt--;
            equipmentInfo.crs_idx = -1;
            equipment = new InventoryEquipmentData( equipmentInfo );
            InventoryEquipmentManager.instance.AddItem( equipment );
        }

        // Equips the item on the creature found for 1245201, which must exist, and refreshes its
        // model.
        inventoryCreature.SetEquipment( equipmentInfo.equip_idx );
        inventoryCreature.UpdateModel( );

        EquipSuccessProbabilityManager.instance.GetEquipUpradeTable( equipment.enchantCount, equipment.data.equipGrade, out upgradeEquipmentCost );

        // Clearing the target means that when TutorialSkipDirecting runs DirectionEquipmentGradeUP
        // right after this, its RemoveItem call receives -1.
        _targetInstanceID = -1 ;

        EventGenerator.instance.UpdateTutorialEvent( TutorialEvent.SetEquipment, equipmentInfo.equip_idx );
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.SetEquipment, equipmentInfo.equip_idx, true, inventoryCreature.instanceId );
	}

    /// <summary>
    /// 강화 연출
    /// </summary>
    public void DirectionEquipmentGradeUP()
    {
        if( serverReward == null ) return ;


		EquipmentGradeUPResult equipmentGradeUP = ItemTransfromResultContainer.instance.equipmentGradeUPResult ;

        // If the reward's equipment is missing locally, all tutorial GUI closes and serverReward
        // is left in place.
        InventoryEquipmentData equipmentData = InventoryEquipmentManager.instance.GetItem( serverReward.equipments[0].equip_idx ) ;

        if( equipmentData == null ) 
        {
            GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI( );
            return ;
        }

        EquipmentInfo equipmentInfo = _serverReward.equipments[ 0 ] ;

        // The reward's equipment takes its owner from the local item before it is written back.
        equipmentInfo.crs_idx = equipmentData.creatureInstanceID ;

		equipmentGradeUP.SetPostBaseEquipment( equipmentData ) ;
		InventoryEquipmentData csData = InventoryEquipmentManager.instance.GetItem( 0 );

        int cost = 0 ;
		// The cost is looked up for the enchant count as it is before the increment below.
		EquipSuccessProbabilityManager.instance.GetEquipUpradeTable( equipmentData.enchantCount, equipmentData.data.equipGrade, out cost );

		equipmentGradeUP.costGold = cost ;
		equipmentGradeUP.resultType = ResultType.Good ;

		// SetPostBaseEquipment is called with the item before this increment, and
		// SetCurrentBaseEquipment after UpdateItem. Example: an enchant count of 4 is recorded
		// first, then 5.
		equipmentInfo.enchant_cnt++;
		equipmentData.UpdateItem( equipmentInfo ) ; 
		// Removes the item at targetInstanceID. In the step-by-step flow this is the dummy from
		// ChangeEquipInven; after DirectionSetEquipment it is -1.
		InventoryEquipmentManager.instance.RemoveItem( targetInstanceID ) ;
		equipmentGradeUP.SetCurrentBaseEquipment( equipmentData );

        // With these cleared, a second call stops at the null check at the top.
        serverReward = null;
        _targetInstanceID = -1;
        upgradeEquipmentCost = -1;

		// 강화 퀘스트
		EventGenerator.instance.UpdateLordInfo( LordFlag.Gold, LordFlagParameter.None ) ;
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Upgrade, equipmentData.instanceId, true, equipmentData.creatureInstanceID );
    }

    /// <summary>
    /// 경험치 컴포짓 연출
    /// </summary>
    public void DirectionEXP()
    {
        if( serverReward == null ) return ;

		CreatureEXPResult creatureEXPResult = ItemTransfromResultContainer.instance.creatureEXPResult;
		// The creature comes from the reward's crs_idx and must already be in the inventory.
		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem( _serverReward.creature.crs_idx );

		InventoryMonsterData inventEXP = InventoryMonsterManager.instance.GetItem( 0 );
		// The gold cost uses the level of the monster returned by GetItem(0), or is 0 when there
		// is none.
		creatureEXPResult.costGold = (inventEXP != null) ? EXPComposeCostManager.GetEXPComposeCost( inventEXP.level ) : 0 ;
		creatureEXPResult.SetPostBaseCreature( invenCreatureData );

        int composeEXP = _serverReward.creature.experience - invenCreatureData.exp ;
		creatureEXPResult.resultType = ResultType.Good;

		// The local creature is overwritten between SetPostBaseCreature and
		// SetCurrentBaseCreature. NotifyOpenSkill afterwards gets the result's pastLevel and
		// currentLevel, with the same grade passed for both sides.
		InventoryCreatureManager.instance.UpdateItem( _serverReward.creature.crs_idx, _serverReward.creature ) ;

		EventGenerator.instance.UpdateLordInfo( LordFlag.Gold, LordFlagParameter.None );
		creatureEXPResult.SetCurrentBaseCreature( invenCreatureData );

        EventGenerator.instance.UpdateInventoryCreature( CreatureInventoryEventType.ComposeEXP, invenCreatureData.instanceId, true );
        GameRule.NotifyOpenSkill( invenCreatureData.instanceId, invenCreatureData.grade, creatureEXPResult.pastLevel, invenCreatureData.grade, creatureEXPResult.currentLevel );

        // Switches the monster inventory back from the direction container chosen in
        // ChangeMonsterInven.
        InventoryMonsterManager.instance.ChangeDirectionContainer( false );

        serverReward = null ;
        _targetInstanceID = -1 ;
    }

    /// <summary>
    /// 힘의근원 강화
    /// </summary>
    public void DirectionPotential()
    {
		// Runs once per tutorial, marking PotentialChanged.
		if( tutorialDirectingSkipStep != TutorialSkipStep.None ) return;
		tutorialDirectingSkipStep = TutorialSkipStep.PotentialChanged ;

		CreatureUpgradeResult potentialUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		potentialUpgradeResult.Clear( ) ;
		// The result is always reported as Grade1, and the gold and ManaStone display is refreshed
		// before the numbers are worked out.
		potentialUpgradeResult.resultType = PotentialGrade.Grade1;

        EventGenerator.instance.UpdateLordInfo( LordFlag.Gold | LordFlag.ManaStone, LordFlagParameter.None );
        // pt_no counts from 1, so slot 2 reads potentials[1]. targetInstanceID must hold the
        // creature id that ResultTutorial took from the sent packet.
        int potentialNo = _serverReward.potential.pt_no - 1 ;

		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem( targetInstanceID ) ;
        // The clone is filled by DeepCopy from the slot before UpdatePotential runs. Its combat
        // power is taken as the old slot's share.
        PotentialData clonePotential = new PotentialData();
        clonePotential.DeepCopy( invenCreatureData.potentials[potentialNo] );
        
        potentialUpgradeResult.SetBeforeBaseCreature( invenCreatureData, clonePotential ) ;
        
        // The reward's level is lowered by one before it is applied, and
        // DirectionPotentialSlotLevelUp raises it by one again. With a reward level of 3, the
        // creature shows 2 after this method and 3 after the slot level-up.
        _serverReward.potential.pt_level--;

        int beforCP = GameRule.GetCombatPower( invenCreatureData );
        int potentialCP = GameRule.GetCombatPowerOfPotential( clonePotential );
		potentialUpgradeResult.beforeCombatPower = beforCP ;

		invenCreatureData.UpdatePotential( _serverReward.potential );
		PotentialData potential = new PotentialData();
		potential.CopyPotential(_serverReward.potential);
		potentialUpgradeResult.SetAfterBaseCreature( potential ) ;
		
		int afterCP = GameRule.GetCombatPowerOfPotential( potential );
		// The combat power afterwards is the old total with the old slot's share swapped for the
		// new one. Example: before 1000, old slot 200 and new slot 260 give 1000 - 200 + 260 =
		// 1060.
		int afterRealCP = beforCP - potentialCP + afterCP;
		potentialUpgradeResult.afterCombatPower.Add( afterRealCP );

		EventGenerator.instance.UpdateInventoryCreature( CreatureInventoryEventType.PotentialUpgrade, invenCreatureData.instanceId, true );
    }

    /// <summary>
    /// 힘의근원 강화
    /// </summary>
    public void DirectionPotentialSlotLevelUp()
    {
        // Completes the potential pair. It raises the level that DirectionPotential lowered,
        // applies it to the creature, and clears serverReward and the target.
        if( serverReward == null )
            return ;

        EventGenerator.instance.UpdateLordInfo( LordFlag.ManaStone, LordFlagParameter.None );
        InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem( targetInstanceID ) ;

        _serverReward.potential.pt_level++;
		invenCreatureData.UpdatePotential( _serverReward.potential );

		EventGenerator.instance.UpdateInventoryCreature( CreatureInventoryEventType.UpgradePotentialSlot, invenCreatureData.instanceId, true );

        serverReward = null;
        _targetInstanceID = -1;

    }

    /// <summary>
    /// 장비 조합 
    /// </summary>
    public void ChangeEquipInven( int dataID )
    {
        // 첫번째 튜토리얼일 경우
        if( tutorialStepCount == 1 )
        {
            // On step 1 only, a dummy of the reward's first equipment is added and made the
            // target. The dummy is one enchant level lower, never below 0, and has no owner.
            // Example: enchant 3 becomes 2, while enchant 0 becomes -1 and is clamped to 0.
            EquipmentInfo equipmentInfo = serverReward.equipments[ 0 ] ;
            equipmentInfo.enchant_cnt --;
            if( 0 > equipmentInfo.enchant_cnt ) // 고정되어 있으므로 가능한 유틸코드.
                equipmentInfo.enchant_cnt = 0  ;

            equipmentInfo.crs_idx = -1 ;
            InventoryEquipmentData dummyEquipment = new InventoryEquipmentData( equipmentInfo );
            _targetInstanceID = dummyEquipment.instanceId ;

            // crs_idx was just set to -1, so the selected member becomes -1.
            _selectedMemeberIntanceID = equipmentInfo.crs_idx ;

            InventoryEquipmentManager.instance.AddItem( dummyEquipment ) ;
            EventGenerator.instance.UpdateTutorialEvent( TutorialEvent.TakeDummyEquipment, _targetInstanceID );
        }

        // On every call the equipment menu is created and refreshed in tutorial mode, and
        // IsNotSort is then raised.
        EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.EquipmentMenu );

        EquipmentMenuGUI equipMenu = GUIManager.instance.GetWindow( WindowType.EquipmentMenu ) as EquipmentMenuGUI;
        equipMenu.UpdateInventoryOnTutorial();
        // 아이디가 고정 되있으므로 +_+ 참조
        IsNotSort = true;
    }

    /// <summary>
    /// 장비 조합 
    /// </summary>
    public void ChangeMonsterInven(int dataID, int setLevel )
    {
		DummyPacketWidget dummyPacketWidget = new DummyPacketWidget( ) ;
		CreatureData creatureData = CreatureDataManager.GetData( dataID ) ;
        // Builds a dummy monster at setLevel from the table data for dataID.
        MonsterInfo monsterInfo = dummyPacketWidget.MonsterDataFromTable(creatureData.creatureId, setLevel);

        int count = InventoryMonsterManager.instance.count;
        // When the inventory holds more than maxCount, one fewer existing entry is copied below.
        // Example: maxCount 50 with count 51 copies 50, and count 50 copies all 50.
        if( InventoryMonsterManager.instance.maxCount < count )
        {
            count--;
        }

        // Switches to the direction container before adding. The dummy is added before the copied
        // entries, and RestoreInven and DirectionEXP switch back later.
        InventoryMonsterManager.instance.ChangeDirectionContainer(true);

        InventoryMonsterData inventoryMonsterData = new InventoryMonsterData(monsterInfo);

        InventoryMonsterManager.instance.AddItem(inventoryMonsterData);
        for (int i = 0; i < count; ++i)
        {
            InventoryMonsterData duplicatedData = InventoryMonsterManager.instance.monsterItems[i];
            InventoryMonsterManager.instance.AddItem(duplicatedData);
        }

        EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.InventoryMonster );
        InventoryMonsterGUI menu = GUIManager.instance.GetWindow( WindowType.InventoryMonster ) as InventoryMonsterGUI;

        SetSelectedCharacterInstanceID(inventoryMonsterData.instanceId);
        IsNotSort = true;
	}

    /// <summary>
    /// 어라운 스토리 읽기
    /// </summary>
    public void DirectionReadSubScenario()
    {
        // Runs once per tutorial, marking SubStoryRead. It reads story index 1, and raises the
        // read event only when the tutorial is not being skipped.
        if( tutorialDirectingSkipStep != TutorialSkipStep.None ) return ;

        tutorialDirectingSkipStep = TutorialSkipStep.SubStoryRead ;
        int redaIndex = 1 ;

        SubScenarioClearManager.instance.ReadStoryResponse( redaIndex, 0 );
        if( !_IsTutorialSkipEvent )
        {
            EventGenerator.instance.UpdateSubScenarioEvent( SubScenarioEvent.Read, redaIndex );
        }
    }

    /// <summary>
    /// 어라운드 스토리 연출
    /// </summary>
    public void DirectionRewardSubScenario()
    {
        if( serverReward == null ) return ;

        // Applies the reward's lord data and refreshes the flags UpdateServerData reports as
        // changed. It then collects reward index 1, raises the reward event and clears
        // serverReward.
        LordFlag flag = LordUserManager.instance.UpdateServerData( serverReward.lord_info, false ) ;
        EventGenerator.instance.UpdateLordInfo( flag, LordFlagParameter.None ) ;

        int redaIndex = 1;
        SubScenarioClearManager.instance.SubScenarioRewardGet( redaIndex );

	   	// 어라운드스토리 퀘스트
        EventGenerator.instance.UpdateSubScenarioEvent( SubScenarioEvent.Reawrd, redaIndex );

        serverReward = null;
    }

    /// <summary>
    /// 보물찾기 시작
    /// </summary>
    public bool DirectionExpeditonStart( byte expeditionSlotIndex, int regionID, InventoryCreatureData inventCreature )
	{
		// Proceeds only in the Expedition state, before any directing step has run, and when not
		// skipping. TutorialSkipDirecting sets the skip flag before calling this, so the call
		// returns false there.
		if( curTutorialState != TutorialNumbering.Expedition ) 
		{
			return false ;
		}

        if( tutorialDirectingSkipStep != TutorialSkipStep.None )
		{
			return false ;
		}

		if( _IsTutorialSkipEvent ) 
		{
			return false ;
		}

        tutorialDirectingSkipStep = TutorialSkipStep.ExpedtionStart ;
        ExpeditionServerReward expeditionReward = ExpeditionManager.instance.expeditionServerReward;
        
		// Builds an expedition packet locally. The region and creature data ids are passed as
		// uppercase hex text (257 becomes "101"), and fixed values fill the remaining slots.
		DummyPacketWidget dummyPacketWidget = new DummyPacketWidget( ) ;

        ExpeditionGroupInfo info = dummyPacketWidget.CreateExpedition( expeditionSlotIndex,
                                                                       regionID.ToString("X"),
                                                                       inventCreature.instanceId,
                                                                       inventCreature.level,
                                                                       inventCreature.grade,
                                                                       inventCreature.dataId.ToString("X"),
                                                                       -1,
                                                                       1,
                                                                       1,
                                                                       (-1).ToString( ),
                                                                       -1,
                                                                       1,
                                                                       1,
                                                                       (-1).ToString( ),
                                                                       true
                                                                      );

        ExpeditionInfo expeditionTable = ExpeditionManager.instance.UpdateExpedition( info ) ;

        EventGenerator.instance.UpdateExpeditionEvent( ExpeditionEvent.Start, expeditionSlotIndex ) ;
        return true ;
    }

    /// <summary>
    /// 보물찾기 연출
    /// </summary>
    public void DirectionExpeditonResult()
    {
        if( serverReward == null )
            return ;

		// Requires the start step to have run. It then moves the step to ExpedtionFinish, so it
		// runs only once.
		if( tutorialDirectingSkipStep != TutorialSkipStep.ExpedtionStart ) 
		{
			return ;
		}
		
		tutorialDirectingSkipStep = TutorialSkipStep.ExpedtionFinish ;

        // Slot 0 is processed with the reward's lord and creature data, and the expedition is then
        // removed from the manager.
        byte groupIndex = 0 ;
        ExpeditionInfo expeditionreward = ExpeditionManager.instance.GetExpeditionAtIndex( groupIndex ) ;

        ExpeditionServerReward expeditionReward = ExpeditionManager.instance.expeditionServerReward ;
		expeditionReward.ProcessReward( expeditionreward, groupIndex, 0, serverReward.lord_info, serverReward.creature, 0, null, null, null ) ;

        ExpeditionManager.instance.RemoveExpedition(expeditionreward.expeditionID);

        EventGenerator.instance.UpdateExpeditionEvent( ExpeditionEvent.Finish, groupIndex ) ;
    }

	/// <summary>
	/// 로드 스킬 강화 연출
	/// </summary>
	public void DirectionLearnMastery()
	{
		if( serverReward == null ) 
			return ;

		// Passes the reward's lord and mastery data to the mastery controller and clears
		// serverReward.
		LordMasteryUpgradeController.instance.ExcuteLearnMastery( serverReward.lord_info, serverReward.mastery_info ) ;
		serverReward = null ;
	}

    /// <summary>
    /// 영혼보옥재료 획득
    /// </summary>
    public void DirectionSoulGearTakeItemFirst( int cost, bool isSkip = false, int skipFromStep = 0 )
    {
        // When skipping from step 1 or later, this first material grant is left out.
        if ( isSkip && skipFromStep >= 1 )
        {
            return;
        }

        ExcuteTakeSoulGearChangeItem(cost);
    }

    public void DirectionSoulGearTakeItemSecond( int cost, bool isSkip = false, int skipFromStep = 0 )
    {
        // The second grant is left out only when skipping from step 4 or later.
        if ( isSkip && skipFromStep >= 4 )
        {
            return;
        }

        ExcuteTakeSoulGearChangeItem(cost);
    }

    private void ExcuteTakeSoulGearChangeItem(int cost)
    {
        // Adds cost to item 1507329. When the item is absent, a new entry gets a generated
        // instance id; otherwise the stored count becomes the existing count plus cost. Example: a
        // count of 2 and a cost of 1 store 3.
        InventoryItemData itemInven = InventoryItemManager.instance.GetItem(1507329);
        ItemInfo itemInfo = new ItemInfo();
        if (itemInven == null)
        {
            itemInfo.item_idx = GameRule.instance.GenerateInstanceID();
            itemInfo.item_code = 1507329.ToString("X");
            itemInfo.item_count = cost;
        }
        else
        {
            itemInfo.item_idx = itemInven.instanceId;
            itemInfo.item_code = itemInven.dataId.ToString("x");
            itemInfo.item_count = itemInven.count + cost;
        }
        InventoryItemManager.instance.UpdateItem(itemInfo);
        EventGenerator.instance.UpdateItem( 1507329 );
    }

    /// <summary>
    /// 영혼보옥생성
    /// </summary>
    public void DirectionSoulGearSummon(bool isSkip = false, int skipFromStep = 0)
    {
        if (serverReward == null)
        {
            return;
        }

        if ( isSkip && skipFromStep >= 2 )
        {
            return;
        }

        // Records step 2 before the server call, so a later skip starts after it.
        _tutorialStepCount = 2;

        // Consumes one material (count minus one); the item must be in the inventory. The reward's
        // soul gear is cloned and sent to ProcessSoulGearMake one enchant level lower and with no
        // owner.
        InventoryItemData itemInven = InventoryItemManager.instance.GetItem(1507329);
        ItemInfo itemInfo = new ItemInfo();
        itemInfo.item_idx = itemInven.instanceId;
        itemInfo.item_code = itemInven.dataId.ToString("x");
        itemInfo.item_count = itemInven.count - 1;
        
        List<ItemInfo> itemInfoList = new List<ItemInfo>();
        itemInfoList.Add(itemInfo);
        
		SoulGearInfo soulGearInfo = serverReward.soulgear.Clone() as SoulGearInfo;
        soulGearInfo.enchant_cnt--;
        soulGearInfo.crs_idx = -1;

        NetworkManager.instance.ProcessSoulGearMake(soulGearInfo, itemInfoList, isSkip);
    }

    /// <summary>
    /// 영혼보옥장착
    /// </summary>
    public void DirectionSoulGearEquip(bool isSkip = false, int skipFromStep = 0)
    {
        if (serverReward == null)
        {
            return;
        }

        if (isSkip && skipFromStep >= 3)
        {
            return;
        }

        // Step 3 equips a clone, one enchant level lower, on the creature named in the reward's
        // crs_idx.
        _tutorialStepCount = 3;


		List<SoulGearInfo> soulGearInfoList = new List<SoulGearInfo> () ;
		SoulGearInfo soulGearInfo = serverReward.soulgear.Clone() as SoulGearInfo;
        soulGearInfo.enchant_cnt--;
        soulGearInfoList.Add(soulGearInfo);

        NetworkManager.instance.ProcessSetSoulGear(soulGearInfo.crs_idx, soulGearInfoList, isSkip);
    }

    /// <summary>
    /// 영혼보옥강화
    /// </summary>
    public void DirectionSoulGearGradeUp(bool isSkip = false, int skipFromStep = 0)
    {
        if (serverReward == null)
        {
            return;
        }

        if (isSkip && skipFromStep >= 5)
        {
            return;
        }

        // Step 5 consumes one material and enchants using the reward's soul gear unchanged.
        _tutorialStepCount = 5;

        InventoryItemData itemInven = InventoryItemManager.instance.GetItem(1507329);
        ItemInfo itemInfo = new ItemInfo();
        itemInfo.item_idx = itemInven.instanceId;
        itemInfo.item_code = itemInven.dataId.ToString("x");
        itemInfo.item_count = itemInven.count - 1;

        List<ItemInfo> itemInfoList = new List<ItemInfo>();
        itemInfoList.Add(itemInfo);

        NetworkManager.instance.ProcessEnchantSoulGear( null, itemInfoList, true, serverReward.soulgear, isSkip );
    }
    
    /// <summary>
    /// Switches the monster inventory back from the direction container used by ChangeMonsterInven.
    /// </summary>
    public void RestoreInven()
    {
        InventoryMonsterManager.instance.ChangeDirectionContainer( false ) ;
    }

    public void SetTutorialClear(TutorialNumbering tutorialNum)
    {
        // Each number is added once. A second call shows a client alarm rather than calling
        // Dictionary.Add, which would throw on the duplicate key.
        if (!IsGetTutorialClear(tutorialNum))
        {
            tutorialClear.Add(tutorialNum, true);
        }
        else
        {
            AlarmManager.instance.AlarmClientMessage("Error Same Tutorial Code" + tutorialNum.ToString());
        }
    }

    public bool IsGetTutorialClear( TutorialNumbering tutorialNum )
    {
        bool resultOut = false ;
        // A missing number leaves resultOut false, so only tutorials marked through
        // SetTutorialClear report true.
        tutorialClear.TryGetValue( tutorialNum, out resultOut ) ;

        return resultOut ;
    }

    public bool HasCreatureWithIndex(int id)
    {
		InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItemAsSameCreature( id ) ;
		if( inventoryCreature != null )
		{
			return true ;
        }
        return false;
    }
    
    public void SetTutorialStateType(TutorialNumbering state)
    {
        // Fades the screen only for a real tutorial state; the property setter then stops repeat
        // play.
        if(state != TutorialNumbering.None)
        {
            FadeScreenTutorial();
        }
        curTutorialState = state;
    }

	/// <summary>
	/// 로드 스킬 사용
	/// </summary>
	public bool ExecuteUseLordSkill()
	{
		// All four conditions must hold: not yet cleared, dungeon 1052784 cleared, a lord battle
		// skill selected, and a full lord gauge.
		if( IsGetTutorialClear( TutorialNumbering.UseLordSkill ) ) 
			return false ;

		if( !DungeonManager.instance.isClearDungeon( 1052784 ) ) 
			return false ;

		if( LordActiveSkillManager.instance.selectedBattleSkillID == -1 ) 
			return false ;

		if( !LordUserManager.instance.lordGaugeFull ) 
			return false ;

		// Saves the current speed and auto play, and forces speed 1 without auto before the event
		// loads. InitTutorialManager restores them through RestoreGameConfig.
		SetGameConfig( ) ;
		LoadTutorialFile( TutorialFileList.UseLordSkill, TutorialNumbering.UseLordSkill ) ;

		return true ;
	}

    /// <summary>
    /// 길드 스킬 사용
    /// </summary>
    public bool ExecuteUseGuildSkill()
    {
        if( IsGetTutorialClear( TutorialNumbering.RaidGuildSkill ) )
            return false;

        if( GuildSkillManager.instance.selectedBattleSkillID == -1 ) 
            return false ;

        if( GameStage.instance.opponentCamp == null || GameStage.instance.opponentCamp.Count <= 0 )
            return false ;

        // Tops up the lord gauge by 15 when it is not full.
        if( !LordUserManager.instance.lordGaugeFull ) 
            LordUserManager.instance.AddLordGause( 15, false );

        // Max speed and auto play are set before SetGameConfig, so SetGameConfig saves these
        // values. RestoreGameConfig later brings back max speed and auto play, not the settings in
        // place before this method ran.
        GameConfig.instance.dungeonTimeScale = GameConfig.instance.dungeonTimeMaxScale;
        GameConfig.instance.isUsedAuto = true ;

        SetGameConfig( ) ;
        LoadTutorialFile( TutorialFileList.RaidGuildSkill, TutorialNumbering.RaidGuildSkill ) ;

        return true ;
    }

	/// <summary>
	/// 용병 사용
	/// </summary>
	public bool ExecuteUseMercenary()
	{
		// 메르시 등록을 완료해야만 실행
		if( !IsGetTutorialClear( TutorialNumbering.HiredSoldier ) ) 
			return false ;

		if( IsGetTutorialClear( TutorialNumbering.UseMercenary ) ) 
			return false ;

		// Requires a mercenary in the battle tag manager.
		if( BattleManager.instance.tagManager.mercenaryCreatureData == null ) 
			return false ;

		SetGameConfig( ) ;
		LoadTutorialFile( TutorialFileList.UseMercenary, TutorialNumbering.UseMercenary ) ;

		return true ;
	}

	/// <summary>
	/// 디펜스 게임 시작
	/// </summary>
	public bool RequestDefenseStart()
	{
		if( IsGetTutorialClear( TutorialNumbering.DefenseStart ) ) 
			return false ;

		SetGameConfig( ) ;
		LoadTutorialFile( TutorialFileList.DefenseStart, TutorialNumbering.DefenseStart ) ;

		return true ;
	}

     public bool RebirthTutorial()
     {
         if (!IsGetTutorialClear(TutorialNumbering.Rebirth))
         {
             string failMessage = string.Empty;

             // Scans creatures by position and sends the step for the first one that can be
             // reborn, marking a pending request. If none qualifies or the tutorial is cleared,
             // the result is false.
             for (int i = 0; i < InventoryCreatureManager.instance.count; i++)
             {
                 InventoryCreatureData inventoryData = InventoryCreatureManager.instance.GetItem(i);

                 if ( inventoryData != null )
                     if ( GameRule.CanRebirthCreature( inventoryData.instanceId, false, out failMessage ) )
                     {
                         IsWaitServerRequest = true;
                         NetworkManager.instance.SendTutorialStep(TutorialNumbering.Rebirth, 0);
                         return true;
                     }
             }
         }

         return false;
     }

	public bool EnableSracaTutorial()
	{
		if( !IsEnableSracaTutorial( ) ) 
		{
			return false ;
		}

		// If main region 257 is already cleared, the step is reported directly and false is
		// returned, so no event is shown.
		if( DungeonManager.instance.IsClearRegion( 257, DungeonMissionType.Main) ) 
		{
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.SetPartySraca, 0 ) ;
			return false ;
		}

		LoadTutorialFile( TutorialFileList.SetPartySraca, TutorialNumbering.SetPartySraca ) ;
		return true ;
	}

	public bool IsEnableSracaTutorial()
	{
		// True only when the tutorial is not cleared, creature 1179681 is owned, and that creature
		// is not already placed in the attack team.
		if( IsGetTutorialClear( TutorialNumbering.SetPartySraca ) ) 
		{
			return false ;
		}

		if ( !HasCreatureWithIndex( 1179681 ) )
		{
			return false ;
		}

		if( AttackTeamManager.instance.IsEquipCreature( 1179681 ) ) 
		{
			return false ;
		}


		return true ;
	}

    public bool IsEnableSetAttackTeam()
    {
        // No attack team tutorial while another tutorial is running, or once both party tutorials
        // are cleared.
        if( curTutorialState != TutorialNumbering.None )
        {
            return false;
        }
        if( IsGetTutorialClear( TutorialNumbering.SetPartyAlfredo ) && IsGetTutorialClear( TutorialNumbering.SetPartySraca ) )
        {
            return false;
        }

        return true;
    }

    public void SetAttackTeamMember(TutorialNumbering tutorialNumber)
    {
        // Marks a pending request, sets the state (which stops repeat play) and reports step 0. No
        // event is loaded here.
        IsWaitServerRequest = true;
        curTutorialState = tutorialNumber;
        NetworkManager.instance.SendTutorialStep(tutorialNumber, 0);
    }

    public bool EnableShowGridBox()
    {
        // Shows the auto-play grid box only when four things hold: the tutorial is not cleared,
        // the region is not 256, the menu window exists, and its auto button exists.
        if (IsGetTutorialClear(TutorialNumbering.ShowAutoPlayBox))
        {
            return false;
        }

        if ( DungeonManager.instance.IsEqaulCurRegionID( 256 ) )
        {
            return false;
        }

        MenuButtonGUI MenuButtonGUI = GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI;
        if (MenuButtonGUI == null)
        {
            return false;
        }

        Transform uiAutoButtonTrans = MenuButtonGUI.uiAutoButtonTrans;

        if (uiAutoButtonTrans == null)
        {
            return false;
        }

        AutoGridBoxGUI autoGridBox = GUIManager.instance.tutorialGUIManager.autoGridBox.GetComponent<AutoGridBoxGUI>();
        autoGridBox.UpdateGridBox(AutoGridBoxType.AutoPlay, uiAutoButtonTrans);
        isTouchAuoPlay = true;

        return true;
    }

    public void SendShowAutoGridBox()
	{
			// Acts only after EnableShowGridBox. It removes the box and reports ShowAutoPlayBox
			// once.
			if( !isTouchAuoPlay )
				return ;

			isTouchAuoPlay = false;
			GUIManager.instance.tutorialGUIManager.RemoveGUIObject( TutorialGUIRes.AutoGridBox );
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.ShowAutoPlayBox, 0 ) ;
	}


    public void UnLockInstantLockButton( )
    {
        // While this flag is set, IsLockPushButton reads false.
        IsIstantReleaseButton = true;
    }

    public void InitializeInstantLockButton()
    {
        IsIstantReleaseButton = false ;
    }

    /// <summary>
    /// 전투 튜토리얼 초기화 
    /// </summary>
   public void InitBattleTutorial()
    {
        // Clears the button and step state and removes the skip button. It then resets every
        // TutorialPlayer in the player camp and passes over other characters. If
        // GameStage.instance is null, it stops after removing the skip button.
        _IsLockPushButton = false;
        IsIstantReleaseButton = false;
        isServerErrorRestoreLockPushButton = false;
        tempSelectedButtonGo = null;
        _tutorialStepCount = 0;

        GUIManager.instance.tutorialGUIManager.DestroyTutorialSkipButton( );

        if( GameStage.instance == null )
            return;

        foreach( var item in GameStage.instance.playerCamp )
        {
            TutorialPlayer tempCharacter = item as TutorialPlayer;
            if( tempCharacter == null )
                continue;
            
            tempCharacter.ResetTutorialInfo();
        }
    }

	/// <summary>
	/// Full reset. With IsDestroyObj false the event object stays alive, and tutorialEventObj keeps
	/// pointing at it.
	/// </summary>
	public void InitTutorialManager( bool IsDestroyObj = true )
	{
		// 미리 생성된 튜토리얼 오브젝트 
        // 전투 튜토리얼이 아닌것들이 존재하기 때문에 생성된것이 있음 없앰.이 곳에서 삭제 하므로 
        // IsDestroyObj  false 일경우 없애주는 예외처리를 추가함.
        if( tutorialEventObj != null && IsDestroyObj)
            UtilFunc.Destroy( tutorialEventObj ) ;

        // 튜토리얼 전체 스킵. RM220513
        IsStopTutorialSkip = false;
        // Lock, skip, reward, target and selection fields return to their defaults: -1 for ids and
        // costs, 0 for the step count.
        _IsLockPushButton = false;
        _IsTutorialSkipEvent = false ;

        IsIstantReleaseButton = false;
		isServerErrorRestoreLockPushButton = false ;

		_serverReward = null ;
        tempSelectedButtonGo = null ;
        _tutorialStepCount = 0 ;
		_targetInstanceID = -1 ;
		upgradeEquipmentCost = -1 ;

		selectedCreatureID = -1 ;
		_selectedMemeberIntanceID = -1 ;


        // Setting None through the property only stores it. tutorialDirectingSkipStep returns to
        // None, so each one-time directing step may run again.
        curTutorialState = TutorialNumbering.None;
        tutorialDirectingSkipStep = TutorialSkipStep.None;

		// Puts back the speed and auto play saved by SetGameConfig. Tutorial GUI then closes, and
		// all lord info is refreshed.
		RestoreGameConfig( ) ;

        GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();

		EventGenerator.instance.UpdateLordInfo( LordFlag.All, LordFlagParameter.None );

        // 백키 해제
        InputController.instance.isTutoBackButtonLock = false ;

		GUIManager.instance.tutorialGUIManager.DestroyTutorialSkipButton( );
	}

	/// <summary>
	/// 튜토리얼 이벤트 실행 
	/// </summary> 
	public void ExecuteTutorialEvent(TutorialFileList tutotrialFileList, TutorialNumbering tutorialNumbering)
	{
		// Closes the equipment info and monster detail popups, then loads the tutorial.
		GUIManager.instance.CloseWindow( WindowType.EquipmenInfoPopup ) ;
		GUIManager.instance.CloseWindow( WindowType.MonsterDetailPopup ) ;

		LoadTutorialFile( tutotrialFileList, tutorialNumbering ) ;
	}

	private void SetGameConfig()
	{
		// Saves first, so RestoreGameConfig can return these values after the forced speed of 1
		// and auto off.
		restoreTimeScale = GameConfig.instance.dungeonTimeScale ;
		isrestreAutoPlay = GameConfig.instance.isUsedAuto ;

		GameConfig.instance.dungeonTimeScale = 1F ;
		GameConfig.instance.SetAutoPlay( false ) ;

		GUIManager.instance.CloseWindow( WindowType.Chatting ) ;
	}
	
	private void RestoreGameConfig()
	{
		// Acts only when a real speed was saved; the -1 marker fails the test. Auto play is set
		// from the saved flag here, and if that flag is true it is set true again below before the
		// flag is cleared. Example: saved speed 2.0 with auto on restores both and resets the
		// marker to -1; with nothing saved and the flag false, nothing happens.
		if( restoreTimeScale > 0.1f )
		{
			GameConfig.instance.SetAutoPlay( isrestreAutoPlay ) ;
			GameConfig.instance.dungeonTimeScale = restoreTimeScale ;
			restoreTimeScale = -1F ;
		}

		if( isrestreAutoPlay )
		{
			GameConfig.instance.SetAutoPlay( true ) ;
			isrestreAutoPlay = false ;
		}
	}

	public void InitRequestWaitServer()
	{
		IsWaitServerRequest = false ;
	}

	public void ReSendTutorial()
	{
        // Forces 1114241 into the team only when three things hold: dungeon 1048608 is cleared,
        // 1048624 is not, and the slot 0 lookup does not already return 1114241.
        if (DungeonManager.instance.isClearDungeon( 1048608) &&
            !DungeonManager.instance.isClearDungeon( 1048624) &&
            AttackTeamManager.instance.GetMember(0, 1114241) != 1114241)
        {
            AttackTeamManager.instance.SendForceSetMemberInTeam(1114241);
        }
    }

    public void ReSendServerRequest()
    {
        // Re-issues the request for the current state through its own Send method, which checks
        // its conditions again. Any other non-None state is re-sent as a plain step.
        switch( curTutorialState )
        {
        case TutorialNumbering.Substory :
            SendSubStory( ) ;
            break ;

        case TutorialNumbering.Equipment :
            SendEquipment( ) ;
            break ;

        case TutorialNumbering.ComposeExp :
            SendComposeCreature( ) ;
            break ;

        case TutorialNumbering.Potential :
            SendPotentialCreature( ) ;
            break ;

        case TutorialNumbering.LordMateryUpgrade :
            SendLordSkillMastery( ) ;
            break ;

        case TutorialNumbering.EquipDivert :
            SendEquipDivert( ) ;
            break ;

        case TutorialNumbering.EquipExtract :
            SendEquipExtract( ) ;
            break ;

        case TutorialNumbering.EquipTranscend :
            SendTranscend( ) ;
            break ;

        case TutorialNumbering.SoulGearEquipment :
            SendSoulGearEquipment( ) ;
            break ;

        case TutorialNumbering.Expedition :
            SendExpedition( ) ;
            break ;

		case TutorialNumbering.NewExpedition :
			SendNewExpedtion( ) ;
			break ;

        default :
            if( curTutorialState != TutorialNumbering.None )
                NetworkManager.instance.SendTutorialStep( curTutorialState, 0 ) ;
        
            break ;
        }
    }

    /// <summary>
    /// 특정 코드값들의 튜토리얼 ( 알람 고려중인듯 )
    /// </summary>
    public bool IsArlamBoxOpen( int decdungeonID )
    {
        // Marks a pending request when SendDefaultTutorial sent one.
        if( SendDefaultTutorial( decdungeonID ) )
        {
            IsWaitServerRequest = true;
            return true;
        }

        return false;
    }

	public bool SendRequestTutorialProgress( int DungeonId )
	{
		if( GUIManager.instance.visitMode != VisitMode.None ) 
		{
			return false ;
		}

		// Dungeons 1048608 and 1052688 use their own Send methods. 7340048 also needs
		// IsExcuteNeptisCompletedTutorial, and every other id goes to SendDefaultTutorial.
		switch( DungeonId )
		{
			case 1048608 : // 메인->처음돌파
				if( SendSubStory( ) ) 
					IsWaitServerRequest = true ;
				break ;

			case 1052688 :
				if( SendEquipment( ) ) 
					IsWaitServerRequest = true ;
				break ;

			case 7340048 :
				if( IsExcuteNeptisCompletedTutorial( ) == true ) 
				{
					if( SendDefaultTutorial( DungeonId ) ) 
						IsWaitServerRequest = true ;
				}
				break ;

			default :
				if( SendDefaultTutorial( DungeonId ) ) 
					IsWaitServerRequest = true ;
				break ;
		}

		// Returns the flag itself, so a request still pending from earlier also makes this true.
		if( IsWaitServerRequest )
			return true ;

        return false;
    }

    bool SendDefaultTutorial( int DungeonID )
	{
		if( GUIManager.instance.visitMode != VisitMode.None ) 
		{
			return false ;
		}

		// Maps a dungeon id to its tutorial number; ids not listed stay None.
		TutorialNumbering tn = TutorialNumbering.None ;
		switch( DungeonID )
		{
		case 1052976 :
			tn = TutorialNumbering.AlramCompose ;
			break ;

		case 1052720 :
			tn = TutorialNumbering.AlramShopOpen ;
			break ;

		case 1052816 :
			tn = TutorialNumbering.AlramExpedition ;
			break ;

		case 1052928 :
			tn = TutorialNumbering.AlramLordMastery ;
			break ;

		// PVP
		case 1056832 :
			tn = TutorialNumbering.AlramHonorFight ;
			break;
		// 길드
		case 1056896 :
			tn = TutorialNumbering.AlramGuildOpen;
			break;
		case 1053008 :
			tn = TutorialNumbering.AlramNeptis ;	// 대화 끝낸 후
			break ;

		case 1060992 :			// 세계관 확장으로 인한 튜토리얼
			tn = TutorialNumbering.DimensionSurment ;	// 대화 끝낸 후
			break ;

		case 1065296 :
			tn = TutorialNumbering.InfinityDungeon ;	// 대화 끝낸 후
			break ;
		case 7340048 :		// 네프티스 던전 클리어 후
			tn = TutorialNumbering.NeptisCompletedTutorial ;
			break ;

        case 1060928:
            tn = TutorialNumbering.AlarmDefense;
            break;
		}

		// A guild raid dungeon replaces any mapping with AlramSoulGear. IsGuildRaidDungeon already
		// returns false once that tutorial is cleared.
		if( IsGuildRaidDungeon( DungeonID ) )
		{
			tn = TutorialNumbering.AlramSoulGear ;
		}

		if( tn == TutorialNumbering.None ) 
		{
			return false ;
		}

		if( IsGetTutorialClear( tn ) ) 
		{
			return false ;
		}

        NetworkManager.instance.SendTutorialStep(tn, 0);
        return true;
    }

	public bool IsGuildRaidDungeon( int dungeonId )
	{
        // Returns false once AlramSoulGear is cleared and for the three listed ids. Otherwise
        // GameRule decides, using the hex form of the id.
        if( IsGetTutorialClear(TutorialNumbering.AlramSoulGear) )
            return false;

        if (dungeonId == 4194432 || 
            dungeonId == 4194448 || 
            dungeonId == 4194560)
            return false;

		if( GameRule.instance.IsGuildRaidDungeon( DataFunc.ConvertDecToHex( dungeonId ) ) ) 
        {
            return true;
        }

        return false;

	}

    public bool SendServerRequestTutorial(TutorialFileList tutorialName, int dataId = -1)
    {
		if( GUIManager.instance.visitMode != VisitMode.None ) 
		{
			return false ;
		}

        // Each case runs its own checks and sets the state; processTutorial records whether one
        // applied.
        bool processTutorial = false;
        switch (tutorialName)
        {
        case TutorialFileList.EquipDivert:
            // 장비 분리.
            if (SendEquipDivert())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.EquipDivert;
            }
            break;

        case TutorialFileList.EquipExtract:
            // 장비 추출.
            if (SendEquipExtract())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.EquipExtract;
            }
            break;

        case TutorialFileList.EquipTranscend:
            // 장비 전승.
            if (SendTranscend())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.EquipTranscend;
            }
            break;

        case TutorialFileList.Heropotentionupgrade:
            // The data id is stored before the Send call because SendPotentialCreature and
            // SendComposeCreature search for it.
            selectedCreatureID = dataId;

            // 힘의 근원.
            if (SendPotentialCreature())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.Potential;
            }
            break;
            
        case TutorialFileList.Heroexpcompose:
            selectedCreatureID = dataId;
            // 경험치 비커 조합.
            if (SendComposeCreature())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.ComposeExp;
            }
            break;

        // 로드 스킬 선택.
        case TutorialFileList.Selectlordskill:
            if ( IsGetTutorialClear(TutorialNumbering.LordSkill) == false )
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.LordSkill;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.LordSkill, 0);
            }
            break;

        // 상점 이퀴 뽑기
        case TutorialFileList.ShopEquipGacha:
            if (IsGetTutorialClear(TutorialNumbering.FreeShopEquipGacha) == false)
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.FreeShopEquipGacha;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.FreeShopEquipGacha, 0);
            }
            break;

		// 로드 스킬 강화
		case TutorialFileList.LordMasteryUpgrade :
			// SendLordSkillMastery sets curTutorialState and sends the step itself.
			processTutorial = SendLordSkillMastery( ) ; 
			break;

		case TutorialFileList.Expedition :
			if( !IsGetTutorialClear( TutorialNumbering.Expedition ) ) 
			{
				processTutorial = true ;
				curTutorialState = TutorialNumbering.Expedition ;
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.Expedition, 0 ) ;
			}
            break;

        case TutorialFileList.NewExpedition:
            if (!IsGetTutorialClear(TutorialNumbering.NewExpedition))
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.NewExpedition;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.NewExpedition, 0);
            }
            break;

        case TutorialFileList.GuildOpenMenu:
            if (!IsGetTutorialClear(TutorialNumbering.GuildOpenMenu))
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.GuildOpenMenu;
                NetworkManager.instance.SendTutorialStep(TutorialNumbering.GuildOpenMenu, 0);
            }
            break;

        case TutorialFileList.RaidAttackTeam:
            // RaidAttackTeam sets the state but sends no step here.
            if (!IsGetTutorialClear(TutorialNumbering.RaidAttackTeam))
            {
                processTutorial = true;
    			curTutorialState = TutorialNumbering.RaidAttackTeam ;
            }
            break;

        case TutorialFileList.SoulGearEquipment:
            if (SendSoulGearEquipment())
            {
                processTutorial = true;
                curTutorialState = TutorialNumbering.SoulGearEquipment;
            }
            break;
        }

        // On success this marks a pending request, locks the buttons, and loads the event for
        // curTutorialState. File names without a case leave processTutorial false and return
        // false.
        if (processTutorial)
        {
            IsWaitServerRequest = true;
            SetStopPushButton(true);
            ExecuteTutorialEvent(tutorialName, curTutorialState);
            return true;
        }

        return false;
    }

    void FadeScreenTutorial()
    {
        // Adds TutorialFadeView to the fade sprite's object the first time it is needed, then
        // shows the transparent view.
        var fadeSprite = GUIManager.instance.tutorialGUIManager.fadeScreenSprite;
        var fadeScreen = fadeSprite.gameObject.GetComponent<TutorialFadeView>(); ;
        if ( fadeScreen == null )
        {
            fadeScreen = fadeSprite.gameObject.AddComponent<TutorialFadeView>();
        }

        fadeScreen.ShowTransparentView( fadeSprite );
    }

    public void ResultTutorial(Packet_CLEAR_TUTORIAL sendPacket,  Result_CLEAR_TUTORIAL result)
    {
        // 서버 피드백 리셋
        InitRequestWaitServer();
        // Any previous reward, target and creature selection are dropped before the new result is
        // read.
        serverReward = null;
        _targetInstanceID = -1;
        selectedCreatureID = -1;

        string strie = sendPacket.tutorial_code ;
        // Enum.Parse accepts a member name or its numeric text. A string matching neither throws
        // before anything is marked cleared.
        TutorialNumbering tutorialNumberingOut
            = (TutorialNumbering)(Int32)System.Enum.Parse( typeof( TutorialNumbering ), strie ) ;

        // Marked cleared before the per-tutorial handling. A duplicate code only raises the alarm
        // in SetTutorialClear, and handling continues.
        SetTutorialClear( tutorialNumberingOut );
        switch( tutorialNumberingOut )
        {
            // 마지막 스타팅 튜토리얼을 끝냈을 시.
        case TutorialNumbering.StartTutorial:
            GameStatistics.instance.SendFunnel( "로비", true );
            break;

        case TutorialNumbering.Substory:
            GameStatistics.instance.SendFunnel( "이야기", true );
            if( result.lord_info != null )
                serverReward = result;
            break;

        case TutorialNumbering.Equipment:
            // New equipment dictionary entries are added and saved. When equipment is present, the
            // reward is then kept for DirectionSetEquipment.
            if( result.equip_books != null )
            {
                foreach( EquipBook book in result.equip_books )
                {
                    EquipmentDictionaryManager.instance.AddEquipmentDataID( book.equip_code, book.book_idx );
                }

                EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
            }

            if( result.equipments != null )
            {
				InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 ) ;
				if( creatureData != null )
				{
					_selectedMemeberIntanceID = creatureData.instanceId ;
				}

                serverReward = result;
            }

            break;

        case TutorialNumbering.EquipDivert:
        {
            // Divert and transcend only refresh the target from the equipment manager; no reward
            // is kept.
            _targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipDivertID( );
        }
        break;

        case TutorialNumbering.EquipTranscend:
        {
            _targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipTranscendID( );
        }
        break;

        case TutorialNumbering.EquipExtract:
            if( result.equipments != null )
                serverReward = result;
            EventGenerator.instance.UpdateEquipExtractPopup();
            break;

        case TutorialNumbering.ComposeExp:
            if( result.creature != null )
            {
                serverReward = result;
                _targetInstanceID = result.creature.crs_idx;
            }
            break;

        case TutorialNumbering.Potential:
            if( result.potential != null )
            {
                serverReward = result;
                // The target is the creature id sent in the request packet, which
                // DirectionPotential and DirectionPotentialSlotLevelUp look up.
                _targetInstanceID = sendPacket.pt_crs_idx;
                GuideQuestManager.instance.PotentialQuest();
            }
            break;

        case TutorialNumbering.FreeShopEquipGacha:
            if( result.equip_books != null )
            {
                foreach( EquipBook book in result.equip_books )
                {
                    EquipmentDictionaryManager.instance.AddEquipmentDataID( book.equip_code, book.book_idx );
                }
                EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
            }

            if( result.equipments != null )
            {
                serverReward = result;
                // Gacha equipment is added to the inventory and marked as newly obtained here,
                // before DirectionGetEquipmentGacha presents it.
                for( int i = 0 ; i < result.equipments.Count ; ++i )
                {
                    InventoryEquipmentData newEquipment = new InventoryEquipmentData( result.equipments[i] );
                    InventoryEquipmentManager.instance.AddItem( newEquipment );
                    InventoryEquipmentManager.instance.SaveNewEquipmentOptain(newEquipment.instanceId);
                }
                
            }

            break;

		case TutorialNumbering.LordMateryUpgrade:
			serverReward = result ;
			break ;

        case TutorialNumbering.SoulGearEquipment:
           
        // 영혼보옥장정 상세메뉴가 아래 시점 타이밍에서 열림
            HeroInfoMenuGUI heroInfoMenuGUI = GUIManager.instance.GetWindow( WindowType.HeroInfo ) as HeroInfoMenuGUI;
            // Requires the hero info window to be open. Its detail menu opens before the reward is
            // stored.
            heroInfoMenuGUI.OpenDetailMenu();
            serverReward = result;
            break;

        // 보물찾기 끝 
        case TutorialNumbering.Expedition:
            serverReward = result;
            break;

        }

    }

    public void SkipUITutorial(bool isOpenWindow = true)
    {
        // Resets IsStopTutorialSkip, prepares the shared skip button for UI use, and subscribes
        // OnSkipExecuteEvent and OnInitTutorial to it.
        IsStopTutorialSkip = false;
        TutorialSkipButton tutorialSkipButton = GUIManager.instance.tutorialGUIManager.tutorialUISkipButton ;
		tutorialSkipButton.InitSkipButton( SkipStateInWhere.InUI ) ;
		tutorialSkipButton.OnSkipEvent += OnSkipExecuteEvent ;
		tutorialSkipButton.OnAfterSkipResetDataEvent += OnInitTutorial;

		if( isOpenWindow )
        	tutorialSkipButton.OpenWindow( );
		else
			tutorialSkipButton.HideOutOfView( );
    }

    /// <summary>
    /// 튜토리얼을 건너 뛸시 호출됨.
    /// 전투 튜토리얼은 이벤트 신씬처럼 동작하므로 스킵과 관련된 로직을 넣어준다.
    /// 항상 이벤트가 스킵되었을시 발생 되는 이벤트 들에 대해서는 이 함수를 참조 바란다. RM202573
    /// </summary>
	void OnSkipExecuteEvent( )
	{
		// Each GameEvent under the event object gets its skip logic run and is then destroyed
		// immediately, walking from the last one found to the first. GetComponentsInChildren also
		// returns a component on the object itself. The object is destroyed last.
		if( tutorialEventObj == null )
			return;

		GameEvent[] gameEventList = tutorialEventObj.GetComponentsInChildren<GameEvent>( );
		for( int i = gameEventList.Length - 1; i >= 0; i-- )
		{
			GameObject target = gameEventList[i].gameObject;
			gameEventList[i].SkipEventScript( );

			UnityEngine.Object.DestroyImmediate( target );
		}

		UnityEngine.Object.DestroyImmediate( tutorialEventObj );
	}

    void OnInitTutorial()
    {
		// Both resets run: battle state first, then the full manager reset, which also destroys
		// tutorialEventObj if it is still set. The camera then moves to the current member's tile,
		// and game event camera mode is switched off.
		InitBattleTutorial( ) ;
		InitTutorialManager( ) ;

        if( GameStage.instance != null )
        {
            var currentMember = GameStage.instance.currentMember;
           
            if(currentMember != null )
            {
                GameCamera.MoveTo( GameStage.instance.currentMember.assets.tile );
            }

            GameCamera.instance.SetCameraGameEventActive( false );
        }
     }

    /// <summary>
    /// Tutorial skip directing.
	/// 서버에서 받은 보상 값으로 연출을 건너뛰고 결과를 바로 반영한다.
    /// </summary>
    public void TutorialSkipDirecting()
    {
		// The skip flag is set first, so methods that read it, such as DirectionReadSubScenario
		// and DirectionExpeditonStart, act as skipped.
		_IsTutorialSkipEvent = true;

		switch( curTutorialState )
		{
		case TutorialNumbering.Equipment :      // 장비 장착
			DirectionSetEquipment( ) ;
			DirectionEquipmentGradeUP( ) ;
			GUIManager.instance.CloseWindow( WindowType.InputBreaker ) ;
			break ;
		
		case TutorialNumbering.Potential :      // 힘의 근원 강화
			DirectionPotential( ) ;
			DirectionPotentialSlotLevelUp( ) ;
			GUIManager.instance.CloseWindow( WindowType.InputBreaker ) ;
			break ;

         case TutorialNumbering.ComposeExp:
             DirectionEXP();
             break;

        case TutorialNumbering.Substory :
            DirectionReadSubScenario();
            DirectionRewardSubScenario();
            GUIManager.instance.CloseWindow( WindowType.InputBreaker ) ;
            break ;

		case TutorialNumbering.LordMateryUpgrade : // 로드 스킬 강화
			DirectionLearnMastery( ) ;
			break ;

		case TutorialNumbering.FreeShopEquipGacha :
			ShopGUI shopGUI = GUIManager.instance.GetWindow( WindowType.Shop )  as ShopGUI ;
			shopGUI.RemoveGachGUIEvnet(  );
			break ;

        // 영혼보옥 튜토리얼
        case TutorialNumbering.SoulGearEquipment:
            {
                // The current step decides which soul gear steps still run. Example: from step 3
                // the first grant, summon and equip are left out, while the second grant and
                // grade-up still run; from step 0 all five run.
                int currentStep = _tutorialStepCount ;
                DirectionSoulGearTakeItemFirst( cost:1, isSkip: true, skipFromStep: currentStep );
                DirectionSoulGearSummon( isSkip: true, skipFromStep: currentStep );
                DirectionSoulGearEquip( isSkip: true, skipFromStep: currentStep );
                DirectionSoulGearTakeItemSecond( cost: 1, isSkip: true, skipFromStep: currentStep );
                DirectionSoulGearGradeUp( isSkip: true, skipFromStep: currentStep );
                GUIManager.instance.CloseWindow(WindowType.SoulGearGradeUp);
                GUIManager.instance.CloseWindow( WindowType.SoulGearDetail ) ;
            }
            break;

		// 보물찾기
		case TutorialNumbering.Expedition :
			// Uses slot 0 and region 257 with the creature found for 1245201.
			InventoryCreatureData inventoryCreature = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 ) ;
			DirectionExpeditonStart( 0, 257, inventoryCreature ) ;
			DirectionExpeditonResult( );
         	break ;
		}
    }

	public bool OpenGUIWindow( WindowType guiType )
	{
		// Opening the expedition or lord menu window may start its tutorial. True means a tutorial
		// request was made; other window types return false.
		switch( guiType )
		{
			case WindowType.Expedetion :
			{
				if( SendServerRequestTutorial( TutorialFileList.Expedition ) ) 
				{
					return true ;
				}
			}
			break ;

			case WindowType.LordMenu: // 로드의 오라클 메뉴
				if( SendServerRequestTutorial( TutorialFileList.LordMasteryUpgrade ) ) 
				{
					return true ;
				}
			break ;
		}

		return false;
	}
}
