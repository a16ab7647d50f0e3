/*
 * Starts an action and replaces the whole stack with input handling or AI execution; a reserved
 * lord skill ends the state instead.
 */
using UnityEngine;

public class StartActionState : GameTurnState
{	
	public StartActionState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		base.Awake (parameters);
		owner.StartAction();
		
		if( owner.assets.hud != null )
		{
			owner.assets.hud.UpdateHud();
		}
		
		var player = owner as Player;
		if (player != null && player.ExecuteReservedLordSkill()) {
			Exit();
			return;					
		}
		
		Exit ();
		
		// The stack is empty afterwards, so PushAsNext appends and starts the new state at once.
		owner.states.PopAllState();
		if( owner.IsControllable() && owner.isRunningAI == false )
		{
			owner.states.PushAsNext< HandleInputState >();
		}
		else
		{
			owner.states.PushAsNext< ExecuteAIState >();
		}
	}
}
