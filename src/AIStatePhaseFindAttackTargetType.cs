/// <summary>
/// Picks an attack target and a caster tile for a raid AI character that uses one fixed skill.
/// Execute resets three candidate records (agro, near, low HP), binds the AI and runs
/// AttackFindTarget. AttackFindTarget fills AIManager's shared target lists, probes each tile of
/// the reachable-tile buffer by moving the AI's asset tile onto it, and scores castable targets per
/// list with CompareFindTargetStep. After the tile is restored, the first found record in agro,
/// near, low-HP order becomes the move and skill, and IsActed reports whether one was set.
/// </summary>
public class AIStatePhaseFindAttackTargetType : AIStatePhaseState {

	protected Character owner;
	protected CharactersAI ai;
	protected Skill executeSkill;
	/// <summary>
	/// Index into owner.skills, read once from raidAI.usingSkill in the constructor; InitData
	/// resolves executeSkill from it, and every stored candidate records it as its skill index.
	/// </summary>
	protected int skillIdx;
	protected int lastDepth;
	protected Camp targetCamp;

	/// <summary>
	/// Best candidate per priority list; a record counts as found once its lockOnCount is above
	/// zero, and Execute replaces all three so nothing carries over between runs.
	/// </summary>
	protected AISlectTargetWithSkill agroTargetData = new AISlectTargetWithSkill ();
	protected AISlectTargetWithSkill nearTargetData = new AISlectTargetWithSkill ();
	protected AISlectTargetWithSkill lowHpTargetData = new AISlectTargetWithSkill ();

	protected bool IsUsePortal;

	protected GameMapTile orgCharacterTile;

	protected JobType monsterJobType;


	private GuildRaidActionAI raidAI;

	public AIStatePhaseFindAttackTargetType(GuildRaidActionAI raidAIData, Camp OpponentCamp, bool useportal )
	{
		raidAI = raidAIData;
		skillIdx = raidAI.usingSkill;
		targetCamp = OpponentCamp;
		IsUsePortal = useportal;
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
		owner = ai.owner;
		executeSkill = owner.skills [skillIdx];
		orgCharacterTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) == true ? owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute (CharactersAI getAi)
	{
		IsActed = false;
		agroTargetData = new AISlectTargetWithSkill ();
		nearTargetData = new AISlectTargetWithSkill ();
		lowHpTargetData = new AISlectTargetWithSkill ();
		// ai must be assigned before InitData, which reads owner from it.
		ai = getAi;
		InitData ();
		GameMap map = GameStage.currentMap;
		BetterList<TilePoint> enableMoveTileBuffer = AIManager.instance.enableTileBuffer;

		// Find EnableAttackCharacter 
		if (AttackFindTarget (targetCamp, map, enableMoveTileBuffer))
		{
			IsActed = true;
		}
	}

