/*
 * Drives one lord-skill cast on the caster's object. Init, given the caster, skill id, active
 * skill and camp, plays cast effects and animation, tints the camps, starts camera direction and
 * hides battle UI. Update then adds elapsed seconds to currentFrame and, as it passes times from
 * the skill's VFX info, fires hit, damage and cast-voice handlers, advancing each timeline by at
 * most one index per call. At the animation end time OnEndFrme restores UI, and a coroutine waits
 * 0.2 seconds, removes tints and effects, destroys the caster and reports the skill finished.
 */
using UnityEngine;
using System.Collections;

public class LordPlayerAction : MonoBehaviour {

	public LordPlayerAction()
	{
		// Do nothing.
	}

	WrapMode wrapMode { get { return WrapMode.Once; } }
	float _extraAnimationTime = 0f;	// 스킬 애니메이션이 끝난 뒤에도 연출을 이어가는 추가 시간.
	float extraAnimationTime { get { return _extraAnimationTime; } set { _extraAnimationTime = value; } }

	/// <summary>
	/// Next index on each timeline; indices only move forward.
	/// </summary>
	int hitFrameIndex;
	int damageFrameIndex;
	int castVoiceIndex;
	float hitFrame { get; set; }
	float damageFrame { get; set; }
	float damageNumberFrame { get; set; }

	VfxInfo vfx;

	Character owner;		// 스킬의 주체.
	GameObject ownerGo = null;

    LordActiveSkill lordActiveSkillBase;

	protected AnimationState animationState { get; private set; }
	float endFrame { get; set; }	// 재생 끝나는 frame.
	/// <summary>
	/// Despite the names, both hold seconds: Update adds Time.deltaTime and PlayAnimation sets
	/// endFrame from the clip length.
	/// </summary>
	float currentFrame { get;set; }	// 현재 frame.

	/// <summary>
	/// Camera size captured at Init and handed to the camera direction.
	/// </summary>
	float currentCamerasize;

	/// <summary>
	/// Camp given to Init; the same characters are tinted at the start and untinted during cleanup.
	/// </summary>
	GameCampType offcamptype;

	bool IsEndable()
	{
		return false;
	}

	/// <summary>
	/// Set once in Init; true only when the skill has the ShakeCamera flag and the object had no
	/// CameraActionBySkill yet.
	/// </summary>
	bool IsCameraShake;

	public void OnDestroy()
	{
	}

