/*
 * Dungeon detail window. InitDungeonDetailInfo stores the chosen DungeonData; sets the emblem,
 * event notice, enter and repeat-play buttons, name and stamina cost; and refreshes the mission,
 * reward and attack-team sub-views. If a repeat-play run is active, it then advances or stops that
 * run. Every entry path goes through CheckEnterPreCondition before EnterDungeon: the enter button,
 * the repeat-play button and RepeatPlayManager step events. curDungeonData is shared state that
 * most methods dereference, so InitDungeonDetailInfo must run before any of them. Handlers are
 * attached in OnEnable or Start and detached in the matching OnDisable or OnDestroy.
 */
using UnityEngine;

public class DungeonDetailNormalInfoGUI : WindowGUI {
	
	#region [inspector]
	[SerializeField] UILabel uiDungeonName;
	[SerializeField] GameObject[] uiDungeonTypeEmblems;
	[SerializeField] UILabel uiStamina;
	
	[SerializeField] public SpriteOnOff uiEnterButton;
	
	[SerializeField] public DungeonDetailInfoMissionGUI uiMissionInfo;
	[SerializeField] public DungeonDetailAttackTeamGUI uiAttackTeam;
	[SerializeField] public DungeonDetailRewardInfoGUI uiRewardInfo;

	[SerializeField] public EventRegionInfoUI uiEventInfo; // 이벤트 지역 안내	
	
	[SerializeField] SpriteOnOff repeatPlayButton;
	#endregion
	
	#region [member variable]
	/// <summary>
	/// Set by InitDungeonDetailInfo. Replaced by OnChangeChallengeQuest with
	/// DungeonManager.instance.curDungeon when another challenge quest is picked.
	/// </summary>
	private DungeonData curDungeonData;
	#endregion
	
	#region [accessor]

	#endregion
	
	
	#region MonoBehaviour Functions
	protected override void Awake() 
	{		
        repeatPlayButton.SetLabel(StringTableManager.GetString(UIText.RepeatPlayGUITitle));
	}
	
	/// <summary>
	/// These subscriptions are paired with OnDisable, so a hidden window ignores repeat-play clicks
	/// and dungeon events. The enter-button, challenge-quest and repeat-play hooks live in Start
	/// and OnDestroy instead, so they stay attached while the window is disabled.
	/// </summary>
	protected override void OnEnable() 
	{
		// 자동 재생 버튼
		UIEventListener.Get(repeatPlayButton.gameObject).onClick += OnClickStartRepeat;

        EventGenerator.instance.OnDungeonEvent += OnDungeonEvent;

		EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent; // 무한던전 로드 완료, 실패 이벤트
	}
	
	protected override void OnDisable() 
	{
		if(repeatPlayButton != null)
		{
			UIEventListener.Get(repeatPlayButton.gameObject).onClick -= OnClickStartRepeat;
		}

        EventGenerator.instance.OnDungeonEvent -= OnDungeonEvent;

		EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent; // 무한던전 로드 완료, 실패 이벤트 해제
	}
	
	protected override void Start() 
	{
		uiMissionInfo.OnChangeChallengeQuestEvent += OnChangeChallengeQuest;
			
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;
		
        // Attached once for the object's lifetime. OnRepeatPlay therefore checks activeSelf
        // itself, because events arrive even while the window is hidden.
        EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}
	
	protected override void OnDestroy() 
	{	
		if(uiMissionInfo != null)
		{
			uiMissionInfo.OnChangeChallengeQuestEvent -= OnChangeChallengeQuest;
		}
		
		if( uiEnterButton != null)
		{
			UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnEnterButtonPressed;
		}

        EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}
	#endregion
	
	
	#region member Functions
	
	public override bool OpenWindow() 
	{
		return base.OpenWindow();
	}
	
	public override bool CloseWindow() 
	{	
		return base.CloseWindow();
	}
	