	protected virtual bool AttackFindTarget( Camp opponentteam, GameMap map , BetterList<TilePoint> tilelist )
	{
		int curIndexY = owner.assets.tile.indexY;

		// Gathering must run before the tile loop, because EnableMovAttFindTile reads the lists it
		// fills in AIManager.
		SetGatherTargetsInCamp (opponentteam, orgCharacterTile);

		// EnableMovAttFindTile moves the AI's asset tile onto each probed tile; the rollback after
		// the loop returns it to where this backup saved it.
		ai.BackUpAssetTile ();
		for( int iTile = tilelist.size - 1; iTile >= 0; --iTile )
		{
			GameMapTile tile = map.GetMapTileOnTheMap ( curIndexY, tilelist[iTile].ptA, tilelist[iTile].ptB );
			if( ai.IsSkipTile (tile) )
			{
				continue;
			}

			// The character's own tile is probed without the IsEnableToMove test that every other
			// tile must pass.
			if (orgCharacterTile.IsEqualTile (tile) == true)
			{
				if( EnableMovAttFindTile( tile, IsUsePortal ) == false )
				{
					continue;
				}
			}
			else
			{
				if (tile.IsEnableToMove () == false) {
					continue;
				}

				if( EnableMovAttFindTile( tile, IsUsePortal ) == false )
				{
					continue;
				}
			}
		}
		ai.RollBackAssetTile ();

		// if none find agrotargets ...use neardistance
		if( agroTargetData.lockOnCount > 0 )
		{
			// Records are read in fixed priority, agro before near before low HP, whichever scored
			// better.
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
		return false;
	}

	/// <summary>
	/// Only the near-distance list is filled here; the agro and low-HP lists are cleared and left
	/// empty for overrides to fill. The near list holds at most 6 opponents.
	/// </summary>
	protected virtual void SetGatherTargetsInCamp( Camp opponentCamp, GameMapTile currentTile )
	{
		BetterList<Character> targetAgroMembers = AIManager.instance.targetAgroMembers;
		BetterList<Character> targetLowHpMembers = AIManager.instance.targetLowHpMembers;
		BetterList<Character> targetNearDisMembers = AIManager.instance.targetNearDisMembers;

		targetAgroMembers.Clear ();
		targetLowHpMembers.Clear ();
		targetNearDisMembers.Clear ();
		int min = int.MaxValue;
		GameMapTileWithDistance result = null;
		GameMapTile orgMyTile = currentTile;

		foreach( Character opponent in opponentCamp ) {
			if( ai.IsSkipOpponent(opponent) == true ) {
				continue;
			}

			// 팀별 타입에 맞지 않는경우 제거
			if( raidAI.combatType != CombatType.None )
			{
				// With a combat type set, only opponents of that type stay; with None, only the
				// opponent whose sequenceNumber equals attackingSequence stays.
				if( opponent.data.combatType != raidAI.combatType )
				{
					continue;
				}
			}
			else
			{
				if( raidAI.attackingSequence != opponent.sequenceNumber )
				{
					continue;
				}
			}

			result = AIManager.instance.FindPathPortalWithDistance (orgMyTile, opponent.assets.tile, owner, false, IsUsePortal);
			// Opponents with no path from the origin tile are left out of this pass.
			if( result == null )
			{
				continue;
			}
			
			// A new closest path distance always enters; a farther one enters while the list has
			// fewer than 6. Example: with 6 held, a seventh is added, the 7 are sorted by straight
			// GetDistance, and the farthest by that measure is dropped, which need not be the
			// newcomer.
			if( min >= result.totalDistance )
			{
				min = result.totalDistance;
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
			// Fallback when no opponent qualified: it ignores combat type and reachability, and
			// because min stays int.MaxValue every non-skipped opponent is added, trimmed to 6 by
			// straight distance.
			min = int.MaxValue;

			foreach (Character opponent in opponentCamp)
			{
				if( ai.IsSkipOpponent(opponent) == true ) {
					continue;
				}
				int dis = orgMyTile.GetDistance (opponent.assets.tile);

				if (min <= dis)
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

		// The final order is nearest-first by straight distance, which is the order
		// FindTargetInCamp walks.
		SortNearDistanceCamp (currentTile, ref targetNearDisMembers);
	}

	protected void SortNearDistanceCamp( GameMapTile currentOrgTile, ref BetterList<Character> camp )
	{
		if (camp.size > 0)
		{
			camp.Sort (delegate(Character tA, Character tB) {
				int distA = currentOrgTile.GetDistance( tA.assets.tile );
				int distB = currentOrgTile.GetDistance( tB.assets.tile );
				return distA.CompareTo( distB );
			});
		}
	}


	protected bool IsEnableAttackSkill()
	{
		// Skills that target allies never drive this attack search.
		if( executeSkill.IsActive() == false || executeSkill.IsCastable (true, true, null) == false
			|| executeSkill.IsTargetTypeAlly () == true )
		{
			return false;
		}
		return true;
	}

	protected virtual bool EnableMovAttFindTile( GameMapTile casterTile, bool IsUsePortal )
	{
		if (IsEnableAttackSkill () == false)
		{
			return false;
		}

		// The AI's asset tile stands on casterTile until the caller's RollBackAssetTile.
		ai.ChangeAssetTile (casterTile);
		AIManager manager = AIManager.instance;

		BetterList<Character> campmembers = manager.targetAgroMembers;

		// Lists are tried agro, near, low HP; the first with a castable target ends the probe of
		// this tile, so later lists are not scored for it.
		if (FindTargetInCamp (campmembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Agro)) {
			return true;
		}

		campmembers = manager.targetNearDisMembers;

		if (FindTargetInCamp (campmembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Near)) {
			return true;
		}

		campmembers = manager.targetLowHpMembers;

		if (FindTargetInCamp (campmembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Hp)) {
			return true;
		}

		return false;
	}

	protected virtual bool FindTargetInCamp(BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect findTargetType )
	{
		byte maxMoveRange = owner.stats.movingRange;
		bool foundHitRateTarget = false;

		// Every target in the list is tested even after a hit; FindNearestTileNoMoreMoveTile runs
		// for each failing target only until the first success.
		foreach( Character target in camplist )
		{
			if( FindEnableTargetInCampAttSkills(target, casterTile, maxMoveRange, false, findTargetType) == true )
			{
				foundHitRateTarget = true;
			}

			if( foundHitRateTarget == false && IsFindNearTile == true )
			{
				ai.FindNearestTileNoMoreMoveTile( casterTile, target.assets.tile, IsUsePortal );
			}
		}

		if (foundHitRateTarget) {
			return true;
		}

		return false;
	}
	
	protected virtual bool FindEnableTargetInCampAttSkills( Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType )
	{
		GameMapTile toTile = target.assets.tile;
		ai.LookAssetTarget (toTile);

		if( executeSkill.IsCastableTo (owner, casterTile, toTile) == false ) {
			return false;
		}

		// for support skill
		if (isEqualTeam) {
			// FindTargetInCamp always passes false, so this shortcut is not reached from that
			// path.
			return true;
		}
		
		// The returned count becomes the candidate's lockOnCount in the ranking step.
		int cmpSkillCount = ai.CollectCastableTilesBySkillTarget (casterTile, target, executeSkill, owner.camp.campType, false);

		switch (findTargetType) {
		case AttackPrioritySelect.Agro:
			CompareFindTargetStep( ref agroTargetData, target, casterTile, cmpSkillCount, findTargetType );
			break;
		case AttackPrioritySelect.Near:
			CompareFindTargetStep( ref nearTargetData, target, casterTile, cmpSkillCount, findTargetType );
			break;
		case AttackPrioritySelect.Hp:
			CompareFindTargetStep( ref lowHpTargetData, target, casterTile, cmpSkillCount, findTargetType );
			break;
		}

		return true;
	}

	protected virtual void CompareFindTargetStep( ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType )
	{
		GameMapTile toTile = target.assets.tile;
		int cmpNearTargetDis = orgCharacterTile.GetDistance (toTile);
		int cmpOrgTileToCasterTileDis = casterTile.GetDistance (orgCharacterTile) + casterTile.GetDistance (toTile);

		CompareJobType cmpJobType = CompareJobType.None;
		bool EnableIgnoreBounceTarget = false;

		// An empty record takes the candidate. Otherwise a smaller origin-to-target distance wins,
		// then on a tie a higher count, then a shorter origin-to-caster-to-target detour. Example:
		// with distance 3, count 2 and detour 5 held, a candidate at 3, 2, 4 replaces it, 3, 2, 5
		// does not, and distance 4 never does.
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
			if( cmpCount > AiTargetData.lockOnCount )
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
}
