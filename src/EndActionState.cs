/*
 * Ends one action of the owner and queues the next step at index 1: idle after an attack,
 * otherwise a new action start unless an end-turn state is already stacked.
 */
using UnityEngine;

public class EndActionState : GameTurnState
{	
	public EndActionState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		base.Awake (parameters);
		owner.EndAction();
		
		if( owner.states.IsEqualPrevState<AttackState>() == true )
		{
			owner.states.PushAsNext< IdleState >();
		}
		else
		{
			if( owner.states.HasState<EndTurnState>() == true ) // 이미 EndTurnState를 밀어놨는데 시점상으로 들어오는 경우 바로 탈출하도록 한다
			{
				Exit(); 	
				return;
			}
			
			owner.states.PushAsNext< StartActionState >();
		}
	}
	
	public override void Start ()
	{
		base.Start ();
		Exit();
	}
}