    public void InitDungeonDetailInfo( DungeonData dungeonData )
	{
		curDungeonData = dungeonData;
		
		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId( curDungeonData.regionId );		
		// The enum is compared by byte value, so this depends on the declaration order from
		// MainCampaign to SupportCampaign. Those stages, plus InfinityDungeon and Defense, show
		// emblem 1 for boss dungeon types and emblem 0 otherwise. That needs at least two entries
		// in uiDungeonTypeEmblems.
		if( (byte)gameStageType>=(byte)GameStageType.MainCampaign && (byte)gameStageType<=(byte)GameStageType.SupportCampaign 
		   ||
			gameStageType == GameStageType.InfinityDungeon
			|| gameStageType == GameStageType.Defense
		)
		{
			DungeonType dungeonType = (DungeonType)curDungeonData.dgType;
			if( GameRule.instance.IsBossDungeonType(dungeonType) )
			{
				uiDungeonTypeEmblems[0].SetActive(false);
				uiDungeonTypeEmblems[1].SetActive(true);
			}
			else
			{		
				uiDungeonTypeEmblems[0].SetActive(true);
				uiDungeonTypeEmblems[1].SetActive(false);
			}
		}
		else
		{
			for(int i=0; i<uiDungeonTypeEmblems.Length; ++i )
			{
				uiDungeonTypeEmblems[i].SetActive(false);
			}
		}
		
		// 이벤트 지역 안내
		UpdateEvent();
		
		// 던전 입장버튼.
		UpdateEnterButton();
		
		// 던전의 이름소모 스테미너
		UpdateDungeonBaseData();
		
		// 던전의 미션 4개
		uiMissionInfo.UpdateDisplay();
		

		// 던전의 보상값
		uiRewardInfo.UpdateDisplay();

		
		// 던전의 공격팀
		uiAttackTeam.UpdateDisplay(AttackTeamManager.instance);
		
		// 반복 재생 중일 경우
		if( RepeatPlayManager.instance.isRepeating == true )
		{							
			// Each re-init during repeat play continues the run only if all three hold: the repeat
			// button is still On, DungeonManager allows a start, and the silent precondition check
			// passes. repeatCount counts those continuations. Otherwise the run ends as
			// CompleteRepeat and its result is shown.
			if( repeatPlayButton.state == ButtonState.On 
				&& DungeonManager.instance.IsEnableStartGame() 
				&& CheckEnterPreCondition() == true )
			{
				RepeatPlayManager.instance.repeatCount++;
				RepeatPlayManager.instance.ExcuteNextStep();
			}
			else 
			{		
				RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.CompleteRepeat);
				RepeatPlayManager.instance.ShowResult();					
			}
		}	
	}
	
	//** 이벤트 지역 안내 
	private void UpdateEvent()
	{
		int regionId = curDungeonData.regionId;
		
		// A missing region or a non-event region hides the notice. Only event regions hand the id
		// to uiEventInfo.
		RegionData regionData = RegionDataManager.GetData(regionId);
		
		// 이벤트 지역이 아님.
		if(regionData == null || regionData.regionType != (int)SpecialRegionType.Event )			
		{
			uiEventInfo.gameObject.SetActive(false);
			return;
		}
				
		uiEventInfo.SetEventRegion(regionId);
	}
	
	private void UpdateEnterButton()
	{
		// The enter button follows CanPlayDungeon alone. Repeat play must also clear four blocks
		// in this order: the region-id check, infinity region, menu lock, and current dungeon not
		// cleared. OnClickStartRepeat repeats the same chain to pick its alarm text, so the two
		// must stay in sync.
		if( curDungeonData != null && GameRule.CanPlayDungeon(curDungeonData.dgId) == true )
		{
			uiEnterButton.state = ButtonState.On;
            
			// 튜토리얼 던전
			if(curDungeonData.regionId== 256)
			{
				repeatPlayButton.state = ButtonState.Off;
			}

			// 무한 던전
			else if(DungeonManager.instance.curRegion.regionType== (int)SpecialRegionType.InfinityDungeon)
			{
				repeatPlayButton.state = ButtonState.Off;
			}
            
			// 아직 자동 전투 버튼 안 풀림
			else if(GameRule.CanOpenMenuByDungeonClear(MenuLockType.RepeatPlay)== false )
			{
				repeatPlayButton.state = ButtonState.Off;
			}
			// 던전 클리어가 안 되었음
			else if(DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId)== false )			
			{
				repeatPlayButton.state = ButtonState.Off;
			}
			else
			{
				repeatPlayButton.state = ButtonState.On;
			}
		}
		else
		{ 
			uiEnterButton.state = ButtonState.Off;
			repeatPlayButton.state = ButtonState.Off;
		}	
	}
	
	private void UpdateDungeonBaseData()
	{
		// The StatInteger string table entry is used as a format string with the dungeon cost as
		// argument {0}.
		uiStamina.text = string.Format(StringTableManager.GetString(UIText.StatInteger), GameRule.GetDungeonCost(curDungeonData));
		
		RegionData regionData = DungeonManager.instance.curRegion;
		
		uiDungeonName.text = GameRule.instance.GetDungeonName(curDungeonData, regionData);
	}

	/// <summary>
	/// Runs the checks in order and returns false at the first one that fails. With isShowAlarm
	/// false it runs silently, as repeat play uses it. The one exception is the first check, which
	/// always plays the cancel sound. attackTeamResultHandler is handed to the team-size prompt so
	/// that answering Yes can still enter.
	/// </summary>
	private bool CheckEnterPreCondition(bool isShowAlarm=false, MessageBoxData.DelegateResultHanlder attackTeamResultHandler=null) 
	{
		// 플레이 할 수 없는 던전일 경우 시작 불가
		if( !GameRule.CanPlayDungeon( curDungeonData.dgId, isShowAlarm ) )
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return false;
		}
			
		// 시작 버튼이 막힌 경우
		if( uiEnterButton.state != ButtonState.On )
		{			
			if(isShowAlarm==true)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			}
			return false;
		}
 
        // 공격팀 마지막 팀 맴버(1명 이상)이 비어있는 경우
		bool attackTeamMemberExist = false;
        // Only slots 0 to 4 of the last played team are scanned. A single valid creature id is
        // enough to pass.
        int teamId = AttackTeamManager.instance.playedTeamIndex;
        for (int slot = 0; slot < 5; slot++ )
        {
            long creatureId = AttackTeamManager.instance.GetMember(teamId, slot);
            if (Global.IsValidValue(creatureId) == true)
            {
                attackTeamMemberExist = true;
                break;
            }
        }

		if( attackTeamMemberExist == false )
		{			
			if(isShowAlarm==true)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);
			}
			return false;
		}
		
		
		// 선택된 스킬이 없을 경우
		if( LordActiveSkillManager.instance.selectedBattleSkillID == -1 
			&& GameRule.instance.IsScenarioDungeonType((DungeonType)curDungeonData.dgType) == false
            && LordActiveSkillManager.instance.enableBattleSkiils.Count>0
			) 
		{
			// This check only applies when the player has at least one enabled battle skill and
			// the dungeon is not a scenario type.
			if(isShowAlarm==true)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedSelectLordSkill);
			}
			return false;
		}		

		
		// 도전퀘스트가 막힌 경우.
		if( GameRule.instance.IsInfinityDungeon( curDungeonData.regionId ) )
		{
		}
		else
		{
			// Infinity dungeons skip this check. Other dungeons are only checked when they carry a
			// mission type other than None.
			DungeonMissionType dungeonMissionType = GameRule.GetDungeonMissionType(curDungeonData.dgId);
			if( dungeonMissionType != DungeonMissionType.None && GameRule.CanChallengeDungeonEnter(curDungeonData.dgId, dungeonMissionType, isShowAlarm) == false )
			{
				return false;
			}
		}
		
		// 3인 이상 선택되지 않은 경우
		if( RepeatPlayManager.instance.isRepeating == false )
		{		
			// Skipped during repeat play. It fails only when the team is both below the maximum
			// and smaller than the creature inventory. For example, with max 5 and a team of 3,
			// owning 10 creatures fails, while owning exactly 3 passes.
			teamId = AttackTeamManager.instance.playedTeamIndex;
			int memeberCount = AttackTeamManager.instance.GetMemberCount(teamId);
			
			if( memeberCount < AttackTeamManager.instance.maxSelectMemeberCount 
				&& memeberCount < InventoryCreatureManager.instance.count )		
			{			
				if(isShowAlarm==true)
				{						
                    AlarmManager.instance.AlarmClientMessageSelectType( StringTableManager.GetString(ClientMessage.AttackTeamInsufficient), attackTeamResultHandler);
				}

				return false ;
			}	
		}
        
		return true;		
	}
	
    private void EnterDungeon()
    {
    	// 무한 던전
    	if( GameRule.instance.IsInfinityDungeon(curDungeonData.regionId) )
    	{
			// The result of the infinity start is not checked. Only a failed normal start stops
			// repeat play as SystemError.
			DungeonInfinityManager.instance.StartGame();
    	}
    	else
    	{	
			// 일반 던전
        	if (DungeonManager.instance.StartGame() == false)
        	{
        		RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
        	}
    	}
    }	
	#endregion
	
	#region [callback function]
	private void OnEnterButtonPressed(GameObject go)
	{		
		// Full check with alarms. On a short team, answering Yes in the prompt reaches
		// EnterDungeon through OnResponseAttackMemberInsufficient.
		if( CheckEnterPreCondition(true, OnResponseAttackMemberInsufficient) == false ) 
		{
			return;
		}

        EnterDungeon();
	}
    
	public void OnClickStartRepeat(GameObject go) 
	{
        // When On, the check runs with alarms, and a Yes in the team prompt opens RepeatPlayStart
        // through OnResultAttackTeamOnRepeatPlay. Otherwise the first blocking reason is reported,
        // in the same order as UpdateEnterButton. The last branch covers an unplayable dungeon by
        // re-running the checks just to raise their alarm.
        switch( repeatPlayButton.state )
		{
        case ButtonState.On:
            // 사운드
		    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		            
		    // 경고창
            if (CheckEnterPreCondition(true, OnResultAttackTeamOnRepeatPlay))
            {
                GUIManager.instance.OpenWindow(WindowType.RepeatPlayStart);
            }
            break;
        default:
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			// 튜토리얼 던전
			if(curDungeonData.regionId== 256)
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(BattleString.CantMenuButtonsInTutorialMap));
			}
			// 무한 던전
			else if(DungeonManager.instance.curRegion.regionType== (int)SpecialRegionType.InfinityDungeon)
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.RepeatPlayCannotUseInInfinityDungeon));
			}
            
			// 아직 자동 전투 버튼 안 풀림
			else if(GameRule.CanOpenMenuByDungeonClear(MenuLockType.RepeatPlay)== false )
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.RepeatPlay));
			}
			// 던전 클리어가 안 되었음
			else if(DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId)== false )			
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.RepeatPlayEnableAfterClearDungeon));
			}
			else
			{
				// 조건에 맞게 출력
	            CheckEnterPreCondition(true);
			}
			break;
        }
	}
	
	private void OnResultAttackTeamOnRepeatPlay(MessageBoxResult result)
	{
		if( result.resultType != MessageBoxResult.Type.Yes ) return;	

        GUIManager.instance.OpenWindow(WindowType.RepeatPlayStart);
	}
	
	private void OnRepeatPlay( RepeatPlayEvent repeatPlayEvent ) 
    {
        // FinishLoad and NextStep are handled the same way. Each is ignored while this window is
        // inactive; otherwise it runs a silent check, then either enters or stops the run as
        // SystemError.
        if( repeatPlayEvent == RepeatPlayEvent.FinishLoad )
        {
            // 던전선택 UI가 출력되고 있지 않으면 리턴
            if (this.gameObject.activeSelf == false) return;

            if (CheckEnterPreCondition() == true)
            {
                EnterDungeon();
            }
            else
            {
                RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
            }
            
        }
        else if( repeatPlayEvent == RepeatPlayEvent.NextStep ) 
        {
            // 다음 스텝
            if (this.gameObject.activeSelf == false) return;

            if (CheckEnterPreCondition() == true)
            {
                EnterDungeon();
            }
            else
            {
                RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
            }
        }
    }
		
	private void OnResponseAttackMemberInsufficient(MessageBoxResult result)
	{
		if( result.resultType != MessageBoxResult.Type.Yes ) return;			
		EnterDungeon();
	}
	
	
	// 도전퀘스트 목록에서 선택 되었을 경우
	private void OnChangeChallengeQuest(int dungeonID)
	{
		// 현재 던전을 최종선택 던전으로 변경  
		DungeonManager.instance.SetCurrentDungeon(dungeonID);

		// 변경에 따른 현재 던전 갱신  						
		curDungeonData = DungeonManager.instance.curDungeon;
		// SetCurrentDungeon must come first because uiRewardInfo reads
		// DungeonManager.instance.curDungeon, not curDungeonData. The emblems, event notice and
		// attack team are not refreshed here.
		uiMissionInfo.UpdateDisplay();
		
		// 변경에 따른 보상값 갱신 		
		uiRewardInfo.UpdateDisplay();

		// 변경에 따른 입장 버튼 갱신  		
		UpdateEnterButton();
		
		// 변경에 따른 기타 기본값 이름, 스테미너 갱신
		UpdateDungeonBaseData();
	}
	
	private void OnDungeonEvent(DungeonEvent deungeonEvent)
	{
		// A change in clear counts can unlock play or repeat play, so both buttons are recomputed.
		if( deungeonEvent == DungeonEvent.UpdateRegionClearCount || deungeonEvent == DungeonEvent.UpdateDungeonClearCount )
		{
			UpdateEnterButton();
		}
	}
	#endregion
	

	
	#region 무한던전

	private void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
	{
		// Only EnterPreventByNotUpdate is handled. It sends the player back to the world map,
		// either at once or after the alarm closes, whatever the answer.
		if(dungeonEvent==InfinityDungeonEvent.EnterPreventByNotUpdate)
		{
			if(isShowAlram)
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
	#endregion	
}
