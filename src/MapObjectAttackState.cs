/*
 * Runs a map object's skill attack as a frame-driven animation. Awake reads the target tile, a
 * tile-mark flag and an optional attack type, and takes the owner's current skill and its VFX
 * info. Start computes cast power, plays cast effects, marks tiles and registers the caster and
 * targets with the battle manager. Each animation frame, OnUpdateFrame compares the current frame
 * against each VFX entry's hit, damage and damage-number frames and fires the matching handlers;
 * the damage-number handler is where the skill is applied. OnEndFrame clears history and marks,
 * restores the battle UI, reports completion and exits.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class MapObjectAttackState : GameStateWithAsset
{
    /// <summary>
    /// Backing store for extraAnimationTime, filled from the VFX info's extraAniTime in Awake.
    /// </summary>
    private float _extraAnimationTime = 0f;

    private Skill castSkill = null;
    protected SkillAttackType attackType = SkillAttackType.Normal;
    /// <summary>
    /// This and the two fields after it hold the next unprocessed index into vfx.vfxFrames for each
    /// timing kind; each advances on its own in OnUpdateFrame.
    /// </summary>
    private int hitFrameIndex = 0;
    private int damageFrameIndex = 0;
    private int damageNumberFrameIndex = 0;
    private GameMapTile target = null;
    private VfxInfo vfx = null;
    /// <summary>
    /// Taken from parameters[1] and passed to SetCastMarks in Start to request the additional tile
    /// mark.
    /// </summary>
    private bool IsAdditionalTileMark = false;
    protected override AnimationType animationType { get { return owner.skills.animationType; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }
    protected override float extraAnimationTime { get { return this._extraAnimationTime; } set { this._extraAnimationTime = value; } }
    protected float hitFrame { get; private set; }
    protected float damageFrame { get; private set; }
    protected float damageNumberFrame { get; private set; }

    // Methods
    public override bool IsEndable() { return false; }

    public override void Awake(params object[] parameters)
    {
        if (CheckNullException() == false)
            return;

        base.Awake(parameters);
        
        // Parameters: [0] is the target tile and is required, [1] is the additional-tile-mark flag
        // as a boxed bool, and an optional [2] is a SkillAttackType.
        if (parameters != null && parameters.Length >= 2)
        {
            this.target = parameters[0] as GameMapTile;
            if (this.target == null)
            {
                Exit();
                return;
            }

            this.IsAdditionalTileMark = (bool) parameters[1];
        }

        // A third element replaces the default Normal attack type, which OnEndFrame reports to
        // BattleManager.OnCompleteCharacterAttack.
        if (parameters != null && parameters.Length == 3)
        {
            this.attackType = (SkillAttackType) parameters[2];
        }

        // The skill comes from the owner's skill component, not from the parameters, so it must
        // already be selected when this state starts; its skillId picks the VFX info.
        castSkill = this.owner.skills.currentSkill;

        if (this.owner.assets.template != null)
        {
            this.vfx = base.owner.assets.template.GetVfxInfoWithSkillId(castSkill.data.skillId);
            if (this.vfx != null)
            {
                extraAnimationTime = this.vfx.extraAniTime;
            }
        }
    }

    public override void Start()
    {
        if (CheckNullException() == false)
            return;

        base.Start();

        GUIManager.instance.uiGameGUI.UIAsBattle();

        this.owner.assets.LookAt(this.target);
        // The cast-power list stored on the owner's csi is read by the target loop below and later
        // applied by OnDamageNumberFrame.
        this.owner.stats.csi.cpInfos = GameRule.CalculateCastPower(this.owner, this.owner.assets.tile, this.castSkill, owner, SkillAttackType.Normal, false, false);

        if (this.vfx != null)
        {
            EffectManager.PlayEffect(this.vfx.castPrefebName, this.ownerGo, true, true, -1f);
            SoundManager.PlayEffect(this.vfx.castSound, ownerGo);
        }

        // With no VFX data, OnUpdateFrame returns before firing anything, so here the skill is
        // applied at once as frame 0 of 1; the same happens when there is no animation state.
        if (this.vfx == null || this.animationState == null)
        {
            this.OnDamageNumberFrame(0, 1);
        }

        base.owner.SetCastMarks(base.owner, base.owner.assets.tile, false, this.IsAdditionalTileMark);

        // Every non-null target is switched to battle AI mode, registered as a target member and
        // collected; the list goes to RegisterCaster with the target tile's character and is then
        // cleared.
        var allCastResult = new List<Character>();
        for(int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
        {
            CastPowerInfo info = owner.stats.csi.cpInfos[i];

            if(info == null || info.target == null)
                continue;

            owner.stats.csi.cpInfos[i].target.ai.aistatemode = AIStateMode.Battle;

            allCastResult.Add(info.target);
            BattleManager.instance.RegisterTargetMember(info.target);
        }

        BattleManager.instance.RegisterCaster(owner, target.character, allCastResult);
        allCastResult.Clear();
    }

    protected override void OnUpdateFrame()
    {
        if (CheckNullException() == false)
            return;

        base.OnUpdateFrame();

        // Frame events are skipped while the target tile has no character or its character is
        // destroyed.
        if (this.target == null || this.target.character == null || this.target.character.Destroyed)
            return;

        if (this.vfx == null || this.vfx.vfxFrames == null || this.vfx.vfxFrames.Length <= 0)
            return;

        // All entries whose hit frame has been reached are counted and fired in this update, so a
        // skipped animation frame drops none. Example: hitFrameIndex 0, currentFrame 12, hit
        // frames 10, 12, 15 gives sameNumber 2, fires entries 0 and 1, and leaves the index at 2.
        if (this.hitFrameIndex < this.vfx.vfxFrames.Length && this.currentFrame >= this.vfx.vfxFrames[this.hitFrameIndex].hitFrame)
        {
            //동시에 기술이 적용되었을 경우 이펙트 중복을 허용하지 않음
            int sameNumber = 1;
            for (int i = this.hitFrameIndex + 1; i < this.vfx.vfxFrames.Length; ++i)
            {
                if (this.currentFrame < this.vfx.vfxFrames[i].hitFrame)
                    break;

                ++sameNumber;
            }

            while (sameNumber-- > 0)
                this.OnHitFrame(this.hitFrameIndex++, this.vfx.vfxFrames.Length);
        }

        // Damage frames use the same catch-up grouping, playing each reached entry's damage prefab
        // on the target character.
        if (this.damageFrameIndex < this.vfx.vfxFrames.Length && this.currentFrame >= this.vfx.vfxFrames[this.damageFrameIndex].damageFrame)
        {
            //동시에 기술이 적용되었을 경우 이펙트 중복을 허용하지 않음
            int sameNumber = 1;
            for (int i = this.damageFrameIndex + 1; i < this.vfx.vfxFrames.Length; ++i)
            {
                if (this.currentFrame < this.vfx.vfxFrames[i].damageFrame)
                    break;

                ++sameNumber;
            }

            while (sameNumber-- > 0)
                this.OnDamageFrame(this.damageFrameIndex++, this.vfx.vfxFrames.Length);
        }

        // Damage-number frames are grouped the same way; each fired entry applies the skill once,
        // passing its index and the total entry count.
        if (this.damageNumberFrameIndex < this.vfx.vfxFrames.Length && this.currentFrame >= this.vfx.vfxFrames[this.damageNumberFrameIndex].damageNumberFrame)
        {
            //동시에 기술이 적용되었을 경우 이펙트 중복을 허용하지 않음
            int sameNumber = 1;
            for (int i = this.damageNumberFrameIndex + 1; i < this.vfx.vfxFrames.Length; ++i)
            {
                if (this.currentFrame < this.vfx.vfxFrames[i].damageNumberFrame)
                    break;

                ++sameNumber;
            }

            while (sameNumber-- > 0)
                this.OnDamageNumberFrame(this.damageNumberFrameIndex++, this.vfx.vfxFrames.Length);
        }
    }

    protected override void OnEndFrame()
    {
        if (CheckNullException() == false)
            return;

        base.OnEndFrame();
        // History and marks are cleared and the battle UI is restored before completion is
        // reported, and only then does the state exit.
        owner.stats.ClearHistory();
        owner.UnsetGameObjectMarks(true);
        GUIManager.instance.uiGameGUI.ShowUIAsBattle();

        BattleManager.instance.OnCompleteCharacterAttack(this.owner, this.attackType);
        Exit();
    }

    private void OnHitFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
            return;

        // A null VFX entry is skipped silently, but its index has still been consumed by
        // OnUpdateFrame.
        if (this.vfx.vfxFrames[currentFrameNo] == null)
            return;

        EffectManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].projectilePrefab, this.ownerGo, true, true, -1f);
        SoundManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo);
    }

    private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
            return;

        if (this.target == null || this.target.character == null || this.target.character.Destroyed)
            return;

        if (this.vfx.vfxFrames[currentFrameNo] == null)
            return;

        // The damage effect is attached to the target's character object, not to the owner.
        EffectManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].damagePrefab, this.target.character.gameObject, true, true, -1f);
    }

    private void OnDamageNumberFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
            return;

        Character owner = this.owner;
        // Applies the skill to every cast-power target for this frame; if any of them is going to
        // die from it, Character.endTurnDelay becomes one second.
        owner.TakeSkill(owner, castSkill, target, owner.stats.csi.cpInfos, StatusEffectContainerType.BuffAndDebuff, currentFrameNo, maxFrameNum);
        if (owner.IsThereGonnaDyingCreatureByTakenSkill(owner.stats.csi.cpInfos))
            Character.endTurnDelay = 1f;
        // The damage sound plays only when a VFX entry exists for this index, so the immediate
        // call from Start plays no sound when there is no VFX.
        if (this.vfx != null && this.vfx.vfxFrames != null && this.vfx.vfxFrames.Length > currentFrameNo)
            SoundManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].damageSound, this.target.character.gameObject);
    }
}
