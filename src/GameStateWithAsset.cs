using UnityEngine;

/// <summary>
/// A state that plays one animation of the owner's model. currentFrame counts seconds since the
/// animation started; OnUpdateFrame runs on every update until the animation (plus the extra time
/// of its VFX) has ended, then OnEndFrame runs once. A looping animation never ends by itself.
/// </summary>
public class GameStateWithAsset : GameState
{
	//property
	protected virtual AnimationType animationType { get { return AnimationType.Idle; } }
	protected virtual WrapMode wrapMode { get { return WrapMode.Once; } }
	
	private float _extraAnimationTime = 0f;
	protected virtual float extraAnimationTime
	{
		get { return _extraAnimationTime; }
		set { _extraAnimationTime = value; }
	}
	
	protected GameObject ownerGo { get { return (owner != null) ? owner.gameObject : null; } }
	protected AnimationState animationState { get; private set; }
	protected float currentFrame { get; private set; }
	protected float endFrame { get; private set; }
	protected bool isEndFrame { get; private set; }
	
	private WrapMode playingWrapMode = WrapMode.Once;
	
	public GameStateWithAsset()
	{
	}
	
	#region life cycle
	public override void Awake( params object[] parameters )
	{
		base.Awake( parameters );
		
		ResetAnimationFrame();
		PlayAnimation( animationType, wrapMode );
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
		if( isEndFrame ) return;
		
		currentFrame += Time.deltaTime;
		
		OnUpdateFrame();
		
		if( isEndFrame ) return;
		
		if( playingWrapMode != WrapMode.Loop && currentFrame >= endFrame )
		{
			isEndFrame = true;
			OnEndFrame();
		}
	}
	
	public override void Reset()
	{
		base.Reset();
		
		ResetAnimationFrame();
		PlayAnimation( animationType, wrapMode );
	}
	#endregion
	
	/// <summary>
	/// False when the owner or its model is gone; the state then exits, since it cannot play.
	/// </summary>
	protected bool CheckNullException()
	{
		if( owner == null || owner.Destroyed || ownerGo == null || owner.assets == null )
		{
			Exit();
			return false;
		}
		return true;
	}
	
	#region frame
	protected virtual void ResetAnimationFrame()
	{
		currentFrame = 0f;
		isEndFrame = false;
		
		if( animationState != null )
		{
			animationState.time = 0.001f;
		}
	}
	
	protected virtual void OnUpdateFrame()
	{
	}
	
	protected virtual void OnEndFrame()
	{
		isEndFrame = true;
	}
	#endregion
	
	#region animation
	/// <summary>
	/// Plays the owner's clip for the animation type. Without a clip the state ends after the extra
	/// time alone.
	/// </summary>
	protected void PlayAnimation( AnimationType type, WrapMode mode )
	{
		playingWrapMode = mode;
		animationState = null;
		endFrame = extraAnimationTime;
		
		if( type == AnimationType.None ) return;
		if( ownerGo == null || owner == null || owner.assets == null || owner.assets.template == null ) return;
		
		string animationName = owner.assets.template.GetAnimationName( type );
		
		float time;
		AnimationState state;
		if( PlayAnimation( ownerGo, animationName, mode, extraAnimationTime, true, 0f, 0f, out time, out state ) )
		{
			animationState = state;
			endFrame = time;
		}
	}
	
	/// <summary>
	/// Plays a clip on the object's Animation. endTime is when the clip is taken as finished:
	/// 95% of its length plus the extra time. Returns false when there is no such clip.
	/// </summary>
	public static bool PlayAnimation( GameObject go, string animationName, WrapMode wrapMode, float extraTime, bool crossFade, float fadeLength, float startTime, out float endTime, out AnimationState animationState )
	{
		endTime = extraTime;
		animationState = null;
		
		if( go == null || string.IsNullOrEmpty( animationName ) ) return false;
		
		Animation animation = go.animation;
		if( animation == null ) return false;
		
		animationState = animation[ animationName ];
		if( animationState == null ) return false;
		
		animationState.wrapMode = wrapMode;
		if( crossFade )
		{
			if( fadeLength > 0f ) animation.CrossFade( animationName, fadeLength );
			else animation.CrossFade( animationName );
		}
		else
		{
			animation.Play( animationName );
		}
		animationState.time = ( startTime > 0f ) ? startTime : 0.001f;
		
		endTime = animationState.length * 0.95f + extraTime;
		return true;
	}
	
	public static bool IsPlaying( GameObject go, string animationName )
	{
		if( go == null || string.IsNullOrEmpty( animationName ) ) return false;
		
		Animation animation = go.animation;
		if( animation == null ) return false;
		
		return animation.IsPlaying( animationName );
	}
	#endregion
}
