using System;

/// <summary>
/// One state of a character's GameStateMachine. The machine calls Init once, Awake when the state
/// reaches the top of the stack, Start on the first update after that and Update on later ones.
/// Exit hands the state back to the machine, which pops it and calls the exit handler it was
/// queued with.
/// </summary>
public abstract class GameState
{
	public delegate void OnExitHandler( GameState exitedState );
	
	//property
	public Character owner { get; private set; }
	public bool isAwoken { get; private set; }
	public bool isStarted { get; private set; }
	public bool isExited { get; private set; }
	
	private OnExitHandler onExit = null;
	
	protected GameState()
	{
	}
	
	public void Init( Character owner, OnExitHandler onExit )
	{
		this.owner = owner;
		this.onExit = onExit;
		isAwoken = false;
		isStarted = false;
		isExited = false;
	}
	
	public bool IsEqualType( Type type )
	{
		return ( GetType() == type );
	}
	
	/// <summary>
	/// Whether the state may be ended from outside before it exits by itself.
	/// </summary>
	public virtual bool IsEndable()
	{
		return true;
	}
	
	#region life cycle
	public virtual void Awake( params object[] parameters )
	{
		isAwoken = true;
	}
	
	public virtual void Start()
	{
		isAwoken = true;
		isStarted = true;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnDestroy()
	{
	}
	
	/// <summary>
	/// Runs the state again from its start on the next update.
	/// </summary>
	public virtual void Reset()
	{
		isStarted = false;
	}
	
	/// <summary>
	/// Leaves the state; only the first call reaches the machine.
	/// </summary>
	public void Exit()
	{
		if( isExited ) return;
		isExited = true;
		
		if( onExit != null ) onExit( this );
	}
	#endregion
}