	public void Init( Character lordplayer , int skillid , LordActiveSkill lordActiveSkillBase , GameCampType camptype )
	{
		// With no caster nothing is set up, vfx stays null and Update does nothing.
		if( lordplayer == null ) return;

			EventGenerator.instance.LordEvent( LordEventType.StartSkill, skillid );
		BattleManager.instance.OnStartLordSkillAct();

		ScoreManager.instance.AddLordSkillBonus();

		currentCamerasize = GameCamera.instance.orthoSize;

		int skillIndex = Global.Infinite;
    	owner = lordplayer;

			// 선택된 로드 스킬에서 또 제대로 된 번호를 가져온다.
			skillIndex = skillid;

			//발동한 로드 스킬.
            this.lordActiveSkillBase = lordActiveSkillBase;

			// 카메라 흔들기 여부 결정.
			if( !(UtilFunc.HasFlag<LordActiveSkillFlag>(lordActiveSkillBase.flag, LordActiveSkillFlag.ShakeCamera))
             || (gameObject.GetComponent<CameraActionBySkill>() != null))
			{
				// The component check runs before CameraActionBySkill is added below, so a
				// component already present turns shaking off.
				IsCameraShake = false;
			} else {
				IsCameraShake = true;
			}


		offcamptype = camptype;

		ownerGo = owner.gameObject;

		// VFX정보를 가져온다.
		if( owner.assets.template != null )
		{
			// extraAnimationTime has to be set before SetPlayAnimation, because PlayAnimation adds
			// it to endFrame.
			vfx = owner.assets.template.GetVfxInfoWithSkillId( skillIndex );

			if( vfx != null )
			{
				// 해당정보를 얻어 왔으면 해당 값을 예약한다.
    			extraAnimationTime = vfx.extraAniTime;
			}
		}		

		// 시전 이펙트.
		if( vfx != null )
    	{
   			// The cast effect plays only at a nonzero graphics quality; the cast sound plays at
   			// any quality.
   			if(GameConfig.instance.optionGraphicQuality != 0)
				EffectManager.PlayEffect( vfx.castPrefebName, ownerGo , true , true , -1 );
    		SoundManager.PlayEffect( vfx.castSound, ownerGo, false );
    	}

		// 애니메이션 재생 및 로드 스킬 번호 가져오기.
		int skillgrade = SetPlayAnimation();
	
		//인디케이터 컬러 변화 : 꺼 줄께
		CampShaderOnOff(offcamptype ,false);

			// skillgrade is the digit SetPlayAnimation took from the animation name, or -1; it
			// goes to the camera direction with the selected battle skill id.
			CameraActionBySkill lordSkillCamera = gameObject.GetComponent<CameraActionBySkill>();
			if( lordSkillCamera == null && gameObject != null )
			{
				lordSkillCamera = gameObject.AddComponent<CameraActionBySkill>();
			}

			if( lordSkillCamera != null )
			{
			    lordSkillCamera.PlayActionDirecting( (LordActiveSkillIndex)LordActiveSkillManager.instance.selectedBattleSkillID, skillgrade, owner.assets.tile, currentCamerasize );
			}

		// OnRemoveLordPlayer turns weather back on under the same quality test.
		if(GameConfig.instance.optionGraphicQuality != 0)
			GameStage.instance.SetWeatherEffectOnOff( false );

		// UI 꺼줄께.
		LordSkillGUI gui = GUIManager.instance.GetWindow( WindowType.LordSkillGUI ) as LordSkillGUI;
		gui.ExcuteLordSkill();
		
		GameGUI gameGUI = GUIManager.instance.uiGameGUI;
		gameGUI.UIAsBattle();
		gameGUI.HideUIMenuAsBattle();
		gameGUI.PartGUIActive( GameGUIType.SkillRangeAlpha, false );
	}

	void Update()
	{
		// The timeline stops with no VFX info, no frames, or once OnEndFrme has set endFrame to
		// Global.AniCompleteFrame.
		if( vfx == null ) return;
		if( vfx.vfxFrames == null || 0 >= vfx.vfxFrames.Length ) return;
		if( endFrame == Global.AniCompleteFrame ) return;

		// After the end check, the hit and damage checks still run in the same call; since each
		// timeline advances one index per call, several times passed in one long frame are caught
		// up over following calls.
		currentFrame += Time.deltaTime;

		// 애니메이션 완료.
		if( currentFrame >= endFrame ) OnEndFrme();

		// Hit(이동)
		if( hitFrameIndex < vfx.vfxFrames.Length )
		if( currentFrame >= vfx.vfxFrames[ hitFrameIndex ].hitFrame ) OnHitFrame( hitFrameIndex++ , vfx.vfxFrames.Length );

		// Damage
		if( damageFrameIndex < vfx.vfxFrames.Length )
		if( currentFrame >= vfx.vfxFrames[ damageFrameIndex ].damageFrame ) OnDamageFrame( damageFrameIndex++ , vfx.vfxFrames.Length );

		// Cast Voice
		if( castVoiceIndex < vfx.castVoices.Length )	
		if( currentFrame >= vfx.castVoiceFrames[castVoiceIndex] )	OnCastVoiceFrame(castVoiceIndex++);	//이팩트 시작할 때 함께 재생됨
	}

