/*
 * Base for turn-flow states that take their animation type and wrap mode from Awake when given
 * exactly two parameters; otherwise the earlier or default values stay.
 */
using UnityEngine;

public abstract class GameTurnState : GameStateWithAsset
{
	private AnimationType _animationType;
	private WrapMode _wrapMode;
	
	protected override AnimationType animationType 
	{
		get {return _animationType;}
	}
	
	protected override WrapMode wrapMode
	{
		get {return _wrapMode;}
	}
	
	protected GameTurnState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		if( parameters != null && parameters.Length == 2 )
		{
			_animationType = (AnimationType)parameters[0];
			_wrapMode = (WrapMode) parameters[1];
		}		
		base.Awake ( parameters );
	}
}
