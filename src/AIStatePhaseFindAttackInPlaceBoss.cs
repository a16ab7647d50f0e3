/*
 * Runs the boss version of the in-place attack phase. If the pattern flag was set at construction,
 * Execute first fixes the skill choice to the boss AI's pattern skill index. It gives up when that
 * skill is not enabled or fails the attack-usability check. Otherwise it goes straight to the
 * inherited target search. IsActed becomes true only when AttackFindTarget reports success, and
 * every other override passes its call to the base class unchanged.
 */
using UnityEngine;

public class AIStatePhaseFindAttackInPlaceBoss : AIStatePhaseFindAttackInPlace
{
    MonsterBossAI bossAi;
    /// <summary>
    /// Set once from the constructor's IsPattern argument; it decides whether Execute restricts the
    /// search to the boss pattern skill.
    /// </summary>
    bool IsUsingSkillPattern;
    public AIStatePhaseFindAttackInPlaceBoss(int firstDp, int lastDp,int agroval, bool IsPattern, Camp OpponentCamp)
        : base(firstDp, lastDp, agroval, OpponentCamp)
    {
        IsUsingSkillPattern = IsPattern;
    }

    public override void InitController(AIStatePhaseController ctrl)
    {
        base.InitController(ctrl);
    }
    public override void SetState(AIStatePhaseInterface state)
    {
    }

    public override bool IsExecuted()
    {
        return base.IsExecuted();
    }

    void InitData()
    {
        owner = ai.owner;
        // Both branches give a tile at the character's current position; the stored
        // original-position object is reused only when it matches that position.
        orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? (owner.orgPositionTile) : (owner.assets.tile);
    }

    public override void Execute(CharactersAI getAi)
    {
        IsActed = false;
        ai = getAi;
        // When the pattern flag is set, getAi must be a MonsterBossAI, because the pattern branch
        // below reads bossAi.
        bossAi = getAi as MonsterBossAI;
        InitData();
        GameMap gameMap = GameStage.currentMap;
        if (IsUsingSkillPattern)
        {
            //실행할 스킬이 있는지 찾는다.
            if (!bossAi.IsEnableSkillIdx(bossAi.patternExcuteSkillIdx))
            {
                return;
            }
            // The skill index and both depth bounds all collapse to the pattern skill before it is
            // selected, so executeSkill below is that skill.
            skillIdx = firstDepth = lastDepth = bossAi.patternExcuteSkillIdx;
            owner.skills.SelectSkill(skillIdx);
            executeSkill = owner.skills.currentSkill;
            // Leaves IsActed false when the selected pattern skill fails the inherited
            // attack-usability check.
            if (!IsEnableAttackSkill())
            {
                return;
            }
        }

        // Reached in both modes; with the pattern flag, only after the pattern skill has passed
        // both checks.
        if (AttackFindTarget(targetCamp))
        {
            IsActed = true;
        }
    }

    protected override bool AttackFindTarget(Camp opponentteam)
    {
        return base.AttackFindTarget(opponentteam);
    }

    protected override void SetGatherTargetsInCamp(Camp opponentCamp,GameMapTile currentTile)
    {
    	     base.SetGatherTargetsInCamp(opponentCamp,currentTile);
    }

    protected override bool EnableMovAttFindTile(GameMapTile casterTile, bool IsUsePortal)
    {

		return base.EnableMovAttFindTile(casterTile,IsUsePortal);
    }

    protected override bool FindTargetInCamp(BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect attackPriority)
    {
        return base.FindTargetInCamp(camplist, casterTile, IsUsePortal, IsFindNearTile, attackPriority);
    }

    protected override bool FindEnableTargetInCampAttSkills(Character target, GameMapTile casterTile, int maxMoveRange ,bool isEqualTeam, AttackPrioritySelect attackPriority)
    {
        return base.FindEnableTargetInCampAttSkills(target, casterTile, maxMoveRange ,isEqualTeam, attackPriority);        
    }
}