	void OnEndFrme()
	{
		// Setting the sentinel first keeps later Update calls from ending the skill twice.
		endFrame = Global.AniCompleteFrame;

		// UI stays hidden when the mission has been cleared.
		if( !GameStage.instance.isClearMission )
		{
			// 스킬 끝나는 타이밍에 다 켜 줌
			GameGUI gameGUI = GUIManager.instance.uiGameGUI;
			gameGUI.ShowUIAsBattle();
			gameGUI.ShowUIMenuAsBattle();
			gameGUI.PartGUIActive( GameGUIType.SkillRangeAlpha, true );
		}

			// Cleanup runs as a coroutine on this component so it can wait.
			StartCoroutine(OnRemoveLordPlayer());
	}

	IEnumerator OnRemoveLordPlayer()
	{
		if(GameConfig.instance.optionGraphicQuality != 0)
			GameStage.instance.SetWeatherEffectOnOff( true );
		
		// Weather comes back before the wait; everything after runs 0.2 seconds later.
		yield return new WaitForSeconds( 0.2f );
			
		// skill이 끝났으면, 모든 퍼즐에서 받은 이펙트를 삭제.
		owner.effects.RemoveAllEffects( StatusEffectContainerType.All, false );

		//인디케이터 컬러 변화 : 다시 켜 줄께
		CampShaderOnOff(offcamptype ,true);

		// The caster's tile is read for the grid refresh before its object is destroyed.
		AIManager.instance.EnableResetGrid( owner.assets.tile );	// 그리드 정보 갱신.
		UtilFunc.Destroy( owner.gameObject );

		//기타 정보들 초기화
		LordActiveSkillManager.instance.ClearCurrentSkill();
		
		// 로드 스킬 카운팅하고 게이지 셋팅
		LordSkillGUI lordSkill = GUIManager.instance.GetWindow( WindowType.LordSkillGUI ) as LordSkillGUI;
		lordSkill.EndLordSkill();

		BattleManager.instance.OnCompleteLordSkillAct();
		EventGenerator.instance.LordEvent( LordEventType.FinishSkill, 0 );	//성공하면 이벤트(현재는 시간 정지 종료를 알려주기 위함)
	}

	protected int SetPlayAnimation()
	{
		// Returns -1 without playing anything when there is no VFX info or no cast prefab name,
		// which doubles as the animation name.
		if( vfx == null ) return -1;
		if( vfx.castPrefebName == null ) return -1;

		string animationName = vfx.castPrefebName;

        LordData lordData = LordUserManager.instance.lordData;
        if (!(lordData.isMaleLord))
        {
        	// 주인공 성별에 따라서 애니메이션 변경.
       	     animationName = lordData.ConvertMaleAnimationNameToFemale(animationName);
        }

        PlayAnimation(animationName, WrapMode.Once);
		
		int resultSkillLevel = 0;
		// The grade is the last character of the animation name: a name ending in 3 gives 3, one
		// ending in a letter gives -1.
		string level = animationName[ animationName.Length - 1 ].ToString();
		if(int.TryParse(level, out resultSkillLevel))
			return resultSkillLevel;
		return -1;
	}

	protected void PlayAnimation( string animationName, WrapMode warpMode )
	{
		// With no Animation on the caster or an empty name, endFrame keeps its previous value.
		if(ownerGo.animation != null)
			if( !string.IsNullOrEmpty( animationName ) )
			{
				animationState = ownerGo.animation[ animationName ];
				if( animationState != null )
				{
					// End time is 95% of the clip plus the extra time: a 2-second clip with 0.5
					// extra ends at 2.4 seconds.
					endFrame = animationState.length * 0.95f + extraAnimationTime;
					ownerGo.animation.CrossFade( animationName );
					ownerGo.animation.wrapMode = wrapMode;
					animationState.time = 0.001f; // animationState.length 값을 0에서 시작시키지 않기 위해서 넣은 코드.
				}
				else	// v1.2.0 로직 : 안전빵. (스킬 VFX정보에 잘못된 리소스가 들어와서, 아예 오류가 나는 경우 방지)
				{
					// A clip missing from the Animation ends the skill after 0.1 seconds of Update
					// time.
					endFrame = 0.1f;
				}
			}
	}

