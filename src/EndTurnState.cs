using UnityEngine;

public class EndTurnState : GameTurnState
{
	
	public EndTurnState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		// Indexes parameters 0 and 1 without checks, so at least two parameters are required.
		base.Awake ( parameters [0], parameters [1]);
		
		// true as default
		bool resetGameObjectMark = true;
		if ( parameters != null && parameters.Length > 2 ) {
			// A bool in slot 2 is used as given; any other value counts as false.
			resetGameObjectMark = parameters[2] is bool && (bool)parameters[2];
		}
		
		if ( resetGameObjectMark ) {
			owner.UnsetGameObjectMarks(true);
		}
		
		owner.EndTurn();
	}
	
	public override void Start ()
	{
		base.Start ();
		Exit();
	}
}
