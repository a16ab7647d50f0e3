/*
 * Prepares the owner for an action: handles moving type and pending effects, and for a living
 * owner runs start-turn and update invocations and marks its tiles, then exits once started.
 */
using UnityEngine;

public class ReadyActionState : GameStateWithAsset
{	
	public ReadyActionState()
	{
	}
	
	protected override AnimationType animationType 
	{
		get {return AnimationType.None;}
	}
	
	protected override WrapMode wrapMode
	{
		get {return WrapMode.Once;}
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		base.Awake (parameters);
		
		GameRule.HandleMovingType( owner );
		
		owner.effects.TakeEffects();
		
        CameraMoveState.cameraMovingTime = 0.5f;
		
		if( owner.stats.IsDead() == false )
		{
			owner.effects.UpdateInvocations( UpdatingInvocationTiming.StartTurn);
			owner.effects.UpdateInvocations( UpdatingInvocationTiming.Update);			
			// A ready-action skill cast snaps the camera to the owner and lengthens
			// CameraMoveState's moving time from 0.5 to 1.
			if( owner.CastOtherTimingSkill( owner.assets.tile, CastOtherSkillTiming.ReadyAction ) )
			{
				GameCamera.MoveTo( owner.assets.tile, 0f, 0f, false );
				CameraMoveState.cameraMovingTime = 1f;
			}
			
			GameMapTile currentTile = owner.assets.tile;
			if( currentTile != null )
			{
				owner.SetGameObjectMarks( owner.currentAction, owner.orgPositionTile, currentTile, true, true );				
			}
		}		
	}
	
	public override void Start ()
	{
		base.Start ();
		Exit ();
	}
}
