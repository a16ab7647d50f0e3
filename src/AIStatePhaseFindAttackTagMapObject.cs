/*
 * Picks a move tile and target for attacking characters that carry a fixed tag, using whichever
 * skill is currently selected on the owner. SetGatherTargetsInCamp places every non-skipped
 * opponent tagged with tagTaget into the shared aggro list. AttackFindTarget stops early if that
 * list is empty; otherwise it tries each buffered tile as a cast position, with the AI's asset
 * tile temporarily moved there. EnableMovAttFindTile scores castable targets into mapObjTargetData
 * through CompareFindTargetStep, and after the tile is restored a filled record becomes the AI's
 * move-and-skill state.
 */
using UnityEngine;

public class AIStatePhaseFindAttackTagMapObject : AIStatePhaseState
{

    protected Character owner;
    protected CharactersAI ai;
    protected Skill executeSkill;
    protected int randAgrorate;
    protected int skillIdx;
    protected int lastDepth;
    protected Camp targetCamp;
    protected bool IsUsePortal;
	protected GameMapTile orgCharacterTile;
	protected JobType monsterJobType;
	/// <summary>
	/// Only opponents whose gametag matches this name are gathered as targets.
	/// </summary>
	protected string tagTaget = "MapObject";
    protected AISlectTargetWithSkill mapObjTargetData = new AISlectTargetWithSkill();
    public AIStatePhaseFindAttackTagMapObject(int skillid, int agroval, Camp OpponentCamp, bool useportal)
    {
        randAgrorate = agroval;
        skillIdx = skillid;
        targetCamp = OpponentCamp;
		IsUsePortal = useportal;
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
		// skillIdx is not used to select this skill; executeSkill is whatever the owner already
		// has current, and skillIdx is only passed into the record.
		executeSkill = owner.skills.currentSkill;
		orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? (owner.orgPositionTile) : (owner.assets.tile);
    }
    public override void Execute(CharactersAI getAi)
    {
        IsActed = false;
		ai = getAi;
		InitData();
        GameMap gameMap = GameStage.currentMap;

		BetterList<TilePoint> points = AIManager.instance.enableTileBuffer;

		if (AttackFindTarget(targetCamp,gameMap,points))
		{
			IsActed = true;
		}
    }

	protected virtual bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
    {
        int y = owner.assets.tile.indexY;

		mapObjTargetData = new AISlectTargetWithSkill();
		SetGatherTargetsInCamp(opponentteam,orgCharacterTile);
		// With no tagged target, this returns before the asset tile is touched, so no backup or
		// rollback is needed.
		if (AIManager.instance.targetAgroMembers.size <= 0)
			return false;

		// The backup and rollback bracket the loop because EnableMovAttFindTile moves the AI's
		// asset tile onto each candidate.
		ai.BackUpAssetTile ();

		for (int i = tilelist.size - 1; i >= 0; i--)
        {
			GameMapTile beforeTile = map.GetMapTileOnTheMap(y, tilelist[i].ptA, tilelist[i].ptB);

			if(ai.IsSkipTile(beforeTile)) continue;

			// The start tile skips the IsEnableToMove check because the character already stands
			// there.
			if (orgCharacterTile.IsEqualTile(beforeTile))
			{	
				if (!EnableMovAttFindTile(beforeTile,IsUsePortal))
                    continue;

			}
			else
			{
				if (!beforeTile.IsEnableToMove()) 
					continue;
				if (!EnableMovAttFindTile(beforeTile,IsUsePortal))
                    continue;
			}
		}
		ai.RollBackAssetTile ();

		// mapObjTargetData is reset at the start of each call, so it holds only this call's pick.
		if (mapObjTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(mapObjTargetData.toTile, mapObjTargetData.target, mapObjTargetData.useSkillIdx);
			return true;
		}



        return false;
    }

	protected virtual void SetGatherTargetsInCamp(Camp opponentCamp, GameMapTile currentTile)
    {
		// Only the aggro list is filled; the low-HP and near lists are emptied here and stay
		// empty.
		BetterList<Character> agroTargetList = AIManager.instance.targetAgroMembers;	
		BetterList<Character> lowHpTargetList = AIManager.instance.targetLowHpMembers;	
		BetterList<Character> nearDisTargetList = AIManager.instance.targetNearDisMembers;	
        agroTargetList.Clear();
        lowHpTargetList.Clear();
		nearDisTargetList.Clear();

        foreach (Character oppenet in opponentCamp)
        {
            if(ai.IsSkipOpponent(oppenet))
                continue;
			if( ! oppenet.gametag.IsEqualTagName(tagTaget))
				continue;
			agroTargetList.Add(oppenet);
		}
    }

