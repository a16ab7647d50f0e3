/*
 * Waits for the player's tile taps and turns each into the next step of an action. Auto-play
 * players exit at once and hand over to the AI. A tap queues a move and an action end, or locks on
 * a target, and a second tap on that target queues the attack chain. When another state is queued
 * behind it, it exits and requeues itself behind that state.
 */
using UnityEngine;

public class HandleInputState : GameStateWithAsset
{	
	public HandleInputState()
	{
	}
	
	protected override AnimationType animationType 
	{
		get {return AnimationType.Idle;}
	}
	
	protected override WrapMode wrapMode
	{
		get {return WrapMode.Loop;}
	}
	
	public const float CameraMovingTimeWhenTargetOn 	= 0.25f;
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		var player = owner as Player;
        if (player != null && player.isAutoPlay)
		{
			// The state leaves the stack before the AI runs, and base.Awake is skipped on this
			// path.
			Exit();
			
			player.RunAI();
			return;
		}
		
		base.Awake( parameters );
	}
	
	public override void Update ()
	{
		base.Update ();
		
		// Anything queued behind it, such as a MoveState, takes over; the requeue is skipped when
		// a HandleInputState is already anywhere in the stack, so input resumes once that state
		// exits.
		if( owner.states.count > 1 ) // HandleInput To MoveState
		{
			Exit();
			owner.states.PushAsNextWithoutSameState<HandleInputState>();
		}
	}
	
	public bool HandleInput( GameMapTile inputTile )
	{
		if( inputTile == null ) 
			return false;
		
		StatusEffectContainer eContainer = owner.effects;
		if( eContainer.HasTakableEffect(SkillEffectType.Stop,StatusEffectContainerType.All) == true || eContainer.HasTakableEffect(SkillEffectType.ForcedStop,StatusEffectContainerType.All) == true || eContainer.HasTakableEffect(SkillEffectType.Sleep,StatusEffectContainerType.All) == true )
		{
			return false;
		}		
			
		// True is returned once the tile reaches Action, whatever Action itself reports.
		Action( inputTile );
		return true;
	}
	
	public bool Action( GameMapTile targetTile )
	{
		if( targetTile == null ) return false;
		
		if(BattleManager.instance.IsCharacaterAction() == true )
		{
			return false;
		}
		
		// Movement wins over casting: a reachable tile always becomes a move, and only otherwise
		// does the action phase choose target-on or cast handling.
		if( owner.IsMovableTo(targetTile) )
		{
			MovingAction(targetTile);		
		}
		else if(owner.IsCastable() )
		{
			if( owner.currentAction == ActionPhase.Move || owner.currentAction == ActionPhase.None )
			{
				TargetOnActionDuringMovingAction( targetTile );
			}
			else if( owner.currentAction == ActionPhase.TargetOn )
			{
				TargetOnAction( targetTile );		
			}			
			else if(owner.currentAction == ActionPhase.Cast)
			{		
				CastingAction( targetTile );			
			}						
		}
		
		if( owner.currentAction == ActionPhase.Move )
		{
			owner.assets.hud.AniCrystal();
		}
		
		// The result tells whether the tap started an attack or a move, by the exact type of the
		// top state.
		return owner.states.IsEqualState<AttackState>() || owner.states.IsEqualState<MoveState>();
	}
	
	void MovingAction( GameMapTile targetTile )
	{
		// Both inserts target index 1, so MoveState ends up ahead of EndActionState whenever a
		// state remains on top after this Exit.
		Exit();
		
		owner.states.PushAsNext< EndActionState >();		
		owner.states.PushAsNextWithoutSameState< MoveState >( null, targetTile );
	}
	
	void TargetOnActionDuringMovingAction( GameMapTile targetTile )
	{			
		// After resetting the active skill it presses the first cast button and tries to lock on;
		// if that fails on a character tile, a PlayerAI's simulated move for that character goes
		// to BeginEasySkillAction.
		owner.skills.InitActiveSkill();
		
		if (owner.IsCastable() == false) return;
		
		var actionButtonGui = GUIManager.instance.GetWindow( WindowType.ActionButtonGUI ) as ActionButtonGUI;
		actionButtonGui.OnCastButtonAtIndex( 0 );
		
		if( TargetOnAction (targetTile) ) return;
		
		if( targetTile.character != null )
		{
			PlayerAI playerAI = owner.ai as PlayerAI;
			if( playerAI != null )
			{
				actionButtonGui.BeginEasySkillAction( playerAI.ExecuteSimulateMove (0, targetTile.character) );
			}
		}			
	}
	
	bool TargetOnAction( GameMapTile targetTile )
	{
		if( targetTile.IsEnableToTargetOn() )
		{
			BattleManager.instance.SetAssigendTarget(targetTile.character);
			BattleManager.instance.ClearReconizeTarget();
			
			owner.ProcessCastAction( targetTile, true );			
			targetTile.SetLockonEffect();	
			StartTargetOnAnimation( targetTile );
			return true;
		}		
		else
		{
			owner.ReturnMoveAction();
		}		
		return false;
	}
	
	void CastingAction( GameMapTile targetTile )
	{
		if( targetTile.IsEnableToCast() )
		{
			//타겟이 같지 않으면
			if( owner.stats.csi.targetTile != targetTile )
			{
				if( owner.skills.currentSkill.IsCastableRange(targetTile) )
				{
					BattleManager.instance.SetAssigendTarget(targetTile.character);
					GameStage.instance.HideHudIconOnAllCharacters();				
					
					owner.ProcessCastAction( targetTile, true );									
					targetTile.SetLockonEffect();		
					StartTargetOnAnimation( targetTile );
				}
				else 
				{
					owner.ReturnMoveAction();
				}				
			}
			else if( owner.stats.csi.targetTile == targetTile )
			{
				if( IsEnableTouchBySubMission() == false )
				{
					return;
				}
				
				owner.CompleteMovingPhase( false );
				Exit();
				
				float animTime = 0f;
					
				//형제 협공
				if( owner.camp.CooperativeOffensePlay( owner, targetTile.character ) == true )
				{
					// All pushes go to the back, so they run in order: optional cooperative
					// preparation and a delay of completeMovingPhaseDelay, since animTime stays 0,
					// then the attack with the owner's exit handler and an action end.
					owner.states.PushToBack< CoopPreparationState >( null, targetTile.character );
					owner.states.PushToBack< DelayState >( null, animTime + Character.completeMovingPhaseDelay );
				}			
				
				owner.states.PushToBack< AttackState >( owner.OnExitState, owner.stats.csi.targetTile );
				owner.states.PushToBack< EndActionState >();
			}
		}
		else if( (owner.skills.currentSkill as Skill).IsCastableTo( owner, owner.assets.tile, targetTile ) )
		{
			BattleManager.instance.SetAssigendTarget(targetTile.character);
			GameStage.instance.HideHudIconOnAllCharacters();				
			
			owner.ProcessCastAction( targetTile, true );									
			targetTile.SetLockonEffect();		
			StartTargetOnAnimation( targetTile );
		}
		else 
		{
			owner.ReturnMoveAction();
		}
	}
	
	bool IsHandleSelectedTarget( Character target )
	{
		if ( target as Monster ) {
			return true;
		}
		
		var mapObject = target as MapObject;
		if (mapObject == null) {
			return false;
		}
		
		return true;
	}
	
	void StartTargetOnAnimation( GameMapTile touchTile )
	{		
		if( touchTile.character != null )
		{
			TouchAnimationController animationCtrl = touchTile.character.GetComponent<TouchAnimationController>();
			if( animationCtrl == null )
			{			
				animationCtrl = touchTile.character.gameObject.AddComponent<TouchAnimationController>();
			}
			animationCtrl.StartTouchAnimation();			
		}		
	}
	
	bool IsEnableTouchBySubMission()
	{
		//죽이고 끝낼 것이라면
		if( GameStage.instance.opponentCamp.Count == 1 && owner.characterType == CharacterType.Player && owner.IsLimitActionBySubMission( MISSIONTYPE.KILL_ALLMOB_AFTER_TURN ) == true )
		{
			return false;
		}		
		
		if( owner.IsLimitActionBySubMission( MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY ) == true )
		{
			return false;
		}
		
		if( owner.IsLimitActionBySubMission( MISSIONTYPE.COLLECTED_NOITEM ) == true )
		{
			return false;
		}		
		
		return true;
	}
	
	private GameMapTile MoveToTargetCreature( GameMapTile targetTile)
	{
		
		// Picks the tile from the AI's enable-tile buffer, on the layer of the owner's original
		// tile, that is closest to the target, skipping tiles held by a character other than a map
		// item; ties keep the first found.
		BetterList<TilePoint> enableTileBuffer = AIManager.instance.enableTileBuffer;
		GameMap currentMap = GameStage.currentMap;
		int posY = owner.orgPositionTile.indexY;
		int minDist = 0x7fffffff; //maxvalue
		int orgDist =  targetTile.GetDistance( owner.assets.tile, false );
		
		GameMapTile newTile = null;
		
		for( int i=0 ; i<enableTileBuffer.size ; i++ )
		{
			GameMapTile tempTile = currentMap[posY, enableTileBuffer[i].ptA, enableTileBuffer[i].ptB ];
			
			if( tempTile.character != null && tempTile.character.characterType != CharacterType.MapItem ) {
				continue;
			}			
			
			int dist = targetTile.GetDistance( tempTile, false);
			if( minDist > dist )
			{
				minDist = dist;
				newTile = tempTile;
			}
		}
		
		// No gain means null: with the owner 3 away and the best candidate also 3 away, nothing is
		// returned, while a best of 2 returns that tile.
		if( orgDist == minDist ) return null;
		
		if( newTile != null )
		{
			return newTile;			
		}
		
		return null;
	}
}
