/*
 * Attacks a map object from the caster's current tile without moving. Execute skips boss AIs and
 * PvP players, and takes a protected tag from quest AIs. AttackOpponentCurInTile then walks skill
 * slots from firstDepth down to lastDepth. For the first castable skill that does not target
 * allies, FindAttackMemeber looks for the nearest object in the target camp that is alive,
 * effectable, in range and not protected. The tile, target and skill index go to the AI, and
 * IsActed is set only if ExecuteTakingSkill succeeds.
 */
using UnityEngine;

public class AIStatePhaseFindAttackMapObject : AIStatePhaseState
{

    protected Character owner;
    protected CharactersAI ai;
    protected Skill takeSkill;
    protected int randAgrorate;
    protected int cmpCurEffetableCount;
    protected GameMapTile InPlaceTile;
    protected int firstDepth;
    protected int lastDepth;
    protected Camp targetCamp;
    /// <summary>
    /// Holds the tag of a map object that must not be attacked. It is assigned only when the AI is
    /// a PlayerQuestAI and otherwise keeps its earlier value; a null or empty value turns the
    /// exclusion off.
    /// </summary>
    string protectedMapObjTag;
    public AIStatePhaseFindAttackMapObject( int firstDp, int lastDp,int agroval, Camp mapObjectCamp)
    {
        randAgrorate = agroval;
        firstDepth = firstDp;
        lastDepth = lastDp;
        targetCamp = mapObjectCamp;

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
        InPlaceTile = owner.assets.tile;

    }
    public override void Execute(CharactersAI getAi)
    {
        IsActed = false;
        // Boss AIs and PvP-flagged player AIs return here with IsActed still false.
        if (getAi is MonsterBossAI)
            return;
        if(getAi is PlayerAI)
            if (((PlayerAI)getAi).IsPvpPlayer)
                return;
        ai = getAi;
        if (ai is PlayerQuestAI)
        {
            PlayerQuestAI questAi = ai as PlayerQuestAI;
            protectedMapObjTag = questAi.specialMapObjectTag;
        }
        InitData();
        GameMap gameMap = GameStage.currentMap;

        if (AttackOpponentCurInTile(InPlaceTile, targetCamp))
        { 
            IsActed = true;
        }
    }

    protected virtual bool AttackOpponentCurInTile( GameMapTile casterTile, Camp mapObjectCamp)
    {
        Skill skill = null;
        Character opponet = null;
        // The loop counts downward, so firstDepth must be at least lastDepth or no skill is tried;
        // for example, 3 and 1 try slots 3, 2 and 1.
        for (int i = firstDepth; i >= lastDepth; i--)
        {
            owner.skills.SelectSkill(i);
            skill = owner.skills.currentSkill;
            if (skill.IsTargetTypeAlly())
                continue;
            if (!skill.IsCastable())
                continue;
            // The loop stops at the first skill that reaches an object, so a higher slot wins even
            // if a lower slot could reach a closer object.
            opponet = FindAttackMemeber(mapObjectCamp, skill, casterTile);
            if (opponet != null)
                break;
        }
        if (opponet == null)
            return false;
        // currentSkillIndex is the slot still selected when the loop broke, which is the skill
        // that found opponet.
        ai.SetMoveTileSkillAIState(casterTile, opponet, owner.skills.currentSkillIndex);
        if (ai.ExecuteTakingSkill())
        {
            return true;
        }
        return false;
    }

    protected Character FindAttackMemeber(Camp mpaObjectCamp, Skill ownerskill,GameMapTile casterTile)
    {
        // lastDistance is the best distance so far; buffer only holds the current candidate's
        // distance.
        int lastDistance = int.MaxValue;
        int buffer = int.MaxValue;
        GameMapTile owSelfile = owner.assets.tile;
        GameCampType casterCamp = owner.camp.campType;
        Character findOpponet = null;
        foreach (MapObject cmpCt in mpaObjectCamp)
        {
            if (cmpCt == null)
                continue;           
            if (cmpCt.stats.IsDead())
                continue;

            if (IsProtectMpaObject(cmpCt))
                continue;
            if (!cmpCt.IsEnableEffectable(casterCamp))
                continue;
            if (!ownerskill.IsCastableTo(owner, casterTile, cmpCt.assets.tile))
                continue;

            // Distance is measured from the owner's tile. Because the test is <=, a later object
            // at the same distance replaces an earlier one: two objects at distance 4 yield the
            // second.
            buffer = owSelfile.GetDistance(cmpCt.assets.tile);
            if (buffer <= lastDistance)
            {
                lastDistance = buffer;
                findOpponet = cmpCt;
            }
        }
        return findOpponet;
    }
    bool IsProtectMpaObject(MapObject mapObject)
    {
        // Returns true only when a protected tag is set and the object carries it.
        if (!string.IsNullOrEmpty(protectedMapObjTag))
        {
            if (mapObject.gametag.IsEqualTagName(protectedMapObjTag))
                return true;
        }
        return false;
    }    
}
