/*
 * Chooses a move tile, target and skill for a player character that uses one preset skill. Execute
 * selects that skill. AttackFindTarget then has SetGatherTargetsInCamp fill three shared AIManager
 * lists: aggro, nearest by path, and lowest HP. It tries each tile in AIManager.enableTileBuffer
 * as a cast position, temporarily moving the AI's asset tile there. EnableMovAttFindTile scores
 * targets into three AISlectTargetWithSkill records through CompareFindTargetStep. After the asset
 * tile is restored, the aggro pick beats the near pick, which beats the low-HP pick, and the
 * winner becomes the AI's move-and-skill state.
 */
using UnityEngine;

public class AIStatePhaseFindAttackPlayer : AIStatePhaseState
{

	protected Character owner;
	protected PlayerAI ai;
	protected Skill executeSkill;
	protected int randAgrorate;
	protected int skillIdx;
	protected Camp targetCamp;
	protected bool IsUsePortal;
	/// <summary>
	/// The start tile that all distance scores are measured from; set in InitData.
	/// </summary>
	protected GameMapTile orgCharacterTile;
	/// <summary>
	/// These hold the best pick per list; they are reset at the start of every AttackFindTarget.
	/// </summary>
	AISlectTargetWithSkill agroTargetData = new AISlectTargetWithSkill ();
	AISlectTargetWithSkill nearTargetData = new AISlectTargetWithSkill ();
	AISlectTargetWithSkill lowHpTargetData = new AISlectTargetWithSkill ();
	/// <summary>
	/// The caster's job type, compared with each target's job type in CompareFindTargetStep.
	/// </summary>
	protected JobType playerJobType;
    public AIStatePhaseFindAttackPlayer(int skillId, int agroval, Camp OpponentCamp, bool useportal)
    {
        skillIdx = skillId; randAgrorate = agroval; targetCamp = OpponentCamp; IsUsePortal = useportal;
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
		playerJobType = owner.data.jobType;
		// Selects the constructor's skill slot so executeSkill refers to it for the whole search.
		owner.skills.SelectSkill(skillIdx);
		executeSkill = owner.skills.currentSkill;
        orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? (owner.orgPositionTile) : (owner.assets.tile);
    }

    public override void Execute(CharactersAI getAi)
    {
        IsActed = false;
		ai = getAi as PlayerAI;
		InitData();
        GameMap gameMap = GameStage.currentMap;

		// A shared buffer of candidate tile points owned by AIManager; this phase only reads it.
		BetterList<TilePoint> points = AIManager.instance.enableTileBuffer;

		if (AttackFindTarget(targetCamp,gameMap,points))
		{
			IsActed = true;
		}
    }

	protected virtual bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
    {
        // The caster tile's indexY is combined with each point's ptA and ptB to look up a
        // candidate tile.
        int y = owner.assets.tile.indexY;
		agroTargetData = new AISlectTargetWithSkill ();
		nearTargetData = new AISlectTargetWithSkill ();
		lowHpTargetData = new AISlectTargetWithSkill ();

		SetGatherTargetsInCamp(opponentteam,orgCharacterTile);

		// BackUpAssetTile and RollBackAssetTile bracket the loop because EnableMovAttFindTile
		// moves the AI's asset tile onto each candidate; without the rollback it would stay on the
		// last tile tried.
		ai.BackUpAssetTile ();

		// Tiles are tried in reverse buffer order. On a full tie in CompareFindTargetStep the
		// record set first is kept, so this order can decide the pick.
		for (int i = tilelist.size - 1; i >= 0; i--)
        {
			GameMapTile beforeTile = map.GetMapTileOnTheMap(y, tilelist[i].ptA, tilelist[i].ptB);

			if(ai.IsSkipTile(beforeTile)) continue;

			// The start tile skips the IsEnableToMove check because the character already stands
			// there.
			if (orgCharacterTile.IsEqualTile(beforeTile))
			{	
				if (!EnableMovAttFindTile(beforeTile))
                    continue;

			}
			else
			{
				if (!beforeTile.IsEnableToMove()) 
					continue;
				if (!EnableMovAttFindTile(beforeTile))
                    continue;
			}
		}

		ai.RollBackAssetTile ();

		// A record counts as chosen only when its lockOnCount is positive. Checking aggro first
		// means an aggro pick wins even when a near or low-HP pick is closer.
		if (agroTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx);

			return true;
		}
		
		if (nearTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx);

