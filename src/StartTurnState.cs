/*
 * Turn-start state that only applies GameTurnState's Awake settings and exits as soon as it
 * starts.
 */
using UnityEngine;

public class StartTurnState : GameTurnState
{
	
	bool IsTileMarkUpdate = false;
	
	public StartTurnState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{				
		base.Awake (parameters);
	}
	
	public override void Start ()
	{
		base.Start ();
		Exit();
	}
}
