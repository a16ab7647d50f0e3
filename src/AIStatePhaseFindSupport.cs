/*
 * Picks an ally to support with a chosen skill and a tile to cast it from. SupportFindTarget
 * gathers allies into the shared AIManager lists and checks that the skill is usable and that a
 * nearby member needs it. It then scans the buffered tiles, moving the AI's asset tile onto each
 * one to compare castable targets. Boss-tagged allies are tried before the near group, and the
 * chosen ally may be swapped for one that lets the cast reach more. If nothing is recorded and the
 * owner needs the skill, it casts on itself from the starting tile.
 */
using UnityEngine;

public class AIStatePhaseFindSupport : AIStatePhaseState
{
	protected Character owner;
	protected CharactersAI ai;
	protected int supportskillIdx = 0;
	protected Skill executeSkill;
	protected SupportType supportType;
	protected bool IsUsePortal = false;
	/// <summary>
	/// Tile equal to the owner's current position. Distances and the self-cast use it.
	/// </summary>
	protected GameMapTile orgCharacterTile;
	/// <summary>
	/// Set by IsTakenEffectedMember when the first nearby member needing the skill is the owner. It
	/// makes FindEnableTarget skip the owner and enables the self-cast at the end of
	/// SupportFindTarget.
	/// </summary>
	protected bool isSelfTarget = false;
	/// <summary>
	/// Holds MaxNum until SupportFindTarget copies the ally camp's type into it.
	/// </summary>
	protected GameCampType campType = GameCampType.MaxNum;
	
	/// <summary>
	/// Best choice from the near group. The boss record below is filled from the agro list and
	/// takes priority. Both compare each new candidate against what they already hold.
	/// </summary>
	protected AISlectTargetWithSkill findTargetData = new AISlectTargetWithSkill();
	protected AISlectTargetWithSkill findBossTargetData = new AISlectTargetWithSkill();
	
	public AIStatePhaseFindSupport(int skillid, bool useportal)
		{
			supportskillIdx = skillid;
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
		orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ?  owner.orgPositionTile : owner.assets.tile;
	}
	
	public override void Execute(CharactersAI getAi)
	{
		IsActed = false;
		ai = getAi;
		InitData();
		
		Camp stage_campAlliance = owner.camp;
		GameMap stage = GameStage.currentMap;
		BetterList<TilePoint> tileList = AIManager.instance.enableTileBuffer;
		if(SupportFindTarget(stage_campAlliance, stage, tileList))
		{
			IsActed = true;
		}
	}
	