			return true;
		}

		if (lowHpTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx);
			return true;
		}


        return false;
    }

	/// <summary>
	/// Rebuilds the three shared lists from empty, so entries left by an earlier phase are dropped.
	/// </summary>
	protected virtual void SetGatherTargetsInCamp(Camp opponentCamp, GameMapTile currentOrgTile)
    {
        BetterList<Character> agroTargetList = AIManager.instance.targetAgroMembers;
        BetterList<Character> lowHpTargetList = AIManager.instance.targetLowHpMembers;
        BetterList<Character> nearDisTargetList = AIManager.instance.targetNearDisMembers;
        agroTargetList.Clear();
        lowHpTargetList.Clear();
        nearDisTargetList.Clear();
        // These are running minimums: lowOppentHp for the HP list, distance for the near list, and
        // nearPathDistance for the aggro list.
        int lowOppentHp = int.MaxValue;
        int distance = int.MaxValue;
		int nearPathDistance = int.MaxValue;
        GameMapTileWithDistance nPathDis;
		GameMapTile beforeTile = currentOrgTile;

        foreach (Character oppenet in opponentCamp)
        {
            if (ai.IsSkipOpponent(oppenet))
                continue;
			
			// The path result is null when no path is found; such a target can still enter the
			// aggro and low-HP lists, but not the near list.
			nPathDis =  AIManager.instance.FindPathPortalWithDistance(beforeTile,oppenet.assets.tile, owner, false, IsUsePortal);
            if (IsPowerfulAgroCharacter(oppenet, randAgrorate))
            {
                if (nPathDis != null)
                {
                    // A strictly shorter path restarts the aggro list. On an equal path, the list
                    // restarts if this target's HP is at or below the lowest HP seen among earlier
                    // targets.
                    if (nearPathDistance > nPathDis.totalDistance)
                    {
                        nearPathDistance = nPathDis.totalDistance;
                        agroTargetList.Clear();
                    }
                    else if (nearPathDistance == nPathDis.totalDistance)
                    {
                        //agro가 동률이면 체력이 낮은 것을 선택한다.
                        if (lowOppentHp >= oppenet.stats.hp)
                            agroTargetList.Clear();
                    }
                }
                // The aggro list keeps at most six entries, and a target with no path is still
                // appended while there is room.
                if (agroTargetList.size < 6)
                    agroTargetList.Add(oppenet);
            }
            // Because the test is >=, on equal HP the later target replaces the earlier one, so
            // this list holds at most one target.
            if (lowOppentHp >= oppenet.stats.hp)
            {
                lowOppentHp = oppenet.stats.hp;
                lowHpTargetList.Clear();
                lowHpTargetList.Add(oppenet);
            }
            if (nPathDis == null)
                continue;
			// A path no longer than the best so far is appended and becomes the new best. Once the
			// list passes six entries, it is sorted by tile distance and the last one is removed;
			// a seventh entry drops whichever of the seven is farthest.
			if (distance>=nPathDis.totalDistance)
			{
				distance = nPathDis.totalDistance;
				nearDisTargetList.Add(oppenet);
				if(nearDisTargetList.size>6)
				{
					SortNearDistanceCamp(currentOrgTile,ref nearDisTargetList);
					nearDisTargetList.RemoveAt(nearDisTargetList.size-1);
				}

			}
			else
			{
				// Longer paths are still kept while there is room. Past six entries, the same
				// sort-and-trim keeps the six nearest by tile distance, not by path length.
				if(nearDisTargetList.size<6)
					nearDisTargetList.Add(oppenet);
				else
				{
					nearDisTargetList.Add(oppenet);
					SortNearDistanceCamp(currentOrgTile,ref nearDisTargetList);
					nearDisTargetList.RemoveAt(nearDisTargetList.size-1);
				}
			}
			
        }
		// If any target had a path, the low-HP list is emptied, so that list is only used when no
		// gathered target has a path.
		if(nearDisTargetList.size != 0)
			lowHpTargetList.Clear();
		SortNearDistanceCamp(currentOrgTile,ref nearDisTargetList);

    }

	/// <summary>
	/// Sorts in ascending tile distance from currentOrgTile, nearest first, using GetDistance with
	/// false; an empty list is left untouched.
	/// </summary>
	protected void SortNearDistanceCamp(GameMapTile currentOrgTile, ref BetterList<Character> camp)
	{
		if(camp.size>0)
		{
			camp.Sort( (Character tA, Character tB) => {
				int distanceA = currentOrgTile.GetDistance(tA.assets.tile,false);
				int distanceB = currentOrgTile.GetDistance(tB.assets.tile,false);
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
	/// Moves the AI's asset tile to casterTile (AttackFindTarget restores it). It then tries the
	/// aggro, near and low-HP lists in that order and stops at the first list with any castable
	/// target, so later lists are not scored for this tile.
	/// </summary>
	protected virtual bool EnableMovAttFindTile(GameMapTile casterTile)
	{
		if (!IsEnableAttackSkill())
			return false;
		ai.ChangeAssetTile(casterTile);
		AIManager aiMng = AIManager.instance;

		BetterList<Character> agroTargetList = aiMng.targetAgroMembers;	
		if (FindTargetInCampTypePlayer(agroTargetList, casterTile, IsUsePortal,AttackPrioritySelect.Agro))
			return true;
		BetterList<Character> nearDistTargetList =  aiMng.targetNearDisMembers;
		if (FindTargetInCampTypePlayer(nearDistTargetList, casterTile, IsUsePortal, AttackPrioritySelect.Near))
			return true;
		BetterList<Character> lowHpTargetList = aiMng.targetLowHpMembers;		
		if (FindTargetInCampTypePlayer(lowHpTargetList,casterTile,IsUsePortal ,AttackPrioritySelect.Hp))
			return true;
		return false;
	}	
	
	/// <summary>
	/// isAttackOrSupport turns true at the first castable target. Before that, each target that is
	/// not castable also triggers FindNearestTileNoMoreMoveTile toward it. Afterwards, the
	/// remaining targets are still scored but no longer trigger it.
	/// </summary>
	protected bool FindTargetInCampTypePlayer(BetterList<Character> camplist, GameMapTile casterTile,bool IsUsePortal,AttackPrioritySelect findTargetType )
	{
		byte maxMoveRange = owner.stats.movingRange;
		bool isAttackOrSupport = false;
		foreach (Character target in camplist)
		{		
			if(FindEnableTargetInCampAtSkills(target,casterTile,maxMoveRange, findTargetType))
				isAttackOrSupport = true;
			if (isAttackOrSupport)
				continue;
			ai.FindNearestTileNoMoreMoveTile(casterTile, target.assets.tile,IsUsePortal);
		}
		if (isAttackOrSupport)
			return true;
		return false;
	}

	protected virtual bool FindEnableTargetInCampAtSkills(Character target, GameMapTile casterTile, int maxMoveRange,
	                                                  AttackPrioritySelect findTargetType)
	{
		GameMapTile targetTile = target.assets.tile;
		ai.LookAssetTarget(targetTile);
		if (!executeSkill.IsCastableTo(owner, casterTile, targetTile))
			return false;

		// cmpCount is the value returned by CollectCastableTilesBySkillTarget and is compared
		// against each record's lockOnCount.
		int cmpCount = ai.CollectCastableTilesBySkillTarget(casterTile,target,executeSkill,owner.camp.campType,false);

		// Each priority type updates its own record, so a candidate from one list never replaces
		// another list's pick.
		switch(findTargetType)
		{
		case AttackPrioritySelect.Agro:
			CompareFindTargetStep(ref agroTargetData,target,casterTile,cmpCount,findTargetType);
			break;
		case AttackPrioritySelect.Near:
			CompareFindTargetStep(ref nearTargetData,target,casterTile,cmpCount,findTargetType);
			break;
		case AttackPrioritySelect.Hp:
			CompareFindTargetStep(ref lowHpTargetData,target,casterTile,cmpCount,findTargetType);
			break;
		}


		return true;
	}

	/// <summary>
	/// Replaces the record when it is empty, when the target is closer to the start tile, or, at
	/// equal distance, when cmpCount is higher. Equal distance with equal cmpCount falls through to
	/// the job and angle tie-breaks.
	/// </summary>
	void CompareFindTargetStep(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount,
	                                        AttackPrioritySelect findTargetType)
	{
		GameMapTile targetTile = target.assets.tile;
		// distance is measured from the start tile. assetTileToCastTileDis is the detour from the
		// start tile to the cast tile and then to the target: start-to-cast 2 plus cast-to-target
		// 3 gives 5.
		int distance = orgCharacterTile.GetDistance(targetTile,false);
		int assetTileToCastTileDis = casterTile.GetDistance(orgCharacterTile, false) + casterTile.GetDistance(targetTile, false);
		CompareJobType superiorityType = GameRule.CompareSuperiorType(playerJobType, target.data.jobType);
		// True when GetAngleFromFront from the cast tile to the target is 90 or more.
		bool IsDominantAttack = casterTile.GetAngleFromFront(target) >= 90 ? true : false;
		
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
			else if(cmpCount == AiTargetData.lockOnCount)
			{
				// These flags compare the new candidate's dominant flag with the stored one: side
				// means only the new one is dominant, back means both are, front means neither is.
				bool isSideAttack = IsDominantAttack && !AiTargetData.isDominantAttack;
				bool isBackAttack = IsDominantAttack && AiTargetData.isDominantAttack;
				bool isFrontAttack = !IsDominantAttack && !AiTargetData.isDominantAttack;
				bool isMovedCastTile = assetTileToCastTileDis < AiTargetData.orgTileToCastTileDis;
				
				if(superiorityType > AiTargetData.compareJobtype && isSideAttack)
				{
					AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
				}
				else if(superiorityType > AiTargetData.compareJobtype)
				{
					AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
				}
				else if(superiorityType == AiTargetData.compareJobtype && isSideAttack)
				{
					AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);
				}
				else if(superiorityType == AiTargetData.compareJobtype)
				{
					if(isBackAttack || isFrontAttack)
					{
						if(isMovedCastTile)
						{
							AiTargetData.SetupTargetAttackDataInfo(target,casterTile,findTargetType,superiorityType,cmpCount,distance,assetTileToCastTileDis,IsDominantAttack, skillIdx);						
						}
					}
				}
			}
		}
	}
	
	protected bool IsPowerfulAgroCharacter(Character target, int randAgrorate)
	{
		if (randAgrorate <= 0)
			return false;
		if (target.stats.aggro <= 0)
			return false;
		// randAgrorate is read as a percentage: 150 becomes 1.5, so aggro 2 qualifies and aggro 1
		// does not. A zero or negative rate or aggro never qualifies.
		float standardAgro = (float)randAgrorate * 0.01f;
		if (target.stats.aggro >= standardAgro)
			return true;
		return false;
	}
}
