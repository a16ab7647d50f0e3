/// <summary>
/// Loops the idle animation while nothing else is stacked, and exits on the first update that finds
/// another state queued behind it.
/// </summary>
public class IdleState : GameStateWithAsset
{
	
	public IdleState()
	{
	}
	
	protected override AnimationType animationType
	{
		get
		{
			return AnimationType.Idle;
		}
	}
	
	protected override UnityEngine.WrapMode wrapMode
	{
		get
		{
			return UnityEngine.WrapMode.Loop;
		}
	}
	
	public override bool IsEndable()
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		base.Awake(parameters);
	}
	
	public override void Update()
	{
		base.Update();
		
		if( owner.states.count > 1 ) Exit();
	}
}
