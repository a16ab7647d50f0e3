/*
 * Keeps each character's states in a stack whose index 0 is the running state and whose end is the
 * latest queued one. Three parallel lists hold each state, its Awake parameters and its exit
 * handler at the same index, so every insert and removal touches all three. Update drives only the
 * top state. Each state gets OnExitState as its exit callback; exiting pops it, wakes the new top
 * with its stored parameters when it was the top, then runs the caller's exit handler. Attack-type
 * states are registered with BattleManager while stacked and removed as they leave.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStateMachine : IBasicDataContainer
{
	//property
	public int count { get { return states.Count; } }
	public bool empty { get { return (states.Count <= 0); } }
	public GameState state { get { return TopState(); } }
	
	private int topStateIndex { get { return 0; } }
	private int latestStateIndex { get { return states.Count - 1; } }

	//temp
	private Character owner;
	/// <summary>
	/// Last state popped from the top, except delay, death and annihilation states; passed to exit
	/// handlers and read by IsEqualPrevState.
	/// </summary>
	private GameState prevState = null;
	
	//stack
	private List<GameState> states = new List<GameState>();
	private List<object[]> stateParams = new List<object[]>();
	private List<GameState.OnExitHandler> stateExitHandlers = new List<GameState.OnExitHandler>();
	
	public GameStateMachine( Character owner ) 
	{
		this.owner = owner;
	}
	
	//state query
	public bool IsEqualState< T >() where T : GameState // 현재 스테이트가 T와 같으냐
	{
		GameState state = this.state;
		if( state != null ) 
		{
			return (state.GetType() == typeof(T));
		}
		return false;
	}	
	
	public bool IsEqualPrevState< T >() where T : GameState // 전 스테이트가 T와 같으냐
	{
		if( prevState == null ) return false;
		return (prevState.GetType() == typeof(T));
	}
	
	public bool HasState< T >() where T : GameState //스테이트구성에 T가 있느냐
	{		
		foreach( var state in states ) 
		{
			if( state.GetType() == typeof(T) ) return true;
		}
		return false;	
	}
	
	public bool HasStateOnly< T >()  where T : GameState //stack에 스테이트가 하나만 남았느냐
	{
		return states.Count == 1 && HasState<T>();
	}
	
	//stack query
	GameState Push( GameState newState, GameState.OnExitHandler exitHandler, object[] parameters )
	{
		states.Add( newState );
		stateExitHandlers.Add( exitHandler );
		stateParams.Add( parameters );
		
		return newState;
	}
	
	GameState Insert( int index, GameState newState, GameState.OnExitHandler exitHandler, object[] parameters )
	{
		// An index below zero or past the end appends, which is how PushToBack's -1 and
		// PushAsNext's 1 on a stack of one or none both end up at the back.
		if( index < 0 || index >= states.Count )
		{
			states.Add( newState );
			stateExitHandlers.Add( exitHandler );
			stateParams.Add( parameters );
		}
		else 
		{
			states.Insert( index, newState );
			stateExitHandlers.Insert( index, exitHandler );
			stateParams.Insert( index, parameters );
		}		
		return newState;
	}
	
	GameState Pop( int popStateIndex = -1 )
	{
		if( states.Count <= 0 ) return null;
		
		if( Global.IsInvalidValue( popStateIndex ) )
		{
			popStateIndex = topStateIndex;
		}
		
		//stack에서 스테이트를 제거		
		GameState state = states[ popStateIndex ];
		// Pop only removes the list entries; destroying the state and the BattleManager
		// bookkeeping are left to the caller.
		if( state != null )
		{
			states.RemoveAt( popStateIndex );
			stateExitHandlers.RemoveAt( popStateIndex );
			stateParams.RemoveAt( popStateIndex );
		}			
		return state;
	}
	
	public GameState TopState()
	{
		return ( states.Count > 0 ) ? states[ topStateIndex ] as GameState : null;			
	}
	
	public GameState LatestState()
	{
		return ( states.Count > 0 ) ? states[ latestStateIndex ] as GameState : null;			
	}
	
	//game flow
	public void StartGame()
	{
		PushToBack<IdleState> ();
	}
	
	public void GameOver()
	{		
	}
	
	public void StartCampTurn()
	{
	}
	
	public void EndCampTurn()
	{
	}
	
	public void StartTurn()
	{
		PopAllState();
	}
	
	public void ClearTurn()
	{
		PopAllState();
	}
	
	public void EndTurn()
	{
		PopAllState();
	}
	
	public void StartSystemTurn()
	{
	}	
	
	public void Update( )
	{
		if( states.Count <= 0 ) return;
		
		GameState state = this.state as GameState;
		// A new top is started on the first Update after its Awake, and updated on later ones.
		if( state != null && state.isAwoken )
		{
			if( !state.isStarted )
			{
				state.Start();
			}
			else 
			{
				state.Update();
			}
		}	
	}
	
	public void ResumeGame()
	{
		StartGame();
	}
	
	public void PushToBack< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		InsertState< StateType >( -1, exitHandler, parameters );
	}
	
	public void PushAsNext< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		InsertState< StateType >( 1, exitHandler, parameters );
	}
	
	public void PushAsNextWithReset< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		// Only the running state counts: if it is already StateType it is reset in place instead
		// of queuing a second one.
		StateType state = ( this.state as StateType );
		
		if( state == null )
		{
			InsertState< StateType >( 1, exitHandler, parameters );
		}
		else
		{
			state.Reset();
		}
	}
	
	public void PushAsNextWithoutSameState< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		StateType state = ( this.state as StateType );
		
		if( state == null )
		{
			if( !HasState< StateType >() )
			{
				InsertState< StateType >( 1, exitHandler, parameters );
			}
		}
		else
		{
			state.Reset();
		}
	}
	public void PushAsPreEndWithRemoval< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		// With one state or none, the whole stack is replaced and the new state started.
		if( count - 1 <= 0 )
		{
			ExecuteState< StateType >( exitHandler, parameters );
			return;
		}
		
		// Inserts before the last state and then pops that last one, replacing it; [A,B,C] becomes
		// [A,B,New,C], then [A,B,New]. This path bypasses PopState, so prevState is untouched and
		// a DyingState there is removed too.
		InsertState< StateType >( (count - 1), exitHandler, parameters );
		GameState removed = Pop( latestStateIndex );
		if( removed != null )
		{
			if( removed.IsEqualType(typeof( AttackState )) || removed.IsEqualType(typeof( CoopOffenseState )) || removed.IsEqualType(typeof( PassiveAttackState )) || removed.IsEqualType(typeof( MapObjectAttackState )) ) 
			{
				BattleManager.instance.RemoveAttackerMember(owner);
			}
			removed.OnDestroy();
		}
	}
	
	public void ExecuteState< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		PopAllState();
		
		// After PopAllState the stack is empty, so the new state is appended and, as the only one,
		// awoken and started at once.
		InsertState< StateType >( 0, exitHandler, parameters );
	}
	
	public void ExecuteStateOnly< StateType >( GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		// A DyingState on top is not popped, in which case the new state
		// sits in front of it.
		GameState top = TopState();
		if( top != null && top.IsEqualType(typeof(DyingState)) == false )
		{
			// Queuing behind the top and then popping index 0 makes PopState wake the new state
			// with its parameters.
			InsertState< StateType >( 1, exitHandler, parameters );
			PopState( 0 );
		}
		else
		{
			// An empty stack starts the state at once; in front of a DyingState it becomes the top
			// without being awoken here.
			InsertState< StateType > ( 0, exitHandler, parameters );
		}
	}
	
	public void InsertState< StateType >( int index, GameState.OnExitHandler exitHandler = null, params object [] parameters ) where StateType : GameState, new()
	{
		StateType state = new StateType();
		if( state == null ) return;
			
		// The state gets OnExitState as its exit callback, which is how its own Exit later pops it
		// from this stack.
		state.Init( owner, OnExitState );
		
		Insert( index, state, exitHandler, parameters );
		
		if( state.IsEqualType(typeof( AttackState )) || state.IsEqualType(typeof( CoopOffenseState )) || state.IsEqualType(typeof( PassiveAttackState )) || state.IsEqualType(typeof( MapObjectAttackState )) ) 
		{
			BattleManager.instance.RegisterAttackerMember(owner);
		}
		
		// Only a state that lands in an empty stack is awoken and started here; queued ones wait
		// until PopState wakes them on reaching the top.
		if( states.Count == 1 ) 
		{
			state.Awake( parameters );
			state.Start();
		}
	}
	
	void PopState( int popStateIndex = -1 )
	{
		if( empty ) return;
		
		if( Global.IsInvalidValue( popStateIndex ) ) popStateIndex = latestStateIndex;
		
		GameState state = states[ popStateIndex ] as GameState;
		
		// A DyingState is never popped here, so exits and ExecuteStateOnly leave it in place.
		if( state != null && state.IsEqualType(typeof(DyingState)) == true ) return;
		
		state = Pop( popStateIndex );
		if( state == null ) return;
		
		//attack state는 battle manager에 특별히 등록시킨다
		if( state.IsEqualType(typeof( AttackState )) || state.IsEqualType(typeof( CoopOffenseState )) || state.IsEqualType(typeof( PassiveAttackState )) || state.IsEqualType(typeof( MapObjectAttackState )) ) 
		{
			BattleManager.instance.RemoveAttackerMember(owner);
		}
				
		// Only leaving the top updates prevState, skipping delay, death and annihilation states so
		// checks like EndActionState's see the state before them.
		if( popStateIndex == 0 && 				
			state.IsEqualType(typeof(DelayState)) == false &&
			state.IsEqualType(typeof(DeathState)) == false &&
			state.IsEqualType(typeof(AnnihilationState)) == false ) {
			prevState = state;
		}
		
		state.OnDestroy();
		
		// Removing a deeper state leaves the top running; removing the top awakes the next one
		// with the parameters stored when it was queued.
		if( popStateIndex == 0 )
		{
			state = TopState() as GameState;
			if( state == null ) return;
			
			state.Awake( stateParams[ topStateIndex ] as object[]);
		}
	}
	
	public void PopAllState()
	{			
		for( int i = 0; i < states.Count; i++ )
		{
			if( states[i] != null )
			{
				//attack state는 battle manager에 특별히 등록시킨다
				if( states[i].IsEqualType(typeof( AttackState )) || states[i].IsEqualType(typeof( CoopOffenseState )) || states[i].IsEqualType(typeof( PassiveAttackState )) || states[i].IsEqualType(typeof( MapObjectAttackState ))) 
				{
					BattleManager.instance.RemoveAttackerMember(owner);
				}
				
				states[i].OnDestroy();
			}
		}
		
		states.Clear();		
		stateParams.Clear();
		stateExitHandlers.Clear();		
	}
	
	void OnExitState( GameState exitedState )
	{
		for( int i = 0; i < states.Count; i++ )
		{
			//지워진 state만 choose
			if( states[i] == exitedState )
			{
				// The handler is read before PopState removes its entry; it receives prevState,
				// which is the exited state itself when it left the top and was not a delay, death
				// or annihilation state.
				GameState.OnExitHandler exitHandler = stateExitHandlers[i] as GameState.OnExitHandler;
				
				PopState( i );
				
				if( exitHandler != null ) {
					exitHandler( prevState );
				}
				
				break;
			}
		}
	}
}
