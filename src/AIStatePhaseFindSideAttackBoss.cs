/// <summary>
/// Drives a boss's attack search along one axis: with SideXaxisAttack, only caster tiles that share
/// the origin's indexZ are probed. Execute takes the AI as a MonsterBossAI, selects the skill and
/// runs AttackFindTarget. That method gathers targets into AIManager's shared lists, then probes
/// tiles between a backup and rollback of the asset tile, moving on to the boss's next pattern
/// skill whenever a full pass scores nothing. The first found record in agro, near, low-HP order
/// becomes the move. If none is found, FindUsingSkillNextPattern is tried, then CancelNearTile.
/// </summary>
public class AIStatePhaseFindSideAttackBoss : AIStatePhaseFindAttack {

	private MonsterBossAI bossAi;
	private ChangeAIType changeAiType;

	public AIStatePhaseFindSideAttackBoss(int skillIndex, int agroval, ChangeAIType axisType, Camp OpponetCamp, bool isUsePortal )
		: base (skillIndex, agroval, OpponetCamp, isUsePortal)
	{
		changeAiType = axisType;
	}

	public override void InitController (AIStatePhaseController ctrl)
	{
		base.InitController (ctrl);
	}

	public override void SetState (AIStatePhaseInterface state)
	{

	}

	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}

	private void InitData()
	{
		owner = bossAi.owner;
		owner.skills.SelectSkill ( skillIdx );
		executeSkill = owner.skills.currentSkill;
		orgCharacterTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) == true ? owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute (CharactersAI getAi)
	{
		IsActed = false;
		ai = getAi;
		// A MonsterBossAI is required: for any other AI the as-cast gives null, and InitData's
		// bossAi.owner access throws.
		bossAi = getAi as MonsterBossAI;
		InitData ();
		GameMap map = GameStage.currentMap;
		BetterList<TilePoint> enableMoveTileBuffer = AIManager.instance.enableTileBuffer;

		// Find EnableAttackCharacter 
		if (AttackFindTarget(targetCamp, map, enableMoveTileBuffer ))
		{
			IsActed = true;
		}
	}

	protected override bool AttackFindTarget( Camp opponentteam, GameMap map , BetterList<TilePoint> tilelist )
	{
		int curIndexY = owner.assets.tile.indexY;

		SetGatherTargetsInCamp (opponentteam, orgCharacterTile);

		bossAi.BackUpAssetTile ();

		// The pattern decides the skill, so skillIdx and executeSkill are refreshed here, and
		// candidates record the pattern's skill index rather than the constructor's.
		bossAi.DecisionUsingSkillFromPattern ();
		skillIdx = owner.skills.currentSkillIndex;
		executeSkill = bossAi.takeSkill;

		// The extra pass at -1 is a checkpoint. Example with 3 tiles: tiles 2, 1 and 0 are probed,
		// then at -1 any found record ends the loop. Otherwise the next pattern skill is taken and
		// iTile resets to 2 for a full new pass, and when no next skill index is enabled,
		// SetSkillIndexPattern runs and the loop ends.
		for( int iTile = tilelist.size - 1; iTile >= -1; --iTile )
		{
			int lockOncount = agroTargetData.lockOnCount + nearTargetData.lockOnCount + lowHpTargetData.lockOnCount;

			if( iTile < 0 && lockOncount <= 0 )
			{
				iTile = tilelist.size - 1;
				bossAi.NextPhaseSetSkillIdx ();

				if( bossAi.IsEnableNextPhaseSkillIndex () == false )
				{
					bossAi.SetSkillIndexPattern();
					break;
				}

				bossAi.DecisionUsingSkillFromPattern ();
				skillIdx = owner.skills.currentSkillIndex;
				executeSkill = bossAi.takeSkill;
			}
			else if( iTile < 0 )
			{
				break;
			}

			GameMapTile tile = map.GetMapTileOnTheMap ( curIndexY, tilelist[iTile].ptA, tilelist[iTile].ptB );
			if( bossAi.IsSkipTile (tile) == true )
			{
				continue;
			}

			// Only SideXaxisAttack lets tiles through; any other ChangeAIType rejects every tile.
			if( IsEnableSideMove (orgCharacterTile, tile, changeAiType) == false )
			{
				continue;
			}

			if( orgCharacterTile.IsEqualTile (tile) == true )
			{
				if( EnableMoveAttack( tile, IsUsePortal ) == false )
				{
					continue;
				}
			}
			else
			{
				if (tile.IsEnableToMove () == false) {
					continue;
				}

				if( EnableMoveAttack( tile, IsUsePortal ) == false )
				{
					continue;
				}
			}
		}
		bossAi.RollBackAssetTile ();

		// if none find agrotargets ...use neardistance
		if( agroTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState (agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx);
			return true;
		}
		if( nearTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState (nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx);
			return true;
		}
		if( lowHpTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState (lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx);
			return true;
		}

		// cannot find using next pattern index
		if( bossAi.FindUsingSkillNextPattern (bossAi.skillFirstIndex, bossAi.skillLastIndex) == true )
		{
			// Reached only when all three records are empty after every pattern pass.
			return true;
		}

		ai.CancelNearTile ();
		return false;
	}

	protected override bool FindEnableTargetInCampAtSkill( Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType )
	{
		// A pattern skill index that is not enabled rejects every target before the base check
		// runs.
		if ( bossAi.IsEnableSkillIdx( bossAi.patternExcuteSkillIdx ) == false )
		{
			return false;
		}

		return base.FindEnableTargetInCampAtSkill (target, casterTile, maxMoveRange, isEqualTeam, findTargetType);
	}

	protected override void SetGatherTargetsInCamp( Camp opponentCamp, GameMapTile currentTile )
	{
		BetterList<Character> targetAgroMembers = AIManager.instance.targetAgroMembers;
		BetterList<Character> targetLowHpMembers = AIManager.instance.targetLowHpMembers;
		BetterList<Character> targetNearDisMembers = AIManager.instance.targetNearDisMembers;

		targetAgroMembers.Clear ();
		targetLowHpMembers.Clear ();
		targetNearDisMembers.Clear ();
		int minHp = int.MaxValue;
		int minDistance = int.MaxValue;
		int minRangeFromData = int.MaxValue;
		GameMapTileWithDistance result;
		GameMapTile orgMyTile = currentTile;

		foreach( Character opponent in opponentCamp ) {
			if( ai.IsSkipOpponent(opponent) == true ) {
				continue;
			}

			result = AIManager.instance.FindPathPortalWithDistance (orgMyTile, opponent.assets.tile, owner, false, IsUsePortal);

			// Agro candidates are opponents that IsPowerfulAgroCharacter accepts. A strictly
			// shorter path clears the list, as does an equal path when hp is at most the lowest hp
			// seen before this opponent, and the opponent is then added while the list has fewer
			// than 6. Unreachable agro opponents are added without clearing. Example: A at path 5
			// enters; B at 3 clears and enters; C at 3 with hp not above minHp clears and enters
			// alone.
			if( IsPowerfulAgroCharacter( opponent, randAgrorate) == true )
			{
				if( result != null )
				{
					if( minRangeFromData >  result.totalDistance )
					{
						minRangeFromData = result.totalDistance;
						targetAgroMembers.Clear();
					}
					else if( minRangeFromData == result.totalDistance )
					{
						if( minHp >= opponent.stats.hp )
						{
							targetAgroMembers.Clear();
						}
					}
				}

				if( targetAgroMembers.size < 6 )
				{
					targetAgroMembers.Add( opponent ); 
				}
			}

			// Each opponent with hp at most the running minimum clears the low-HP list but is
			// added only while the near and agro lists are both empty, so a later lower-hp
			// opponent can leave this list empty.
			if( minHp >= opponent.stats.hp )
			{
				minHp = opponent.stats.hp;
				targetLowHpMembers.Clear();

				if( targetNearDisMembers.size == 0 && targetAgroMembers.size == 0 )
				{
					targetLowHpMembers.Add( opponent );
				}
			}
			// Unreachable opponents still count for agro and low HP but skip the near list.
			if( result == null )
			{
				continue;
			}
			
			// Near list upkeep matches the raid target state: at most 6, trimmed by straight
			// distance.
			if( minDistance >= result.totalDistance )
			{
				minDistance = result.totalDistance;
				targetNearDisMembers.Add( opponent );

				if (targetNearDisMembers.size > 6) {
					// def 6
					SortNearDistanceCamp (currentTile, ref targetNearDisMembers);
					targetNearDisMembers.RemoveAt (targetNearDisMembers.size - 1);
				}
			}
			else
			{
				if( targetNearDisMembers.size < 6 )
				{
					targetNearDisMembers.Add( opponent );
				}
				else
				{
					targetNearDisMembers.Add( opponent );

					SortNearDistanceCamp (currentTile, ref targetNearDisMembers);
					targetNearDisMembers.RemoveAt (targetNearDisMembers.size - 1);
				}
			}

		}

		// none near targets 
		if (targetNearDisMembers.size <= 0)
		{
			// Fallback by straight distance when no opponent had a path; min is not lowered in
			// this loop, so every non-skipped opponent is added, trimmed to 6.
			minDistance = int.MaxValue;
		
			foreach (Character opponent in opponentCamp)
			{
				if( ai.IsSkipOpponent(opponent) == true ) {
					continue;
				}
				int dis = orgMyTile.GetDistance (opponent.assets.tile);
			
				if (minDistance <= dis)
				{
					continue;
				}
			
				targetNearDisMembers.Add (opponent);

				if( targetNearDisMembers.size > 6 )
				{
					// def 6
					SortNearDistanceCamp (currentTile, ref targetNearDisMembers);
					targetNearDisMembers.RemoveAt (targetNearDisMembers.size - 1);
				}
			}
		}

		SortNearDistanceCamp (currentTile, ref targetNearDisMembers);
	}

	protected override void FindTargetPriority( ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType )
	{
		GameMapTile toTile = target.assets.tile;
		int cmpNearTargetDis = orgCharacterTile.GetDistance (toTile);
		int cmpOrgTileToCasterTileDis = casterTile.GetDistance (orgCharacterTile) + casterTile.GetDistance (toTile);

		CompareJobType cmpJobType = CompareJobType.None;
		bool EnableIgnoreBounceTarget = false;

		// Ranks like the raid target state's CompareFindTargetStep, except that on an equal
		// origin-to-target distance a caster tile sharing the target's indexX wins before count or
		// detour are compared. Example: with count 3 held on a tie, a candidate with count 1 but a
		// matching indexX still replaces it.
		if( AiTargetData.lockOnCount == 0 )
		{
			AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, cmpJobType, cmpCount, cmpNearTargetDis, cmpOrgTileToCasterTileDis, EnableIgnoreBounceTarget, skillIdx);
		}
		else if( cmpNearTargetDis < AiTargetData.nearTargetDis )
		{
			AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, cmpJobType, cmpCount, cmpNearTargetDis, cmpOrgTileToCasterTileDis, EnableIgnoreBounceTarget, skillIdx);
		}
		else if( cmpNearTargetDis == AiTargetData.nearTargetDis )
		{
			// new target -> tile -> target is parallel
			if( IsParallelAxis( toTile, casterTile, changeAiType ) == true )
			{
				AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, cmpJobType, cmpCount, cmpNearTargetDis, cmpOrgTileToCasterTileDis, EnableIgnoreBounceTarget, skillIdx);
			}
			else if( cmpCount > AiTargetData.lockOnCount )
			{
				AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, cmpJobType, cmpCount, cmpNearTargetDis, cmpOrgTileToCasterTileDis, EnableIgnoreBounceTarget, skillIdx);
			}
			else if( cmpCount == AiTargetData.lockOnCount )
			{
				if (cmpOrgTileToCasterTileDis < AiTargetData.orgTileToCastTileDis) {
					AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, cmpJobType, cmpCount, cmpNearTargetDis, cmpOrgTileToCasterTileDis, EnableIgnoreBounceTarget, skillIdx);
				}
			}
		}
	}



	private bool IsEnableSideMove( GameMapTile orgTile, GameMapTile tagetTile, ChangeAIType aitype )
	{
		// Only SideXaxisAttack is handled, here and in IsParallelAxis; every other type returns
		// false.
		switch( aitype )
		{
		case ChangeAIType.SideXaxisAttack:
			if( orgTile.indexZ == tagetTile.indexZ ) {
				return true;
			} 
			break;
		}
		return false;
	}

	private bool IsParallelAxis( GameMapTile targetTile, GameMapTile moveToTile, ChangeAIType aitype )
	{
		switch (aitype) {
		case ChangeAIType.SideXaxisAttack:

			if (targetTile.indexX == moveToTile.indexX) {
				return true;
			} 
			break;
		}

		return false;
	}
}
