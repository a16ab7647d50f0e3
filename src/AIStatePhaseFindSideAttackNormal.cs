/*
 * Chooses an attack move for a character limited to sideways movement. Execute sets up the owner,
 * the skill and the starting tile. AttackFindTarget then gathers opponents into the shared
 * AIManager lists and scans the buffered tiles at the owner's indexY that pass the axis rule.
 * Opponents fall into agro, near-distance and low-HP groups, and the first group holding a lock-on
 * decides the move in that order. The FindTargetPriority override ranks candidates by straight
 * distance from the starting tile, then axis alignment, hit count and detour length.
 */
using UnityEngine;

public class AIStatePhaseFindSideAttackNormal : AIStatePhaseFindAttack
{
	/// <summary>
	/// The same CharactersAI that Execute stores in ai, kept in its own field so InitData and the
	/// tile scan can read the owner and back up its tile.
	/// </summary>
	CharactersAI mai;
	/// <summary>
	/// Axis rule from the constructor. Only SideXaxisAttack lets anything pass in IsEnableSideMove
	/// and IsParallelAxis.
	/// </summary>
	ChangeAIType changeAiType;
	
	public AIStatePhaseFindSideAttackNormal(int skillIndex, int agroval, ChangeAIType axisType, Camp OpponetCamp, bool isUsePortal)
	: base (skillIndex, agroval, OpponetCamp, isUsePortal)
	{
		changeAiType = axisType;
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
		owner = mai.owner;
		owner.skills.SelectSkill(skillIdx);
		executeSkill = owner.skills.currentSkill;
		// Either way this resolves to a tile equal to the owner's current tile, taking the stored
		// original-position object when the two match. Every distance in this class is measured
		// from it.
		orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? owner.orgPositionTile : owner.assets.tile;
	}
	
	public override void Execute(CharactersAI getAi)
	{
		// Cleared first so a failed search leaves IsActed false for this turn.
		IsActed = false;
		ai = getAi;
		mai = getAi;
		// mai must be assigned before this call because InitData reads the owner from it, and
		// AttackFindTarget needs owner, executeSkill and orgCharacterTile from InitData.
		InitData();
		GameMap stage = GameStage.currentMap;
		BetterList<TilePoint> tileList = AIManager.instance.enableTileBuffer;
		if(AttackFindTarget(targetCamp, stage, tileList))
		{
			IsActed = true;
		}
	}
	
	protected override bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
	{
		// Every buffered tile is looked up at this same indexY.
		int indexY = owner.assets.tile.indexY;
		SetGatherTargetsInCamp(opponentteam, orgCharacterTile);
		// Paired with RollBackAssetTile after the loop so the per-tile checks leave the owner's
		// asset tile where it started.
		mai.BackUpAssetTile();
		// Walks the shared tile buffer from the last entry to the first.
		for(int i = tilelist.size - 1; i >= 0; --i)
		{
			GameMapTile tempTile = map.GetMapTileOnTheMap(indexY, tilelist[i].ptA, tilelist[i].ptB);
			if(mai.IsSkipTile(tempTile) == true)
			{
				continue;
			}
			// Tiles off the allowed axis are dropped before any movement or attack check.
			if(IsEnableSideMove(orgCharacterTile, tempTile, changeAiType) == false)
			{
				continue;
			}
			// The starting tile skips IsEnableToMove because the owner already stands on it. Every
			// other tile must be enterable first.
			if(orgCharacterTile.IsEqualTile(tempTile) == true)
			{
				if(EnableMoveAttack(tempTile,IsUsePortal) == false)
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

				if(EnableMoveAttack(tempTile,IsUsePortal) == false)
				{
					continue;
				}
			}
		}
		mai.RollBackAssetTile();
		// The agro group is tried first, then the near group, then the low-HP group. The first
		// with a positive lockOnCount supplies the move tile, target and skill index.
		if(agroTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx);
			return true;
		}
		