	protected void SortNearDistanceCamp(GameMapTile currentOrgTile, ref BetterList<Character> camp)
	{
		if(camp.size>0)
		{
			camp.Sort( (Character tA, Character tB) => {
				int distanceA = currentOrgTile.GetDistance(tA.assets.tile);
				int distanceB = currentOrgTile.GetDistance(tB.assets.tile);
				return distanceA.CompareTo(distanceB);
			}
			);
		}
	}
	/// <summary>
	/// A skill qualifies only if it is active, castable now, and not ally-targeted.
	/// </summary>
	protected bool IsEnableAttackSkill()
    {
        if (!executeSkill.IsActive() || !executeSkill.IsCastable() || executeSkill.IsTargetTypeAlly())
            return false;
        return true;
    }
	
	/// <summary>
	/// Returns false without moving the asset tile when the skill cannot attack. Otherwise it moves
	/// the asset tile to casterTile and scores the aggro list with near-tile search turned on.
	/// </summary>
	protected virtual bool EnableMovAttFindTile(GameMapTile casterTile,bool IsUsePortal)
	{
		if (!IsEnableAttackSkill())
			return false;
		ai.ChangeAssetTile(casterTile);
		AIManager aiMng = AIManager.instance;
		
		BetterList<Character> agroTargetList = aiMng.targetAgroMembers;	
		if (FindTargetInCamp(agroTargetList, casterTile, IsUsePortal, true, AttackPrioritySelect.Agro))
			return true;
		return false;
	}	
	
	/// <summary>
	/// isAttack turns true at the first castable target. Before that, each target that is not
	/// castable triggers FindNearestTileNoMoreMoveTile when IsFindNearTile is set; targets after
	/// that are still scored.
	/// </summary>
	protected virtual bool FindTargetInCamp(BetterList<Character> camplist, GameMapTile casterTile,bool IsUsePortal,bool IsFindNearTile ,AttackPrioritySelect findTargetType )
	{
		byte maxMoveRange = owner.stats.movingRange;
		bool isAttack = false;
		foreach (Character target in camplist)
		{		
			if(FindEnableTargetInCampAttSkills(target,casterTile,maxMoveRange, false,findTargetType))
				isAttack = true;
			if (isAttack)
				continue;			
			else if(IsFindNearTile)
			{
				ai.FindNearestTileNoMoreMoveTile(casterTile, target.assets.tile,IsUsePortal);
			}
		}
		if (isAttack)
			return true;
		return false;
	}
	
	protected virtual bool FindEnableTargetInCampAttSkills(Character target, GameMapTile casterTile, int maxMoveRange,bool isEqualTeam,
	                                                  AttackPrioritySelect findTargetType)
	{
		GameMapTile targetTile = target.assets.tile;
		
		ai.LookAssetTarget(targetTile);
		if (!executeSkill.IsCastableTo(owner, casterTile, targetTile))
			return false;
		// A same-team call returns after the cast check without scoring; FindTargetInCamp passes
		// false here.
		if (isEqualTeam)
			return true;
		int attackCount = ai.CollectCastableTilesBySkillTarget(casterTile,target,executeSkill,owner.camp.campType, true);


		int cmpCount = attackCount;
		// Only the Agro priority updates a record; any other priority passes the cast check and
		// returns true with no record changed.
		switch(findTargetType)
		{
		case AttackPrioritySelect.Agro:
			CompareFindTargetStep(ref mapObjTargetData, target,casterTile,cmpCount, findTargetType);
			break;
		}
		return true;
	}
	
	/// <summary>
	/// Orders candidates as an empty record first, then closer to the start tile, then higher
	/// cmpCount, then shorter detour. For example, at equal distance 4 and cmpCount 2, a detour of
	/// 3 replaces a stored detour of 5.
	/// </summary>
	protected virtual void CompareFindTargetStep(ref AISlectTargetWithSkill AiTargetData, Character target,GameMapTile casterTile, int cmpCount,
	                                        AttackPrioritySelect findTargetType)
	{
		GameMapTile targetTile = target.assets.tile;
		// distance uses the one-argument GetDistance, while the detour below passes false to both
		// calls.
		int distance = orgCharacterTile.GetDistance(targetTile);
		int assetTileToCastTileDis = casterTile.GetDistance(orgCharacterTile, false) + casterTile.GetDistance(targetTile, false);
		// The job matchup and dominance are fixed at None and false, so they are stored in the
		// record but never decide a comparison in this method.
		CompareJobType superiorityType = CompareJobType.None;
		bool IsDominantAttack = false;
		
		if(AiTargetData.lockOnCount == 0)
		{
			AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
		}
		else if(distance < AiTargetData.nearTargetDis)
		{
			AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
		}
		else if(distance == AiTargetData.nearTargetDis)
		{
			if(cmpCount > AiTargetData.lockOnCount)
			{
				AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
			}
			else if(cmpCount == AiTargetData.lockOnCount && assetTileToCastTileDis < AiTargetData.orgTileToCastTileDis)
			{
				AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);				
			}
		}
	}
}
