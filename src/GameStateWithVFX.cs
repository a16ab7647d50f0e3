/*
 * Drives a state's visual effects from its animation frames. Awake picks a target tile and, when
 * asked, the owner template's VFX info for the animation type; Start faces the target and plays
 * the cast effect and sound. Each Update then fires cast-voice, hit, damage and damage-number
 * events as the current frame passes their trigger frames. Subclasses override the frame hooks,
 * and resetting the animation replays the sequence from the start.
 */
using System;
using UnityEngine;

public class GameStateWithVFX : GameStateWithAsset
{
	private float _extraAnimationTime;
	
	//Animation reference value
	protected float hitFrame {get;private set;}
	protected float damageFrame {get;private set;}
	protected float damageNumberFrame {get;private set;}
	
	private int hitFrameIndex;		
	private int damageFrameIndex;
	private int damageNumberFrameIndex;
	private int castVoiceIndex;
	
	private GameMapTile targetTile = null;
	private Character targetCharacter = null;
	
	//Extra animation set
	private VfxInfo vfx = null;
		
	public GameStateWithVFX(){}
	
	protected override AnimationType animationType 
	{
		get { return AnimationType.Idle;}
	}
	
	protected override WrapMode wrapMode
	{
		get {return WrapMode.Once;}
	}
	
	protected override float extraAnimationTime 
	{
		get {return _extraAnimationTime;}
		set {_extraAnimationTime = value;}
	}
	
	
	public override bool IsEndable()
	{
		return false;
	}
	
	public override void Awake (params object[] parameters)
	{
		// Parameters are read only when there are at most two and the owner has an asset template;
		// slot 0 is the target tile and slot 1, if present, must hold a bool.
		if ( parameters != null && parameters.Length <= 2 && owner.assets.template != null )
		{
			targetTile = (parameters.Length > 0) ? (parameters[0] as GameMapTile) : null;
			targetCharacter = (targetTile != null) ? (targetTile.character) : null;
			
			bool playVfx = parameters.Length > 1 && (bool)parameters[1];
			if ( playVfx ) {
				vfx = owner.assets.template.GetVfxInfoWithAnimation (animationType);
				if ( vfx != null ) {
					extraAnimationTime = vfx.extraAniTime;
				}
			}
		}

		base.Awake (parameters);
	}
	
	public override void Start ()
	{
		base.Start ();
		
		owner.assets.LookAt(targetTile);
		
		InitVFX();
	}
	
	protected virtual void InitVFX()
	{	
		// Indices restart at zero so a reset animation replays every event; without VFX or an
		// animation state the damage-number hook is called once right away with frame 0 of 1.
		hitFrameIndex = 0;
		damageFrameIndex = 0;
		damageNumberFrameIndex = 0;
		castVoiceIndex = 0;
		
		if( vfx != null )
		{
			//cast effect
			var animationName = animationType.ToString();
			// Animation types whose name contains Skill play the cast effect with the third
			// PlayEffect flag set.
			if( animationName.Contains("Skill") ) {
				EffectManager.PlayEffect( vfx.castPrefebName, ownerGo, true, true );
			} else {
				EffectManager.PlayEffect( vfx.castPrefebName, ownerGo, false, true );
			}
			
			//cast sound
			SoundManager.PlayEffect( vfx.castSound, ownerGo );
		}
		
		//animation 없는 경우
		if( vfx == null || animationState == null ) {
			//damage number frame
			OnDamageNumberFrame(0, 1);
		}
	}

	public override void Update ()
	{
		base.Update ();
		
		// Without VFX frames no event fires, cast voices included.
		if( vfx == null || vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0 ) return;
		
		// Each index advances at most once per Update, so if two trigger frames have already
		// passed, the second fires on the next frame; castVoiceFrames must be at least as long as
		// castVoices.
		if (castVoiceIndex < vfx.castVoices.Length &&
			currentFrame >= vfx.castVoiceFrames [castVoiceIndex]) {
			OnCastVoiceFrame (castVoiceIndex++);
		}
		
		//projectile effect
		if (hitFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames [hitFrameIndex].hitFrame) {
			OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
		}
		
		//damage effect
		if (damageFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames [damageFrameIndex].damageFrame) {
			OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
		}
		
		//damage number frame
		if (damageNumberFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames [damageNumberFrameIndex].damageNumberFrame) {
			OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
		}
	}
	
	protected override void ResetAnimationFrame()
	{
		base.ResetAnimationFrame ();
		InitVFX();
	}
	
	protected virtual void OnCastVoiceFrame(int currentFrameNo)
	{
		SoundManager.PlayEffect( vfx.castVoices[currentFrameNo] , ownerGo );
	}
	
	protected virtual void OnHitFrame(int currentFrameNo, int maxFrameNum)
	{
		if( vfx.vfxFrames[currentFrameNo] == null ) {
			return;
		}
		//hit effect
		EffectManager.PlayEffect( vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo, true, true );
		
		//hit sound
		SoundManager.PlayEffect( vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo );
	}
	
	protected virtual void OnDamageFrame(int currentFrameNo, int maxFrameNum)
	{
		if( vfx.vfxFrames[currentFrameNo] == null ) {
			return;
		}
		
		// Damage effects go on the target character, or on the owner when Awake found none.
		GameObject targetGo = targetCharacter ? targetCharacter.gameObject : ownerGo;
		
		//damage effect
		EffectManager.PlayEffect( vfx.vfxFrames[currentFrameNo].damagePrefab, targetGo, true, true );
		
		//damage sound
		SoundManager.PlayEffect( vfx.vfxFrames[currentFrameNo].damageSound, targetGo);
	}
	
	protected virtual void OnDamageNumberFrame(int currentFrameNo, int maxFrameNum)
	{
	}
}
