/*
 * A boss-only variant of the in-place support search, built on the base class's scan and scoring.
 * Execute searches the owner's own camp. When the skill pattern is on, it also locks the depth
 * range to the boss AI's pattern skill and stops early if that skill is disabled or is not a
 * castable ally support skill. The SupportFindTarget and FindTargetInCamp overrides only forward
 * to the base.
 */
using UnityEngine;

/// 보스 전용
public class AIStatePhaseFindSupportInPlaceBoss : AIStatePhaseFindSupportInPlace {

    /// <summary>
    /// When true, only the boss AI's pattern skill is tried.
    /// </summary>
    private bool IsUsingSkillPattern;
    private MonsterBossAI bossAi;
    public AIStatePhaseFindSupportInPlaceBoss(int firstDp, int lastDp, bool SkillPattern,  Camp ourcamp) : 
                                             base(firstDp, lastDp, ourcamp) {
        IsUsingSkillPattern = SkillPattern;
    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }

    public override bool IsExecuted() {
        return base.IsExecuted();
    }

    /// <summary>
    /// The base class's InitData is private and cannot be called from here, so this copy resets the
    /// shared protected fields itself.
    /// </summary>
    private void InitData() {
        owner = ai.owner;
        campType = owner.camp.campType;
        orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? owner.orgPositionTile : owner.assets.tile;
        findTargetData = new AISlectTargetWithSkill();
        findBossTargetData = new AISlectTargetWithSkill();
    }

    public override void Execute(CharactersAI getAi) {
        ai = getAi;
        // The as-cast leaves bossAi null when the AI is not a MonsterBossAI, and the pattern
        // branch reads bossAi.
        bossAi = getAi as MonsterBossAI;
        InitData();
        //max depth 스킬이 발동되지 않아도, 이동 및 스킬 발동 시도 시도 
        GameMapTile enablTile = owner.assets.tile;
        //180903 boss
        if (IsUsingSkillPattern) {
            if (!bossAi.IsEnableSkillIdx(bossAi.patternExcuteSkillIdx))
                return;
            // Setting firstDepth and lastDepth to the same index makes the base depth loop run
            // once. InitData does not reset these fields, so the narrowed range stays in effect on
            // later runs.
            supportskillIdx = firstDepth = lastDepth = bossAi.patternExcuteSkillIdx;
            owner.skills.SelectSkill(supportskillIdx);
            executeSkill = owner.skills.currentSkill;
            // The base loop checks the skill again, but stopping here avoids gathering targets for
            // a skill that cannot be used.
            if (!IsEnableSupportSkill()) {
                return;
            }
        }

        // Searches owner.camp rather than the camp given to the constructor. The base class's
        // widening step still uses the ourCamp field.
        if (SupportFindTarget(enablTile, owner.camp)) { //정확하게는 swarmopponent 여야하는데
            IsActed = true;
        }    
    }


    protected override bool SupportFindTarget(GameMapTile casterTile, Camp ourteam) {
        return base.SupportFindTarget(casterTile, ourteam);
    }

    protected override bool FindTargetInCamp(BetterList<Character> camp, Skill ownerskill, GameMapTile casterTile, SupportPrioritySelect supportPriority) {
        return base.FindTargetInCamp(camp, ownerskill, casterTile, supportPriority);
    }
}