	protected bool SupportFindTarget(Camp ourCamp, GameMap map, BetterList<TilePoint> tilelist)
	{
		campType = ourCamp.campType;
		// Gathering must run first because IsEnableToUseSupportSkill reads the near list this call
		// fills.
		SetGatherTargetsInCamp(ourCamp, orgCharacterTile);
		if(IsEnableToUseSupportSkill() == false)
		{
			return false;
		}
		// Every buffered tile is looked up at the owner's current indexY.
		int indexY = owner.assets.tile.indexY;
		// EnableMovSupportFindTile moves the asset tile onto each candidate, so it is backed up
		// here and rolled back after the loop.
		ai.BackUpAssetTile();
		for(int i = tilelist.size - 1; i >= 0; --i)
		{
			GameMapTile tempTile = map.GetMapTileOnTheMap(indexY, tilelist[i].ptA, tilelist[i].ptB);
			if(tempTile == null || ai.IsSkipTile(tempTile) == true)
			{
				continue;
			}
			// The starting tile skips IsEnableToMove because the owner already stands on it.
			// FindNearTile sees it and every enterable tile before the target check.
			if(orgCharacterTile.IsEqualTile(tempTile) == true)
			{
				FindNearTile(tempTile);
				if(EnableMovSupportFindTile(tempTile) == false)
				{
					continue;
				}
			}
			else
			{
				if(tempTile.IsEnableToMove() == false)
				{
					continue;
				}
				FindNearTile(tempTile);
				if(EnableMovSupportFindTile(tempTile) == false)
				{
					continue;
				}
			}
		}
		ai.RollBackAssetTile();
		
		// Boss choices win over near choices. Either may be retargeted by
		// SearchingManyTargetsCenterOfFindTarget before the move state is set.
		if(findBossTargetData.lockOnCount > 0)
		{
			SearchingManyTargetsCenterOfFindTarget(ref findBossTargetData, ourCamp);
			ai.SetMoveTileSkillAIState(findBossTargetData.toTile, findBossTargetData.target, findBossTargetData.useSkillIdx);
			return true;
		}
		
		if(findTargetData.lockOnCount > 0)
		{
			SearchingManyTargetsCenterOfFindTarget(ref findTargetData, ourCamp);
			ai.SetMoveTileSkillAIState(findTargetData.toTile, findTargetData.target, findTargetData.useSkillIdx);
			return true;
		}
		
		// Self-cast fallback, reached only when no ally was recorded and the owner was the first
		// nearby member needing the skill.
		if(isSelfTarget == true)
		{
			if(executeSkill == null)
			{
				return false;
			}
			if(executeSkill.IsCastableTo(owner, orgCharacterTile, orgCharacterTile) == true)
			{
				ai.SetMoveTileSkillAIState(orgCharacterTile, owner, supportskillIdx);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Hook called for every scanned tile that can be stood on. It does nothing here.
	/// </summary>
	protected virtual void FindNearTile(GameMapTile tempTile)
	{
		
	}
	
	/// <summary>
	/// When true, SetGatherTargetsInCamp lifts the six-member cap to the whole camp.
	/// </summary>
	protected virtual bool IsOnlyOneSupportSkill()
	{
		if(owner.skills.IsOnlyOneSupportSkill() == true)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// executeSkill must already be set by IsEnableToUseSupportSkill. Requires it to be castable
	/// and ally-targeted.
	/// </summary>
	protected bool IsEnableSupportSkill()
	{
		if(executeSkill.IsCastable(true, true, null)== false)
		{
			return false;
		}
		if(executeSkill.IsTargetTypeAlly()== false)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Walks the near list nearest first and stops at the first member that needs the skill.
	/// isSelfTarget changes only when such a member is found.
	/// </summary>
	protected bool IsTakenEffectedMember(Skill skill)
	{
		BetterList<Character> gatherNearDistanceTargets = AIManager.instance.targetNearDisMembers;
		foreach(var target in gatherNearDistanceTargets)
		{
			if(IsUseSupportSkillState(target, skill) == true)
			{
				isSelfTarget = (owner == target) ? true : false;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Heal and RecoveryMp need the ratio at or below 0.7: 700/1000 qualifies, 710/1000 does not.
	/// RemoveDebuff needs a debuff present. A type without a case counts as needed.
	/// </summary>
	protected virtual bool IsUseSupportSkillState(Character tergetmember, Skill ownerSkill)
	{
		switch(supportType)
		{
		case SupportType.Heal:
			float hprate = (float)tergetmember.stats.hp / (float)tergetmember.stats.maxHp;
			if(hprate > 0.7f)
			{
				return false;
			}
			break;
		case SupportType.RecoveryMp:
			float mprate = (float)tergetmember.stats.mp / (float)tergetmember.stats.maxMp;
			if(mprate > 0.7f)
			{
				return false;
			}
			break;
		case SupportType.RemoveDebuff:
			if(tergetmember.effects.HasStatusEffect(StatusEffectType.Debuff) == false)
			{
				return false;
			}
			break;
		// Buff skills count as needed only when HasEqualBuffEffectId is false for this skill.
		case SupportType.None:
		case SupportType.Other:
			if(tergetmember.effects.HasEqualBuffEffectId(ownerSkill) == true)
			{
				return false;
			}
			break;
		}
		return true;
	}
	
	/// <summary>
	/// Cap on the near group unless IsOnlyOneSupportSkill lifts it.
	/// </summary>
	const int defaultTargetMemberCount = 6;
	
	/// <summary>
	/// Orders ascending by straight tile distance from currentOrgTile. Empty lists are left alone.
	/// </summary>
	protected void SortNearDistanceCamp(GameMapTile currentOrgTile, ref BetterList<Character> camp)
	{
		if(camp.size > 0)
		{
			camp.Sort(delegate(Character tA, Character tB)
			          {
				int key = currentOrgTile.GetDistance(tA.assets.tile, false);
				int target = currentOrgTile.GetDistance(tB.assets.tile, false);
				return key.CompareTo(target);
			});
		}
	}
	
	/// <summary>
	/// Puts the AI's asset tile on casterTile so the range and count checks run as if the owner
	/// stood there. It tries the boss list first and reaches the near list only when no boss
	/// qualified.
	/// </summary>
	protected virtual bool EnableMovSupportFindTile(GameMapTile casterTile)
	{
		ai.ChangeAssetTile(casterTile);
		AIManager aim = AIManager.instance;
		BetterList<Character> TargetAgroMembers = aim.targetAgroMembers;
		if(FindTargetInCamp(TargetAgroMembers, casterTile, SupportPrioritySelect.Boss) == true)
		{
			return true;
		}
		BetterList<Character> NearDistanceTargetMembers = aim.targetNearDisMembers;
		if(FindTargetInCamp(NearDistanceTargetMembers, casterTile, SupportPrioritySelect.Near) == true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Evaluates every member without stopping early, so each qualifying one reaches the
	/// comparison. Returns true if at least one qualified.
	/// </summary>
	protected virtual bool FindTargetInCamp(BetterList<Character> camp, GameMapTile casterTile, SupportPrioritySelect supportPriority)
	{
		bool result = false;
		foreach(var target in camp)
		{
			if(FindEnableTarget(target, casterTile, supportPriority) == false)
			{
				continue;
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Turns the AI toward the target and applies the need check. In self-target mode it instead
	/// excludes only the owner, whose case is handled after the scan. It then checks range from
	/// casterTile, counts castable tiles and feeds the count to the boss or near comparison.
	/// </summary>
	protected virtual bool FindEnableTarget(Character target, GameMapTile casterTile, SupportPrioritySelect supportPriority)
	{
		GameMapTile targetTile = target.assets.tile;
		
		ai.LookAssetTarget(targetTile);
		if(isSelfTarget == false)
		{
			if(IsUseSupportSkillState(target, executeSkill) == false)
			{
				return false;
			}
		}
		else
		{
			if(owner == target)
			{
				return false;
			}
		}
		
		if(executeSkill.IsCastableTo(owner, casterTile, targetTile) == false)
		{
			return false;
		}
		
		// The comparisons in CompareFindTargetStep use this count only to break ties.
		int cmpCount = ai.CollectCastableTilesBySkillTarget(casterTile, target, executeSkill, owner.camp.campType, false);
		switch(supportPriority)
		{
			case SupportPrioritySelect.Boss:
			{	
				CompareFindTargetStep(ref findBossTargetData, target, casterTile, cmpCount);
			}
			break;
			
			case SupportPrioritySelect.Near:
			{
				CompareFindTargetStep(ref findTargetData, target, casterTile, cmpCount);
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Selects the support skill and caches executeSkill and supportType, which the need checks and
	/// target comparisons read later. Fails if the skill cannot be cast on allies or no nearby
	/// member needs it.
	/// </summary>
	protected virtual bool IsEnableToUseSupportSkill()
	{
		owner.skills.SelectSkill(supportskillIdx);
		executeSkill = owner.skills.currentSkill;
		supportType = executeSkill.GetSupportSkill();
		
		if(IsEnableSupportSkill() == false)
		{
			return false;
		}
		if(IsTakenEffectedMember(executeSkill) == false)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Every non-skipped Boss-tagged ally goes into the agro list regardless of path or cap. The
	/// near list takes reachable allies, trimmed past targetMemberCount by dropping the farthest by
	/// straight tile distance.
	/// </summary>
	protected virtual void SetGatherTargetsInCamp(Camp ourCamp, GameMapTile currentTile)
	{
		BetterList<Character> nearDistanceTargetMembers = AIManager.instance.targetNearDisMembers;
		BetterList<Character> agroMembers = AIManager.instance.targetAgroMembers;
		
		nearDistanceTargetMembers.Clear();
		agroMembers.Clear();
		
		int orgNearDis = int.MaxValue;
		GameMapTileWithDistance pathFindDistance;
		GameMapTile orgTile = currentTile;
		int targetMemberCount = defaultTargetMemberCount;
		if(IsOnlyOneSupportSkill() == true)
		{
			targetMemberCount = ourCamp.Count;
		}
		foreach(var ourchar in ourCamp)
		{
			if(ai.IsSkipOpponent(ourchar) == true)
			{
				continue;
			}
			
			if(ourchar.gametag.IsEqualTagName("Boss") == true)
			{
				agroMembers.Add(ourchar);
			}

			pathFindDistance = AIManager.instance.FindPathPortalWithDistance(orgTile, ourchar.assets.tile, owner, false,IsUsePortal);
			if(pathFindDistance == null)
			{
				continue;
			}

			if(orgNearDis >= pathFindDistance.totalDistance)
			{
				orgNearDis = pathFindDistance.totalDistance;
				nearDistanceTargetMembers.Add(ourchar);
				if(nearDistanceTargetMembers.size > targetMemberCount)
				{
					SortNearDistanceCamp(currentTile, ref nearDistanceTargetMembers);
					nearDistanceTargetMembers.RemoveAt(nearDistanceTargetMembers.size - 1);
				}
			}
			else if(nearDistanceTargetMembers.size < targetMemberCount)
			{
				nearDistanceTargetMembers.Add(ourchar);
			}
			else
			{
				nearDistanceTargetMembers.Add(ourchar);
				SortNearDistanceCamp(currentTile, ref nearDistanceTargetMembers);
				nearDistanceTargetMembers.RemoveAt(nearDistanceTargetMembers.size - 1);
			}
		}
		
		// Fallback when no ally has a path: straight tile distance from orgTile decides, with the
		// same cap.
		if(nearDistanceTargetMembers.size <= 0)
		{
			orgNearDis = int.MaxValue;
			foreach(var ourchar in ourCamp)
			{
				if(ai.IsSkipOpponent(ourchar) == true)
				{
					continue;
				}
				int temp = orgTile.GetDistance(ourchar.assets.tile, false);
				
				if(orgNearDis <= temp)
				{
					continue;
				}
				else
				{
					nearDistanceTargetMembers.Add(ourchar);
					if(nearDistanceTargetMembers.size > targetMemberCount)
					{
						SortNearDistanceCamp(currentTile, ref nearDistanceTargetMembers);
						nearDistanceTargetMembers.RemoveAt(nearDistanceTargetMembers.size - 1);
					}
				}
			}
		}
		
		SortNearDistanceCamp(currentTile, ref nearDistanceTargetMembers);
	}
	
	/// <summary>
	/// The first candidate is taken outright, then a lower HP ratio wins. Ties go to lower absolute
	/// HP, then to a smaller straight distance from the starting tile compared with the stored
	/// orgTileToCastTileDis, then to a higher cmpCount. Example: 300/1000 (0.3) beats 200/500
	/// (0.4), and at an equal 0.5, 250/500 beats 500/1000.
	/// </summary>
	protected virtual void CompareFindTargetStep(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount)
	{
		GameMapTile target_tile = target.assets.tile;
		int aiToTargetDistance = orgCharacterTile.GetDistance(target_tile, false);
		int casterToTargetDistance = casterTile.GetDistance(orgCharacterTile, false) + casterTile.GetDistance(target_tile, false);
		int cHp = target.stats.hp;
		float cHpRate = (float)cHp / (float)target.stats.maxHp;
		if(AiTargetData.lockOnCount == 0)
		{
			AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
		}
		else
		{
			if(cHpRate < AiTargetData.hpRate)
			{
				AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
			}
			else if(cHpRate == AiTargetData.hpRate)
			{
				if(cHp < AiTargetData.absoulteHp)
				{
					AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
				}
				else if(cHp == AiTargetData.absoulteHp)
				{
					if(aiToTargetDistance < AiTargetData.orgTileToCastTileDis)
					{
						AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
					}
					else if(aiToTargetDistance == AiTargetData.orgTileToCastTileDis)
					{
						if(cmpCount > AiTargetData.lockOnCount)
						{
							AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Stands the AI on the chosen tile and asks CollectCastableTilesBySkillTarget for a count for
	/// each other camp member paired with the chosen target. A member whose count strictly exceeds
	/// the best so far becomes the new target. Example: starting lockOnCount 2 with two members at
	/// 3 keeps the first one seen. The move tile never changes.
	/// </summary>
	protected void SearchingManyTargetsCenterOfFindTarget(ref AISlectTargetWithSkill selectAIInfo, Camp camp)
	{
		GameCampType compareCampType = owner.camp.campType;
		Character findTarget = null;
		int lockOnCount = selectAIInfo.lockOnCount;
		int count = 0;
		ai.BackUpAssetTile();
		ai.ChangeAssetTile(selectAIInfo.toTile);
		foreach(var comparetarget in camp)
		{
			if(comparetarget == selectAIInfo.target)
			{
				continue;
			}
			count = ai.CollectCastableTilesBySkillTarget(selectAIInfo.toTile, comparetarget, selectAIInfo.target, executeSkill, compareCampType);
			if(count > lockOnCount)
			{
				lockOnCount = count;
				findTarget = comparetarget;
			}
		}
		ai.RollBackAssetTile();

		// No member beat the original count, so the chosen target stays.
		if(selectAIInfo.lockOnCount == lockOnCount)
		{
			return;
		}
		selectAIInfo.lockOnCount = lockOnCount;
		selectAIInfo.target = findTarget;
	}
}