	void CampShaderOnOff(GameCampType camptype ,bool TurnOnOff)
	{
		// System0 tints the opponent camp, Player0 the player camp, Opponent0 both; the caster is
		// skipped in the player camp, and any other camp tints nothing. TurnOnOff true restores
		// white, false applies the non-actable tint.
		switch(camptype)
		{
		case GameCampType.System0:
			foreach( Character character in GameStage.instance.opponentCamp )
			{
				if(TurnOnOff)
					character.assets.ChangeTintColor(Color.white);
				else
					character.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
			}
			break;
		case GameCampType.Player0:	//player
			foreach( Character character in GameStage.instance.playerCamp )
			{
				if( owner == character ) continue;
				if(TurnOnOff)
					character.assets.ChangeTintColor(Color.white);
				else
					character.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
			}
			break;
		case GameCampType.Opponent0:
			foreach( Character character in GameStage.instance.playerCamp )
			{
				if( owner == character ) continue;
				if(TurnOnOff)
					character.assets.ChangeTintColor(Color.white);
				else
					character.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
			}
			foreach( Character character in GameStage.instance.opponentCamp )
			{
				if(TurnOnOff)
					character.assets.ChangeTintColor(Color.white);
				else
					character.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
			}
			break;
		}

	}

	void OnHitFrame( int currentFrameNo, int maxFrameNum )
	{
		// The skill's own hit runs first with the frame index and frame count, even when this
		// frame's VFX entry is null.
		if( LordActiveSkillManager.instance.currentSkill != null )
		{
            //로드 스킬.
            LordActiveSkillManager.instance.currentSkill.TakeLordSkill(currentFrameNo, maxFrameNum);
			
		}
		
		if( vfx.vfxFrames[ currentFrameNo ] == null ) return;
		
		// 샹징 프리팹 생성.
		if(GameConfig.instance.optionGraphicQuality != 0)
			EffectManager.PlayEffect( vfx.vfxFrames[ currentFrameNo ].projectilePrefab, ownerGo , true , true , -1 );
		SoundManager.PlayEffect( vfx.vfxFrames[ currentFrameNo ].projectileSound, ownerGo );

		//카메라 쉐이크.
		if(IsCameraShake)
			GameCamera.instance.ShakeCamera( 1, float.MaxValue );
	}

	void OnDamageFrame( int currentFrameNo, int maxFrameNum )
	{
		if( vfx.vfxFrames[ currentFrameNo ] == null ) return;
		
		// These effects play only at graphics quality 0, the reverse of the quality test used for
		// the effects elsewhere in this class.
		if( GameConfig.instance.optionGraphicQuality != 0 )
			return;
		
		// 새 로드 스킬 VFX 적용. (우선 하드 코딩)
		if( LordActiveSkillManager.instance.currentSkill != null )
		{
			string vfxName = "Common_Skill_Low";	// Common_Skill_Low_01	// Common_Skill_Low_02
			// LordActiveSkillMeteo takes the _01 variant; every other skill type takes _02.
			if( LordActiveSkillManager.instance.currentSkill is LordActiveSkillMeteo ) 		vfxName += "_01";
			else	vfxName += "_02";
			
			foreach( MultiTarget multiTarget in LordActiveSkillManager.instance.currentSkill.multiTargets )
			{
				// Entries without a target get no effect.
				if( multiTarget.target != null )
				{
					EffectManager.PlayEffect( vfxName, multiTarget.target.gameObject, true , true , -1 );
				}
			}
		}
	}

	void OnCastVoiceFrame( int currentFrameNo )
	{
		SoundManager.PlayEffect( vfx.castVoices[currentFrameNo], ownerGo, false );	//카메라를 따라 움직이는 사운드
	}
}
