/*
 * Game state that applies the owner's current skill to the character on a target tile. Awake takes
 * the tile from the parameters and the skill's VfxInfo from the owner's template. Start casts the
 * skill and plays the cast effect. Each frame then fires hit, damage and damage-number events at
 * the thresholds listed in the vfx frames, and the damage-number event applies the skill. Without
 * vfx frames, Start applies the skill once and the first Update ends the state.
 */
using System.Linq;
using UnityEngine;

// 아이템 태울 때
public class UseItemState : GameStateWithAsset
{
	private Skill castSkill;

	private int hitFrameIndex;
	private int damageFrameIndex;
	private int damageNumberFrameIndex;
	
	private GameMapTile currentTile;
	private VfxInfo vfx;
	
    /// <summary>
    /// Plays the owner's skill animation once a skill was taken in Awake, otherwise Idle.
    /// </summary>
    protected override AnimationType animationType
    {
        get
        {
            if (castSkill == null)
                return AnimationType.Idle;

            return owner.skills.animationType;
        }
    }

    protected override WrapMode wrapMode
    {
        get
        {
            return WrapMode.Once;
        }
    }

    protected float hitFrame { get; private set; }
    protected float damageFrame { get; private set; }
    protected float damageNumberFrame { get; private set; }

    public override bool IsEndable()
    {
        return false;
    }

	public override void Awake(params object[] parameters)
	{
		// The target tile is expected as the only parameter; if it is not a GameMapTile, the state
		// exits before any setup.
		if (parameters != null && parameters.Length <= 1) 
		{
			currentTile = parameters[0] as GameMapTile;
			if (currentTile == null) 
			{
				Exit();
				return;
			}

			castSkill = owner.skills.currentSkill;
		}

		if (owner.assets.template != null && castSkill != null) 
		{
			// 캐릭터 템플릿에서 스킬 아이디와 비교
			vfx = owner.assets.template.GetVfxInfoWithSkillId(castSkill.data.skillId);
		}
		
		base.Awake(parameters);
		
		// Falls back to a looping idle when base setup left no animation state.
		if (animationState == null)
			PlayAnimation(AnimationType.Idle, WrapMode.Loop);
	}

    public override void Start()
    {
        base.Start();

		GUIManager.instance.uiGameGUI.UIAsBattle();

		// 스킬 캐스팅.
		if (castSkill != null && currentTile.character.skills.Cast(castSkill, true))
		{
			// Cast power is computed with the tile's character as both caster and target, and is
			// stored in its stats for OnDamageNumberFrame to pass on.
			currentTile.character.stats.csi.cpInfos = GameRule.CalculateCastPower(currentTile.character, currentTile, castSkill, currentTile.character);
		}
		
		if (vfx != null)
		{
			// 캐스트 이펙트.
			EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true, -1);
			SoundManager.PlayEffect(vfx.castSound, ownerGo, false);
		}
		
		// With no vfx, no frame list or no animation there are no frames to wait for, so the skill
		// is applied right away as frame 0 of 1.
		if (vfx == null || vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0 || animationState == null)
		{
			OnDamageNumberFrame(0, 1);
		}
    }

	public override void Update()
	{
		// Without frame data there is nothing to wait for, so the state ends on its first update.
		if (vfx == null || vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0)
		{
			OnEndFrame();
			return;
		}
		
		base.Update();
	}

	protected override void OnUpdateFrame()
	{
		base.OnUpdateFrame();
		
		if (vfx == null || vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0)
		{
			return;
		}
		 
		//  격발 이펙트.
		if (hitFrameIndex < vfx.vfxFrames.Length &&
		    currentFrame >= vfx.vfxFrames[hitFrameIndex].hitFrame)
		{
			// Each of the three cursors catches up on every entry whose threshold the current
			// frame has passed, scanning until the first unreached one, so thresholds are expected
			// in ascending order. For hit frames 5, 8 and 12 with the frame jumping from 3 to 9,
			// entries 0 and 1 fire this tick and the cursor stops at 2.
			int hitDelayCount = 1;
			for (int index = hitFrameIndex + 1; index < vfx.vfxFrames.Length; ++index) 
			{
				if (currentFrame < vfx.vfxFrames[index].hitFrame)
					break;
				
				++hitDelayCount;
			}
			
			while(hitDelayCount-- > 0)
				OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
		}
		
		// 피격 이펙트.
		if (damageFrameIndex < vfx.vfxFrames.Length && 
		    currentFrame >= vfx.vfxFrames[damageFrameIndex].damageFrame)
		{
			int damageDelayCount = 1;
			for (int index = damageFrameIndex + 1; index < vfx.vfxFrames.Length; ++index) 
			{
				if (currentFrame < vfx.vfxFrames[index].damageFrame)
					break;
				
				++damageDelayCount;
			}
			
			while(damageDelayCount-- > 0)
				OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
		}

		if (damageNumberFrameIndex < vfx.vfxFrames.Length && 
		    currentFrame >= vfx.vfxFrames[damageNumberFrameIndex].damageNumberFrame)
		{
			int damageNumberDelayCount = 1;
			for (int index = damageNumberFrameIndex + 1; index < vfx.vfxFrames.Length; ++index) 
			{
				if (currentFrame < vfx.vfxFrames[index].damageNumberFrame)
					break;
				
				++damageNumberDelayCount;
			}
			
			while(damageNumberDelayCount-- > 0)
				OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
		}
	}

    /// <summary>
    /// Calls ShowUIAsBattle to pair with the UIAsBattle call in Start, then leaves the state.
    /// </summary>
    protected override void OnEndFrame()
    {
		base.OnEndFrame();
	
		GUIManager.instance.uiGameGUI.ShowUIAsBattle();

		Exit();
    }
	
	private void OnHitFrame(int currentFrameNo, int maxFrameNum)
	{
		// Null frame entries are skipped without any effect.
		if (vfx.vfxFrames[currentFrameNo] == null)
			return;

		EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo, true, true, -1);
		SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo, false);
	}
	
	private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
	{
		if (vfx.vfxFrames[currentFrameNo] == null)
			return;
		
		EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damagePrefab, currentTile.character.gameObject, true, true, -1);
	}
	
	/// <summary>
	/// Applies the skill to the tile's character, passing which of maxFrameNum events this is, then
	/// plays that frame's damage sound when the index is in range. The skill tile display is
	/// cleared even when there is no skill.
	/// </summary>
	private void OnDamageNumberFrame(int currentFrameNo, int maxFrameNum)
	{
		if (castSkill != null)
		{
			Character chr = currentTile.character;
			chr.TakeSkill(currentTile.character, castSkill, currentTile, currentTile.character.stats.csi.cpInfos, StatusEffectContainerType.BuffAndDebuff, currentFrameNo, maxFrameNum);
			if (vfx != null && vfx.vfxFrames != null && vfx.vfxFrames.Length > currentFrameNo)
			{
				SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damageSound, currentTile.character.gameObject, false);
			}
		}
		GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(string.Empty, string.Empty, false, false, false);
	}
}
