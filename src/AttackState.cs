/*
 * Runs one character attack from setup to cleanup, with owner.stats.csi.cpInfos as the cast-power
 * list every step reads. Awake takes the target tile, skill and attack type from its parameters
 * and looks up the animation's vfx data; Start casts the skill, fills cpInfos and, through
 * CheckDoubleAttack, moves double-attack effects into a separate first pass. OnUpdateFrame steps
 * attackStateMode through an optional time-frozen directing, then fires voice, hit, damage and
 * damage-number events at the frames listed in vfx. OnEndFrame fires events still pending, replays
 * once for a double attack, then ends skill moves, restores UI and exits.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackState : GameStateWithAsset
{
    /// <summary>
    /// PrepareDirection0 decides on the first update whether the all-strategies directing runs;
    /// PrepareDirection1 lasts one update and resets the timer; PrepareDirection2 animates the
    /// owner's scale while time is frozen; Attack fires the frame events. Non-player owners and
    /// attacks without all strategies go straight from PrepareDirection0 to Attack.
    /// </summary>
    public enum AttackStateMode
    {
        PrepareDirection0 = 0,
        PrepareDirection1,
        PrepareDirection2,
        Attack,
    }

    /// <summary>
    /// Backing value for the extraAnimationTime override; Awake copies vfx.extraAniTime into it
    /// when the template has vfx data for this animation, otherwise it stays 0.
    /// </summary>
    private float _extraAnimationTime = 0f;

    /// <summary>
    /// Tile taken from parameters[0]; its character is the main target for camera, damage and lord
    /// gauge, and several steps return early when that character is missing.
    /// </summary>
    private GameMapTile castTargetTile = null;
    private Skill castSkill = null;
    /// <summary>
    /// Selects many branches: Normal gets camera work, score balls, double attacks and hit-timing
    /// skills; CoOperative skips the battle UI and uses the coop voice and hit-frame UI; Passive
    /// and Counter get cast marks.
    /// </summary>
    protected SkillAttackType attackType;
    /// <summary>
    /// Set only from parameters[3] of a CoOperative attack given four parameters; passed on to the
    /// cast-power calculation and to TakeSkill.
    /// </summary>
    private bool isIntimacyCoop;
    /// <summary>
    /// Frame and effect data for the current animation, looked up in Awake; when the template has
    /// none it stays null, no frame events run and PrepareAttack applies the damage directly.
    /// </summary>
    private VfxInfo vfx;
    /// <summary>
    /// Index of the next vfxFrames entry whose hit, damage or damage-number event has not fired
    /// yet, with castVoiceIndex doing the same for castVoices; each index only grows between
    /// resets, so no entry fires twice before its index is reset.
    /// </summary>
    private int hitFrameIndex = 0;
    private int damageFrameIndex = 0;
    private int damageNumberFrameIndex = 0;
    private int castVoiceIndex = 0;
    private AttackStateMode attackStateMode = AttackStateMode.PrepareDirection0;
    /// <summary>
    /// Owner scale captured in Awake; PrepareDirection2 multiplies it by the directing curve and
    /// puts it back when the directing ends.
    /// </summary>
    private Vector3 orgLocalScale;
    /// <summary>
    /// Unscaled seconds spent in PrepareDirection2, counted with unscaledDeltaTime because
    /// timeScale is held at 0 there.
    /// </summary>
    private float accumTime = 0f;

    /// <summary>
    /// Set in Start for Normal attacks whose cast prefab carries its own camera action;
    /// PrepareAttack then lets that effect's CameraActionBySkill drive the camera.
    /// </summary>
    private bool IsEffectCameraAction = false;
    /// <summary>
    /// IsReScaleEffect and reEffectScale change only for monster owners in a GuildRaidDungeon
    /// stage; cast and damage effects are then played with reEffectScale as their scale argument,
    /// which otherwise stays 1.
    /// </summary>
    private bool IsReScaleEffect = false;

    private float reEffectScale = 1f;

    protected override AnimationType animationType { get { return owner.skills.animationType; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }
    protected override float extraAnimationTime { get { return _extraAnimationTime; } set { _extraAnimationTime = value; } }

    protected float hitFrame { get; private set; }
    protected float damageFrame { get; private set; }
    protected float damageNumberFrame { get; private set; }

    // 이중 공격을 위한...
    public System.Collections.Generic.List<CastPowerInfo> cpInfosOrigin;
    /// <summary>
    /// Set to 1 by CheckDoubleAttack when double-attack effects were split off; EnableDoubleAttack
    /// reads it and PrepareDoubleAttack clears it, so an attack repeats at most once.
    /// </summary>
    private int repeatCount = 0;




    public AttackState()
        : base()
    {
    }

    public override bool IsEndable()
    {
        return false;
    }

    /// <summary>
    /// True only for a Player owner making a Normal attack outside PVP and DimensionBreak stages;
    /// false as well when CheckNullException fails.
    /// </summary>
    private bool DoesEmitScoreBall()
    {
        if (CheckNullException() == false)
        {
            return false;
        }

        if(GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak)
        {
            return false;
        }
        return (owner is Player && attackType == SkillAttackType.Normal);
    }

    public override void Awake(params object[] parameters)
    {
        if (CheckNullException() == false)
        {
            return;
        }

        // Expected parameters: [0] target GameMapTile (required), [1] optional Skill, [2]
        // SkillAttackType boxed as int, [3] bool intimacy flag read only for CoOperative. With
        // null, empty or more than four parameters no target or skill is taken and BattleManager
        // is not notified, but vfx lookup, eye blink, scale capture and base.Awake still run.
        if (parameters != null && parameters.Length >= 1 && parameters.Length <= 4)
        {
            castTargetTile = parameters[0] as GameMapTile;

            if (castTargetTile == null)
            {
                // A missing or non-tile target exits before base.Awake, so no vfx lookup or scale
                // capture happens for this attack.
                this.Exit();
                return;
            }

            //임시 이펙트 사이즈 찌그러짐 개선---------------
            if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
            {
                if (owner.characterType == CharacterType.Monster)
                {
                    // The effect scale is the monster's x scale divided by 17; for example a
                    // monster with localScale.x 34 gets reEffectScale 2, so its effects play at
                    // twice their size.
                    IsReScaleEffect = true;
                    //그 캐릭터의 스케일 표시
                    reEffectScale = owner.transform.localScale.x / 17f;
                }
            }

            if (parameters.Length >= 2)
            {
                castSkill = parameters[1] as Skill;

                if (castSkill == null)
                {
                    // A null or non-Skill second parameter falls back to the owner's current
                    // skill, the same as when only one parameter is given.
                    castSkill = owner.skills.currentSkill;
                }
            }
            else
            {
                castSkill = owner.skills.currentSkill;
            }

            if (parameters.Length >= 3)
            {
                // The attack type arrives as a boxed int and is cast to the enum; with exactly
                // three parameters a CoOperative attack keeps isIntimacyCoop false and skips the
                // coop condition count.
                attackType = (SkillAttackType)(int)parameters[2];
                if (attackType == SkillAttackType.CoOperative && parameters.Length == 4)
                {
                    isIntimacyCoop = (bool)parameters[3];
                    owner.effects.IncreaseConditionCount(EffectConditionType.PerDoCoopPlay, 1);
                }
            }
            else
            {
                // Without an attack type the attack counts as Normal and OnNotUseSkillDefault
                // runs; an explicit Normal in parameters[2] does not call it.
                attackType = SkillAttackType.Normal;

                owner.OnNotUseSkillDefault();
            }

            BattleManager.instance.OnStartCharacterAttack(owner, attackType); // 공격 시작시 호출
        }

        if (owner.assets.template != null)
        {
            // The lookup key is animationType, which reads owner.skills.animationType, so the
            // skill's animation decides which vfx data is used.
            vfx = owner.assets.template.GetVfxInfoWithAnimation(this.animationType);

            if (vfx != null)
            {
                extraAnimationTime = vfx.extraAniTime;
            }

            // Eye blinking stays off for the whole attack and is switched back on in OnEndFrame.
            owner.assets.template.AutoEyeBlink(false);
        }

        // Captured before base.Awake and before any directing changes the scale, so
        // PrepareDirection2 can restore it exactly.
        orgLocalScale = ownerGo.transform.localScale;

        base.Awake(parameters);
    }

    public override void Start()
    {
        if (CheckNullException() == false)
        {
            return;
        }

        base.Start();

        // The owner's attached VFXs stay hidden during the attack and are shown again in
        // OnEndFrame.
        owner.assets.ShowAllVFXs(false);

        if (attackType != SkillAttackType.CoOperative)
        {
            // Without GUIManager a non-coop attack ends Start here, before facing the target or
            // casting; the later BattleManager and GameCamera checks likewise return before the
            // skill is cast, leaving cpInfos as it was.
            if (GUIManager.instance == null)
            {
                return;
            }

            // Every non-coop attack switches the UI to battle mode; only Normal attacks also play
            // the coop-with-battle UI.
            GUIManager.instance.uiGameGUI.UIAsBattle();

            if (attackType == SkillAttackType.Normal)
            {
                GUIManager.instance.uiGameGUI.PlayCoopWithBattle();
            }
        }

        if (castTargetTile == null)
        {
            return;
        }

        // The owner turns to the target tile before the target character is registered with
        // BattleManager.
        owner.assets.LookAt(castTargetTile);
        if (BattleManager.instance == null)
        {
            return;
        }
        BattleManager.instance.RegisterTargetMember(castTargetTile.character);

        if (attackType == SkillAttackType.Passive || attackType == SkillAttackType.Counter)
        {
            owner.UnsetGameObjectMarks(true);
            // Passive and Counter attacks clear existing marks and mark the target; the mark's
            // origin tile is the owner's tile for skills cast from the owner, otherwise the target
            // character's own tile.
            owner.SetCastMarks(castTargetTile.character, (castSkill.IsCastFromOwner() ? owner.assets.tile : castTargetTile.character.assets.tile), true, false, castSkill);
        }

        if (attackType == SkillAttackType.Normal)
        {
            // 카메라 이동
            IsEffectCameraAction = (vfx != null) ? EffectManager.HasCameraAction(vfx.castPrefebName) : false;

            if (GameCamera.instance == null)
            {
                return;
            }

            if (IsEffectCameraAction == true)
            {
                // 이펙트가 카메라 연출을 할경우 카메라는 고정시킨다.
                GameCamera.instance.SkillEffectHasCameraAction(true);
                // The effect handles its own camera action, so the camera is only flagged and
                // moved between attacker and target tiles with duration 0.15.
                GameCamera.MoveToBetween(owner.assets.tile, castTargetTile, 0.15f);
            }
            else
            {
                // 스킬이 카메라 연출을 할수 있는지 없는지 확인한다.
                GameCamera.instance.SkillEffectHasCameraAction(false);
                // BeginSkillDircect is asked with the skill id whether the skill has its own
                // camera direction; the negated answer becomes the last MoveToBetween argument.
                bool isSkillCameraAction = GameCamera.instance.BeginSkillDircect(castSkill.data.skillId);
                GameCamera.MoveToBetween(owner.assets.tile, castTargetTile, 0.15f, 0f, !isSkillCameraAction);
            }
        }

        // Only Normal and Passive casts check all conditions; Counter and CoOperative casts pass
        // false both to Cast and to the diagnostic IsCastable call below.
        bool checkAllCondition = (attackType == SkillAttackType.Normal || attackType == SkillAttackType.Passive);

        bool castResult = owner.skills.Cast(castSkill, checkAllCondition);
        // cpInfos is recomputed only after a successful cast; after a failed cast it keeps
        // whatever list it held before, and the null check below inspects that.
        if (castResult)
        {
            owner.stats.csi.cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, castSkill, castTargetTile.character, attackType, isIntimacyCoop);
        }

        if (owner.stats.csi.cpInfos == null)
        {
            // 이게 대체 왜 null이 되는거야?
            GameLogObject log = new GameLogObject();
            // The cast check is replayed with logging into a GameLogObject so the report carries
            // why the skill was not castable.
            castSkill.IsCastable(checkAllCondition, true, log);
            string error = string.Format("AttackState.Start() Exception! owner.stats.csi.cpInfos == null. castResult : {0}, castLog : {1} ", castResult, log);
            if (LogReporter.instance != null)
                LogReporter.instance.SendLogToServer("AttackState.Start() Exception!", error, LogType.Exception);
            
            // An empty list lets the frame handlers and OnEndFrame loop over cpInfos without
            // meeting null; returning here skips the double-attack split and CheckCpInfoData.
            owner.stats.csi.cpInfos = new List<CastPowerInfo>();
            return;
        }

        // Order matters: CheckDoubleAttack may replace cpInfos with the split-off double-attack
        // list, and CheckCpInfoData then processes only that first-pass list.
        CheckDoubleAttack();
        CheckCpInfoData();
    }

    private void CheckDoubleAttack()
    {
        // For each CastPowerInfo, the first effect flagged isDoubleAttack moves into a new
        // CastPowerInfo for the same caster, skill and target. Example: cpInfos [A{e1, e2}] with
        // e2 flagged, plus B{e3}, leaves A as {e1}; the first pass uses [A'{e2}] and cpInfosOrigin
        // keeps [A{e1}, B{e3}] for the second pass.
        cpInfosOrigin = owner.stats.csi.cpInfos;

        List<CastPowerInfo> repeatList = null;

        for (int i = 0; i < cpInfosOrigin.Count; ++i)
        {
            CastPowerInfo cpInfo = cpInfosOrigin[i];
            if (cpInfo == null)
            {
                continue;
            }

            CastPowerInfo repeatCpInfo = null;
            EffectPowerInfo repeatEpInfo = null;

            for (int j = 0; j < cpInfo.epInfos.Count; ++j)
            {
                EffectPowerInfo epInfo = cpInfo.epInfos[j];
                if (epInfo == null)
                {
                    continue;
                }

                // Once repeatEpInfo is set, later flagged effects in the same CastPowerInfo stay
                // in the original list.
                if (repeatEpInfo == null && epInfo.isDoubleAttack)
                {
                    if (repeatCpInfo == null)
                    {
                        repeatCpInfo = new CastPowerInfo(cpInfo.caster, cpInfo.castSkill, cpInfo.target, false);
                    }
                    repeatCpInfo.Add(epInfo);

                    repeatEpInfo = epInfo;
                }
            }
            if (repeatEpInfo != null)
            {
                // Removal waits until after the inner loop because removing from epInfos while
                // indexing it would shift the entries still to be visited.
                cpInfo.epInfos.Remove(repeatEpInfo);
            }

            if (repeatCpInfo != null && repeatCpInfo.epInfos.Count > 0)
            {
                if (repeatList == null)
                {
                    repeatList = new List<CastPowerInfo>();
                }
                repeatList.Add(repeatCpInfo);
            }
        }

        if (repeatList != null && repeatList.Count > 0)
        {
            // 반복될 효과 입히기
            owner.stats.csi.cpInfos = repeatList;
            repeatCount = 1;
        }
        else
        {
            // 원본 복구
            owner.stats.csi.cpInfos = cpInfosOrigin;
            // Clearing cpInfosOrigin makes PrepareDoubleAttack return at once if it is reached.
            cpInfosOrigin = null;
        }
    }

    private void CheckCpInfoData()
    {
        // Collects each valid target for BattleManager.RegisterCaster and applies the immediate
        // side effects of hit CutCharge and Rush effects. Entries with a missing, destroyed or
        // object-less target or caster, or a target without effects, are skipped entirely.
        List<Character> effectedCharacters = new List<Character>();

        for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
        {
            CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];
            if (cpInfo == null ||
                cpInfo.target == null || cpInfo.target.Destroyed ||
                cpInfo.target.gameObject == null ||
                cpInfo.target.effects == null ||
                cpInfo.caster == null || cpInfo.caster.Destroyed ||
                cpInfo.caster.gameObject == null)
            {
                continue;
            }

            // Every valid target's AI switches to battle mode, whether or not any of its effects
            // hit.
            owner.stats.csi.cpInfos[i].target.ai.aistatemode = AIStateMode.Battle;

            effectedCharacters.Add(cpInfo.target);
            BattleManager.instance.RegisterTargetMember(cpInfo.target);

            for (int j = 0; j < cpInfo.epInfos.Count; ++j)
            {
                EffectPowerInfo epInfo = cpInfo.epInfos[j];
                if (epInfo == null)
                {
                    continue;
                }

                // epInfo.index selects the row in the skill's effect table; the null checks come
                // after the lookup, so the index must lie within effectData.
                SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];

                // Only effects that hit trigger the CutCharge or Rush handling.
                if (!epInfo.isHited)
                {
                    continue;
                }

                if (skillEffect == null)
                {
                    continue;
                }

                if (skillEffect.IsEqual(SkillEffectType.CutCharge))
                {
                    // 대상자의 차지 상태를 소진시 이펙트
                    int removeCount = cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Charge, StatusEffectContainerType.Buff);
                    // The remove-charge effect plays only when at least one Charge buff was
                    // actually removed.
                    if (removeCount > 0)
                    {
                        EffectManager.PlayEffect(EffectId.RemoveCharge, cpInfo.target.gameObject, true, true);
                    }
                }
                else if (skillEffect.IsEqual(SkillEffectType.Rush))
                {
                    GameMapTile beforeTile = cpInfo.caster.assets.tile;
                    // The Rush destination comes from GameStage, searched from the caster toward
                    // the target tile within the skill's range.
                    GameMapTile rushTile = GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.caster, castSkill, castTargetTile, SkillMoveType.Rush, castSkill.data.range);

                    // When the destination equals the current tile nothing moves; otherwise the
                    // tile is reassigned, the local position zeroed and reset on the new tile, and
                    // the move action starts from the old tile. OnEndFrame ends that move action.
                    if (rushTile != beforeTile)
                    {
                        cpInfo.caster.assets.tile = rushTile;
                        cpInfo.caster.transform.localPosition = Vector3.zero;
                        cpInfo.caster.assets.ResetPositionOnTile();
                        cpInfo.caster.BeginSkillMoveAction(beforeTile, rushTile, SkillMoveType.Rush);
                    }
                }
            }
        }

        // The primary target passed here is the tile's character, while effectedCharacters holds
        // every valid cpInfo target collected above.
        BattleManager.instance.RegisterCaster(owner, castTargetTile.character, effectedCharacters);

        effectedCharacters.Clear();
    }

    /// <summary>
    /// Starts the visible attack: score ball, cast effect and sound, immediate damage when no frame
    /// events will run, and lord gauge. It runs when attackStateMode reaches Attack and again from
    /// PrepareDoubleAttack, so a double attack emits and adds gauge twice.
    /// </summary>
    public virtual void PrepareAttack()
    {
        // 공격이미션( 돌격부대에 있는 대장은 제외 )
        if (DoesEmitScoreBall())
        {
            StrategyInfoGUI sigWnd = GUIManager.instance.GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI;
            sigWnd.EmitScoreBall();
        }

        // 공격자 vfx
        if (vfx != null)
        {
            // Graphics quality 0 skips the cast effect but the cast sound below still plays.
            if (GameConfig.instance.optionGraphicQuality != 0)
            {
                if (IsEffectCameraAction == true)
                {
                    // The effect plays with -1 as its scale argument, and its CameraActionBySkill
                    // component then drives the camera from the owner's tile using the current
                    // orthographic size.
                    GameObject effect = EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true, -1f);
                    CameraActionBySkill cameraAction = effect.GetComponent<CameraActionBySkill>();
                    cameraAction.PlayActionDirecting(0, owner.assets.tile, GameCamera.instance.orthoSize);
                }
                else if (IsReScaleEffect == true)
                {
                    EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true, reEffectScale);
                }
                else
                {
                    EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true);
                }
            }

            SoundManager.PlayEffect(vfx.castSound, ownerGo);
        }

        // anim이 비어있는 스킬은 데미지 준다.
        if (vfx == null || animationState == null)
        {
            // Damage is applied here as entry 0 of 1 because OnUpdateFrame fires no frame events
            // without vfx, and OnEndFrame flushes them only when both vfx and animationState
            // exist.
            OnDamageNumberFrame(0, 1);
        }

        AddLordGauge();
    }

    protected override void OnUpdateFrame()
    {
        if (CheckNullException() == false)
        {
            return;
        }

        base.OnUpdateFrame();

        // PrepareDirection0 is left only once the target character exists; a missing target keeps
        // the state waiting here on each update.
        if (attackStateMode == AttackStateMode.PrepareDirection0)
        {
            // stg12. PVP연출때문에 StrategyInfoGUI 참조를 여기로 옯김
            StrategyInfoGUI sigWnd = GUIManager.instance.GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI;

            // 전략 발동 이펙트 연출............................
            if (castTargetTile == null || castTargetTile.character == null) return;

            // The all-strategies directing runs only for Player owners in non-coop attacks; other
            // owners that meet the all-strategies rule go straight to Attack.
            if (GameRule.IsEnableAllStrategies(owner, castTargetTile.character) && attackType != SkillAttackType.CoOperative)
            {
                if (owner is Player)
                {
                    // Freezing time halts scaled animation; PrepareDirection2 keeps it at 0 and
                    // restores GameConfig.instance.timeScale when the directing ends.
                    Time.timeScale = 0f;
                    attackStateMode = AttackStateMode.PrepareDirection1;

                    // 이펙트
                    if (GameConfig.instance.optionGraphicQuality != 0)
                    {
                        EffectManager.PlayEffect(EffectId.AllStrategiesEffect, ownerGo, true, true);
                    }

                    sigWnd.PlayAllStragegiesGUIEffect();
                }
                else
                {
                    attackStateMode = AttackStateMode.Attack;
                    PrepareAttack();
                }
            }
            else
            {
                attackStateMode = AttackStateMode.Attack;
                PrepareAttack();
            }
        }
        else if (attackStateMode == AttackStateMode.PrepareDirection1)
        {
            // One update spent here resets the timer before PrepareDirection2 starts counting.
            accumTime = 0f;

            attackStateMode = AttackStateMode.PrepareDirection2;
        }
        else if (attackStateMode == AttackStateMode.PrepareDirection2)
        {
            Time.timeScale = 0f;

            accumTime += Time.unscaledDeltaTime;

            // Scale is the original scale times the curve value at the elapsed unscaled time.
            // Example: a curve value of 1.2 turns an original scale of 10 into 12.
            ownerGo.transform.localScale = orgLocalScale * ResourceManager.instance.allStrategiesDirectingParams.aniCurve.Evaluate(accumTime);

            // Once endTime is reached, time scale, owner scale and timer are restored before
            // PrepareAttack starts the attack.
            if (accumTime >= ResourceManager.instance.allStrategiesDirectingParams.endTime)
            {
                attackStateMode = AttackStateMode.Attack;
                Time.timeScale = GameConfig.instance.timeScale;
                accumTime = 0f;
                ownerGo.transform.localScale = orgLocalScale;
                PrepareAttack();
            }
        }
        else if (attackStateMode == AttackStateMode.Attack)
        {
            if (castTargetTile == null || castTargetTile.character == null) return;

            // Without vfx frames no voice or frame event fires here.
            if (vfx == null || vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0) return;

            // At most one cast voice starts per update; castVoiceFrames is indexed with the same
            // counter, which is bounded by castVoices.Length.
            if (castVoiceIndex < vfx.castVoices.Length && currentFrame >= vfx.castVoiceFrames[castVoiceIndex])
            {
                OnCastVoiceFrame(castVoiceIndex++);
            }

            // Every hit frame already reached fires in order in this update, even when the frame
            // counter jumped past several. Example: hit frames [5, 5, 9], hitFrameIndex 0 and
            // currentFrame 6 give a count of 2, firing OnHitFrame(0, 3) and OnHitFrame(1, 3);
            // entry 2 fires once currentFrame reaches 9. Counting stops at the first entry not yet
            // reached, so entries are expected in ascending frame order.
            if (hitFrameIndex < vfx.vfxFrames.Length && currentFrame >= vfx.vfxFrames[hitFrameIndex].hitFrame)
            {
                int hitFrameCount = 1;   // 이번 frame에서 발동할 hitFrame의 숫자

                for (int i = hitFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
                {
                    if (currentFrame < vfx.vfxFrames[i].hitFrame)
                    {
                        break;
                    }
                    hitFrameCount++;
                }

                while (hitFrameCount-- > 0)
                {
                    OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
                }
            }

            // Damage frames use the same catch-up counting as hit frames, keyed on damageFrame.
            if (damageFrameIndex < vfx.vfxFrames.Length && currentFrame >= vfx.vfxFrames[damageFrameIndex].damageFrame)
            {
                int damageFrameCount = 1;   // 이번 frame에서 발동할 damageFrame의 숫자

                for (int i = damageFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
                {
                    if (currentFrame < vfx.vfxFrames[i].damageFrame)
                    {
                        break;
                    }
                    damageFrameCount++;
                }

                while (damageFrameCount-- > 0)
                {
                    OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
                }
            }

            // Damage-number frames, which apply the damage, follow the same catch-up counting;
            // each call passes the entry index and the total entry count.
            if (damageNumberFrameIndex < vfx.vfxFrames.Length && currentFrame >= vfx.vfxFrames[damageNumberFrameIndex].damageNumberFrame)
            {
                int damageNumberFrameCount = 1;   // 이번 frame에서 발동할 damageNumberFrame의 숫자

                for (int i = damageNumberFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
                {
                    if (currentFrame < vfx.vfxFrames[i].damageNumberFrame)
                    {
                        break;
                    }
                    damageNumberFrameCount++;
                }

                while (damageNumberFrameCount-- > 0)
                {
                    OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
                }
            }
        }
    }

    protected override void OnEndFrame()
    {
        if (CheckNullException() == false)
        {
            return;
        }

        base.OnEndFrame();

        // Events whose frame numbers the animation never reached fire now, in order, so by the end
        // of a pass every entry from each current index on has fired; cast voices are not flushed.
        if (vfx != null && vfx.vfxFrames != null && animationState != null)
        {
            if (hitFrameIndex < vfx.vfxFrames.Length)
            {
                while (hitFrameIndex < vfx.vfxFrames.Length)
                {
                    OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
                }
            }

            if (damageFrameIndex < vfx.vfxFrames.Length)
            {
                while (damageFrameIndex < vfx.vfxFrames.Length)
                {
                    OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
                }
            }

            if (damageNumberFrameIndex < vfx.vfxFrames.Length)
            {
                while (damageNumberFrameIndex < vfx.vfxFrames.Length)
                {
                    OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
                }
            }
        }

        // A pending double attack restarts the animation and returns, so the cleanup below runs
        // only at the end of the second pass.
        if (EnableDoubleAttack() == true)
        {
            // 이중 공격할 정보가 있다.
            PrepareDoubleAttack();
            return;
        }

        // Skill moves started during the attack end here for hit effects: Rush ends the caster's
        // move, ImpatientAttack and Knockback end the target's.
        for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
        {
            CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];
            if (cpInfo == null ||
                cpInfo.target == null ||
                cpInfo.target.gameObject == null ||
                cpInfo.target.effects == null ||
                cpInfo.caster == null ||
                cpInfo.caster.gameObject == null)
            {
                continue;
            }

            for (int j = 0; j < cpInfo.epInfos.Count; ++j)
            {
                EffectPowerInfo epInfo = cpInfo.epInfos[j];

                SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];

                if (!epInfo.isHited)
                {
                    continue;
                }

                if (skillEffect.IsEqual(SkillEffectType.Rush))
                {
                    cpInfo.caster.EndSkillMoveAction(true);
                }
                else if (skillEffect.IsEqual(SkillEffectType.ImpatientAttack) || skillEffect.IsEqual(SkillEffectType.Knockback))
                {
                    cpInfo.target.EndSkillMoveAction(true);
                }
            }
        }

        BattleManager.instance.OnCompleteCharacterAttack(owner, attackType); // 공격 종료시 호출
        // VFXs hidden in Start and eye blinking switched off in Awake are restored here.
        owner.assets.ShowAllVFXs(true);

        if (this.attackType != SkillAttackType.CoOperative)
        {
            GUIManager.instance.uiGameGUI.ShowUIAsBattle();
        }

        if (owner.assets.template != null)
        {
            owner.assets.template.AutoEyeBlink(true);
        }

        bool mayBeDie = false;

        // mayBeDie is true when the owner is dead and has no dying state; it is taken before Exit.
        if (owner.stats.IsDead())
        {
            mayBeDie = true;

            if (GameRule.HasDyingState(owner))
            {
                mayBeDie = false;
            }
        }

        // The camera action flag set in Start is cleared for every attack type.
        GameCamera.instance.SkillEffectHasCameraAction(false);

        // Only Normal attacks record the skill as the owner's last active skill.
        if (attackType == SkillAttackType.Normal && castSkill != null)
        {
            owner.SetLastActiveSkill(castSkill);
        }

        this.Exit();

        // The dying state is checked again after Exit, so MoribundState is pushed only if the
        // owner still has none at that point.
        if (mayBeDie && (!GameRule.HasDyingState(owner)))
        {
            owner.states.PushAsNextWithoutSameState<MoribundState>(null, false, DamageType.Normal);
        }
    }

    // 공격씬이 끝났고, 반복공격할 정보가 있으므로...
    private void PrepareDoubleAttack()
    {
        // Zeroing repeatCount first makes the next OnEndFrame take the finishing path, so the
        // attack repeats only once.
        repeatCount = 0;

        if (cpInfosOrigin == null)
        {
            return;
        }

        // The second pass goes straight to Attack mode, with no all-strategies directing.
        attackStateMode = AttackStateMode.Attack;

        // The voice, damage and damage-number indexes restart at the first entry, and the
        // animation replays from its reset frame with the same animation type and wrap mode.
        castVoiceIndex = 0;

        damageFrameIndex = 0;
        damageNumberFrameIndex = 0;
        ResetAnimationFrame();
        this.PlayAnimation(this.animationType, this.wrapMode);

        // Swapped in before PrepareAttack so the second pass damages with the remaining effects.
        owner.stats.csi.cpInfos = cpInfosOrigin;
        // CheckCpInfoData runs again on the full list, registering targets and applying CutCharge
        // and Rush for the effects that stayed in it.
        CheckCpInfoData();

        PrepareAttack();

        // A buff title with the Action string is shown over the owner to mark the repeat.
        GUIManager.instance.uiGameGUI.AddBuffTitle(true, StringTableManager.GetString(SkillEffectType.Action), -1, owner);
    }

    /// <summary>
    /// True only for Normal attacks with a pending repeat; CheckDoubleAttack sets repeatCount for
    /// other attack types too, but they finish after one pass.
    /// </summary>
    private bool EnableDoubleAttack()
    {
        return (repeatCount > 0 && attackType == SkillAttackType.Normal);
    }

    /// <summary>
    /// Non-coop attacks play the cast voice at the given index, except Counter attacks while the
    /// voice language is Japanese; coop attacks by Player or PVPMonster owners play the Coop voice
    /// for the owner's id instead of an indexed voice.
    /// </summary>
    private void OnCastVoiceFrame(int currentFrameNo)
    {
        if (this.attackType != SkillAttackType.CoOperative)
        {
            if (vfx == null)
            {
                return;
            }

            // 카운터인 경우 Counter_Flag(반격)을 눈여겨
            if (this.attackType != SkillAttackType.Counter || VoiceLanguageManager.currentVoiceLanguageType != VoiceLanguageType.Japanese)
            {
                SoundManager.PlayEffect(vfx.castVoices[currentFrameNo], ownerGo);
            }
        }
        else if (this.attackType == SkillAttackType.CoOperative)
        {
            if (owner is Player || owner is PVPMonster)
            {
                // 일일이 스트링 테블 다 구하지 않고 실행시 표를 뒤지는 이유는
                // 어차피 합공형 등장은 1화 외엔 없어서.
                JPVoiceTableManager.instance.PlayJPVoice(owner.data.id, JPVoiceType.Coop);
            }
        }
    }

    /// <summary>
    /// Plays the entry's projectile effect on the owner with scale argument -1 when graphics
    /// quality is not 0, and its projectile sound at any quality; a null entry plays nothing.
    /// </summary>
    private void OnHitFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
        {
            return;
        }

        if (vfx == null)
        {
            return;
        }

        if (vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }

        // 발사체 이펙트 재생
        if (GameConfig.instance.optionGraphicQuality != 0)
        {
            EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo, true, true, -1f);
        }
        
        SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo);
    }

    private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
        {
            return;
        }

        if (vfx == null)
        {
            return;
        }

        if (vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }

        // With graphics quality not 0, one damage effect plays on the main target character,
        // scaled by reEffectScale when rescaling is on; it returns without an effect when that
        // target or its object is missing.
        if (GameConfig.instance.optionGraphicQuality != 0)
        {
            if (castTargetTile == null)
            {
                return;
            }
            else
            {
                if (castTargetTile.character == null)
                {
                    return;
                }
                else
                {
                    if (castTargetTile.character.gameObject == null)
                    {
                        return;
                    }
                }
            }

            //탑에서 보스 맞을때 효과 확대!!
            if (IsReScaleEffect == true)
            {
                EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damagePrefab, castTargetTile.character.gameObject, true, true, reEffectScale);
            }
            else
            {
                EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damagePrefab, castTargetTile.character.gameObject, true, true);
            }
        }
        else
        {
            // Quality 0 plays a shared low-cost effect on every valid target instead:
            // ally-targeting skills use Common_Skill_Low_02, others Common_Skill_Low_01.
            string effectPostfix = castSkill.IsTargetTypeAlly() ? "_02" : "_01";

            // 타격형 이펙트 재생
            for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
            {
                CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];
                if (cpInfo == null ||
                    cpInfo.target == null ||
                    cpInfo.target.gameObject == null ||
                    cpInfo.target.effects == null ||
                    cpInfo.caster == null ||
                    cpInfo.caster.gameObject == null)
                {
                    continue;
                }

                EffectManager.PlayEffect("Common_Skill_Low" + effectPostfix, cpInfo.target.gameObject, true, true);
            }
        }
    }

    /// <summary>
    /// Applies the skill's damage for one vfx entry to the main target; entry 0 also triggers
    /// hit-timing skills or the coop hit UI, while later entries only apply sound, damage and
    /// notices. Nothing happens when the main target is missing, destroyed or has no object.
    /// </summary>
    private void OnDamageNumberFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CheckNullException() == false)
        {
            return;
        }

        Character target = castTargetTile.character;
        if (target == null)
        {
            return;
        }

        if (target.Destroyed)
        {
            return;
        }

        if (target.gameObject == null)
        {
            return;
        }

        if (currentFrameNo == 0)
        {
            bool includeAlly = false;
            bool includeEnemy = false;
            bool includeCritical = false;

            // 공통
            if (attackType == SkillAttackType.Normal)
            {
                // skillEffectCount counts cpInfos with a live target and hitCount counts effects
                // that hit; both must be above zero for the timing skills below.
                int skillEffectCount = 0;
                int hitCount = 0;

                for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
                {
                    CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

                    if (cpInfo == null || cpInfo.target == null || cpInfo.target.Destroyed) continue;

                    skillEffectCount++;

                    for (int j = 0; j < cpInfo.epInfos.Count; ++j)
                    {
                        // Hit effects are counted so the trigger check below fires when any
                        // effect hit.
                        if (!cpInfo.epInfos[j].isHited)
                        {
                            continue;
                        }

                        hitCount++;

                        Character target2 = cpInfo.target;

                        if (target2 == null) continue;
                        if (target2.gameObject == null) continue;
                        if (target2.camp == null) continue;

                        // Only Player and Monster targets classify the hit: another camp counts as
                        // enemy, the owner itself counts as ally only for Caster, Party or All
                        // target skills, and any other same-camp target counts as ally. Example:
                        // hitting one enemy and one teammate sets both flags, so the Anyone,
                        // Enermy, Ally and EnermyAndAlly timings all fire.
                        if (target2.characterType == CharacterType.Player || target2.characterType == CharacterType.Monster)
                        {
                            if (target2.camp.campType != owner.camp.campType)
                            {
                                includeEnemy = true;
                            }
                            else if (target2 == owner)
                            {
                                if (cpInfo != null && cpInfo.castSkill != null)
                                {
                                    if (cpInfo.castSkill.IsEqualTargetType(SkillTargetType.Caster) || cpInfo.castSkill.IsEqualTargetType(SkillTargetType.Party) || cpInfo.castSkill.IsEqualTargetType(SkillTargetType.All))
                                    {
                                        includeAlly = true;
                                    }
                                }
                            }
                            else
                            {
                                includeAlly = true;
                            }
                        }

                        // A critical hit on any target that passed the checks above sets
                        // includeCritical, whatever its character type.
                        if (cpInfo.epInfos[j].isCritical)
                        {
                            includeCritical = true;
                        }
                    }
                }

                // Fires only if there is a target and at least one effect hit.
                if (skillEffectCount > 0 && hitCount > 0)
                {
                    // 대상자가 있고 하나라도 명중했을때 발동
                    owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToAnyone);
                    owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToAnyone, 1);

                    if (includeEnemy)
                    {
                        owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToEnermy);
                        owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToEnermy, 1);
                    }

                    if (includeAlly)
                    {
                        owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToAlly);
                        owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToAlly, 1);
                    }

                    if (includeEnemy && includeAlly)
                    {
                        owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToEnermyAndAlly);
                    }

                    if (includeCritical)
                    {
                        owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitCiritical);
                    }
                }
            }
            else if (attackType == SkillAttackType.CoOperative)
            {
                bool isCrit = false;

                // Coop attacks scan every effect for one that both hit and was critical, then show
                // the hit-frame UI for the owner's id with that result.
                for (int i = 0; i < owner.stats.csi.cpInfos.Count; i++)
                {
                    CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

                    for (int j = 0; j < cpInfo.epInfos.Count; j++)
                    {
                        EffectPowerInfo epInfo = cpInfo.epInfos[j];

                        if (epInfo.isHited == true && epInfo.isCritical == true)
                        {
                            // 하나라도 크리티컬이 나면 초상화가 파괴되고 SFX가 재생됨.
                            isCrit = true;
                        }
                    }
                }

                GUIManager.instance.uiGameGUI.ShowUIAsHITFrame(owner.data.id, isCrit);
            }
        }

        // The damage sound plays only when the entry exists, so the entry-0-of-1 call
        // PrepareAttack makes without vfx plays none.
        if (vfx != null && vfx.vfxFrames != null && vfx.vfxFrames.Length > currentFrameNo)
        {
            SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damageSound, target.gameObject);
        }

        // TakeSkill receives the full cpInfos list together with this call's entry index and entry
        // count, plus whether the attack is coop and the intimacy flag.
        target.TakeSkill(owner, castSkill, castTargetTile, owner.stats.csi.cpInfos, StatusEffectContainerType.BuffAndDebuff,
            currentFrameNo, maxFrameNum, attackType == SkillAttackType.CoOperative, isIntimacyCoop);

        if (target.IsThereGonnaDyingCreatureByTakenSkill(owner.stats.csi.cpInfos))
        {
            // PauseDialogue.csAttackState가 만들어지고 나서 CombatTurnState.Start에서 끝가지 다이얼을 보여줄때까지 몇 프레임을 주기 위함
            Character.endTurnDelay = 1f;
        }

        //공격을 받은놈이 기술의 타겟이었으면...아이콘 깜빡여줌
        if (GameStage.instance.stageType == GameStageType.Defense)
        {
            //디펜스가 맞으면서도 본체에 맞았는지.
            if (currentFrameNo == 0 && attackType != SkillAttackType.CoOperative && target.gametag != null
                && target.gametag.IsEqualTagName(DungeonDefenseManager.instance.currentTargetTag))
            {
                // Reaching here needs a Defense stage, the first damage-number entry, a non-coop
                // attack and a target tagged as the current defense target; the notice further
                // needs a named, undestroyed MapObject, and the attacker name falls back to empty.
                MapObject t = target as MapObject;
                if (t == null)
                    return;

                if (t.Destroyed)
                    return;

                if (t.odata == null)
                    return;

                if (string.IsNullOrEmpty(t.odata.objectName))
                    return;

                GameGUI guiWindow = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
                if (guiWindow != null)
                {
                    string attackerName = (owner != null) ? owner.creatureName : string.Empty;
                    string targetName = t.odata.objectName;
                    guiWindow.ShowUnderAttackNotice(attackerName, targetName);
                }

            }
        }
    }

    protected virtual void AddLordGauge()
    {
        // 튜토리얼은 군주 횟수 제한으로 필살기를 사용합니다.
        if (GameStage.instance.stageType == GameStageType.Tutorial) return;
        // No gauge is added in PVP, for owners outside the player camp, without a target
        // character, or while the owner has a BenefitsOfKillingAlly effect.
        if (GameStage.instance.stageType == GameStageType.PVP) return;

        if (GameStage.instance.playerCamp.IsMember(owner) == false) return;

        if (null == castTargetTile.character) return;
        if (owner.effects.HasTakableEffect(SkillEffectType.BenefitsOfKillingAlly, StatusEffectContainerType.All)) return;


        // Attacking a member of the player camp adds exactly 1.
        if (GameStage.instance.playerCamp.IsMember(castTargetTile.character))
        {
            LordUserManager.instance.AddLordGause(1);
        }
        else
        {
            // Against anyone else each advantage adds 1: job, moving type, attack direction, and
            // intimacy coop play in a GuildRaidDungeon stage, so the sum ranges from 0 to 4.
            // Example: job and direction advantage outside guild raids add 2.
            int lordGauge = 0;

            if (GameRule.CompareJobAdvantage(owner, castTargetTile.character) == BattleAdvantageType.Advantage)
            {
                lordGauge++;
            }

            if (GameRule.CompareMovingTypeAdvantage(owner) == BattleAdvantageType.Advantage)
            {
                lordGauge++;
            }

            if (GameRule.CompareAttackDirectionAdvantage(owner, castTargetTile.character) == BattleAdvantageType.Advantage)
            {
                lordGauge++;
            }

            if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
            {
                if (owner.camp.IsIntimacyCoopPlay)
                {
                    lordGauge++;
                }
            }

            LordUserManager.instance.AddLordGause(lordGauge);
        }
    }
}