		if(nearTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx);
			return true;
		}
		
		if(lowHpTargetData.lockOnCount > 0)
		{
			ai.SetMoveTileSkillAIState(lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Clears and refills the three shared target lists in AIManager that the tile checks read.
	/// </summary>
	protected override void SetGatherTargetsInCamp(Camp opponentCamp, GameMapTile currentTile)
	{
		BetterList<Character> testTargetAgroMembers = AIManager.instance.targetAgroMembers;
		BetterList<Character> testLowHpTargetMembers = AIManager.instance.targetLowHpMembers;
		BetterList<Character> testNearDistanceTargetMembers = AIManager.instance.targetNearDisMembers;
		
		testTargetAgroMembers.Clear();
		testLowHpTargetMembers.Clear();
		testNearDistanceTargetMembers.Clear();
		
		int lowHp = int.MaxValue;
		int orgNearDis = int.MaxValue;
		int agroDis = int.MaxValue;
		GameMapTileWithDistance pathFindDistance;
		GameMapTile orgTile = currentTile;
		
		foreach(var opponent in opponentCamp)
		{
			if(ai.IsSkipOpponent(opponent) == true)
			{
				continue;
			}

			pathFindDistance = AIManager.instance.FindPathPortalWithDistance(orgTile, opponent.assets.tile, owner, false,IsUsePortal);
			// 警戒 가중치 
			if(IsPowerfulAgroCharacter(opponent, randAgrorate) == true)
			{
				// A reachable agro character with a strictly shorter path resets the agro group.
				// An equal path resets it only when lowHp, still holding the value from earlier
				// opponents, is at least this one's HP.
				if(pathFindDistance != null)
				{
					if(agroDis > pathFindDistance.totalDistance)
					{
						agroDis = pathFindDistance.totalDistance;
						testTargetAgroMembers.Clear();
					}
					else if(agroDis == pathFindDistance.totalDistance)
					{
						if(lowHp >= opponent.stats.hp)
						{
							testTargetAgroMembers.Clear();
						}
					}
				}
				
				// Agro characters are added even without a path, as long as the group holds fewer
				// than six.
				if(testTargetAgroMembers.size < 6)
				{
					testTargetAgroMembers.Add(opponent);
				}
			}
			
//			 hp 낮은 가중치
			
			if(lowHp >= opponent.stats.hp)
			{
				// Ties count as lower, so the group is cleared on every new lowest or equal HP. It
				// receives this opponent only while the near and agro groups are both empty at
				// that moment, so it never holds more than one.
				lowHp = opponent.stats.hp;
				testLowHpTargetMembers.Clear();
				if(testNearDistanceTargetMembers.size == 0 && testTargetAgroMembers.size == 0)
				{
					testLowHpTargetMembers.Add(opponent);
				}
			}
			
//			 가까운 캐릭터 가중치
			if(pathFindDistance == null)
			{
				// Opponents without a path stay out of the near group. They can come back only
				// through the straight-distance fallback, which runs when no opponent had a path.
				continue;
			}
			
			// Every reachable opponent is added in one of these branches. Once the group passes
			// six, it is sorted by straight tile distance from currentTile and the farthest is
			// dropped. Example: members at distances 1 to 6 plus a new one at 2 leave 1, 2, 2, 3,
			// 4, 5.
			if(orgNearDis >= pathFindDistance.totalDistance)
			{
				orgNearDis = pathFindDistance.totalDistance;
				testNearDistanceTargetMembers.Add(opponent);
				if(testNearDistanceTargetMembers.size > 6)
				{
					SortNearDistanceCamp(currentTile, ref testNearDistanceTargetMembers);
					testNearDistanceTargetMembers.RemoveAt(testNearDistanceTargetMembers.size - 1);
				}
			}
			else if(testNearDistanceTargetMembers.size < 6)
			{
				testNearDistanceTargetMembers.Add(opponent);
			}
			else
			{
				testNearDistanceTargetMembers.Add(opponent);
				SortNearDistanceCamp(currentTile, ref testNearDistanceTargetMembers);
				testNearDistanceTargetMembers.RemoveAt(testNearDistanceTargetMembers.size - 1);
			}
		}
		
		// Fallback when no opponent was reachable by path: straight tile distance from orgTile
		// decides instead, still capped at six.
		if(testNearDistanceTargetMembers.size <= 0)
		{
			orgNearDis = int.MaxValue;
			foreach(var opponent in opponentCamp)
			{
				if(ai.IsSkipOpponent(opponent) == true)
				{
					continue;
				}

				int temp = orgTile.GetDistance(opponent.assets.tile, false);
				
				if(orgNearDis <= temp)
				{
					continue;
				}
				else
				{
					testNearDistanceTargetMembers.Add(opponent);
					if(testNearDistanceTargetMembers.size > 6)
					{
						SortNearDistanceCamp(currentTile, ref testNearDistanceTargetMembers);
						testNearDistanceTargetMembers.RemoveAt(testNearDistanceTargetMembers.size - 1);
					}
				}
			}
		}
		
		// Leaves the near group ordered nearest first by straight tile distance.
		SortNearDistanceCamp(currentTile, ref testNearDistanceTargetMembers);
	}
	
	/// <summary>
	/// The first target-and-tile pair is taken outright. A later pair wins on a smaller straight
	/// distance from the starting tile to the target. On a tie it wins if the caster tile shares
	/// the target's indexX, otherwise by a higher cmpCount, otherwise by a smaller origin
	/// (caster-to-start plus caster-to-target). Example: tied distance 3, no alignment, equal
	/// cmpCount 2, and origin 4 against a stored 6 replaces the stored choice.
	/// </summary>
	protected override void FindTargetPriority(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType)
	{
		GameMapTile target_tile = target.assets.tile;
		int key = orgCharacterTile.GetDistance(target_tile, false);
		int origin = casterTile.GetDistance(orgCharacterTile, false) + casterTile.GetDistance(target_tile, false);
		CompareJobType comtype = CompareJobType.None;
		bool isMoveToTile = false;
		if(AiTargetData.lockOnCount == 0)
		{
			AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, comtype, cmpCount, key, origin, isMoveToTile, skillIdx);
		}
		else
		{
			if(key < AiTargetData.nearTargetDis)
			{
				AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, comtype, cmpCount, key, origin, isMoveToTile, skillIdx);
			}
			else if(key == AiTargetData.nearTargetDis)
			{
				if(IsParallelAxis(target_tile, casterTile, changeAiType) == true)
				{
					AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, comtype, cmpCount, key, origin, isMoveToTile, skillIdx);
				}
				else if(cmpCount > AiTargetData.lockOnCount)
				{
					AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, comtype, cmpCount, key, origin, isMoveToTile, skillIdx);
				}
				else if(cmpCount == AiTargetData.lockOnCount)
				{
					if(origin < AiTargetData.orgTileToCastTileDis)
					{
						AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, comtype, cmpCount, key, origin, isMoveToTile, skillIdx);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only SideXaxisAttack is handled, passing tiles with the same indexZ as orgTile. Every other
	/// type falls through to false, so no tile passes.
	/// </summary>
	bool IsEnableSideMove(GameMapTile orgTile, GameMapTile tagetTile, ChangeAIType aitype)
	{
		switch(aitype)
		{
			case ChangeAIType.SideXaxisAttack:
				if(orgTile.indexZ == tagetTile.indexZ)
				{
					return true;
				}
				break;
		}
		return false;
	}
	
	/// <summary>
	/// Tie-break for FindTargetPriority. With SideXaxisAttack it is true when the caster tile and
	/// the target share indexX, and false for every other type.
	/// </summary>
	bool IsParallelAxis(GameMapTile targetTile, GameMapTile moveToTile, ChangeAIType aitype)
	{
		switch(aitype)
		{
			case ChangeAIType.SideXaxisAttack:
				if(targetTile.indexX == moveToTile.indexX)
				{
					return true;
				}
				break;
		}
		return false;
	}
}
