/*
 * Chooses a move tile, target and skill for a challenge boss whose skills follow a pattern.
 * Execute binds the AI, selects the starting skill and passes the shared tile buffer to
 * AttackFindTarget. AttackFindTarget scans candidate tiles on the boss's current row. When no tile
 * gives a lock-on, it steps the pattern to its next phase skill and rescans. Unless the attack
 * type is AsWantAll, EnableMoveAttack first scores each member of the boss's own camp, adds that
 * count to every opponent score, and fills the agro, near and low-hp records. The best record
 * becomes the boss's move-and-skill state.
 */
using UnityEngine;

public class AIStatePhaseFindAttackChallBoss : AIStatePhaseFindAttack {

	ChallengeMonsterBossAI challbossAi;
	/// <summary>
	/// When false, AttackFindTarget skips all pattern logic and runs the inherited search.
	/// </summary>
	bool IsUsingSkillPattern;
	/// <summary>
	/// Castable-tile count found for one member of the boss's own camp. EnableMoveAttack resets it
	/// to 0 before each use, and FindEnableTargetInCampAtSkill adds it to every opponent count.
	/// </summary>
	int ourCmpLockOnCount;

	public AIStatePhaseFindAttackChallBoss (int skillid, int agroval, bool IsPattern, Camp OpponentCamp, bool usePortal) : base (skillid, agroval, OpponentCamp, usePortal) {
		IsUsingSkillPattern = IsPattern;
	}

	public override void InitController (AIStatePhaseController ctrl) {
		base.InitController (ctrl);
	}
	
	public override void SetState (AIStatePhaseInterface state) {
	}
	
	public override bool IsExecuted () { 
		return base.IsExecuted ();
	}


	/// <summary>
	/// Selects the skill at skillIdx and picks the origin tile: the stored original position when
	/// it equals the current tile, otherwise the current tile.
	/// </summary>
	void InitData () {
		owner = ai.owner;
		owner.skills.SelectSkill (skillIdx);
		executeSkill = owner.skills.currentSkill;

		orgCharacterTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) ? owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute (CharactersAI getAi) {
		IsActed = false;
		ai = getAi;
		// The pattern path and EnableMoveAttack call challbossAi directly, so this state expects
		// the AI passed in to be a ChallengeMonsterBossAI.
		challbossAi = getAi as ChallengeMonsterBossAI;
		InitData ();

		GameMap currentGameMap = GameStage.currentMap;
		BetterList<TilePoint> currentTilePointList = AIManager.instance.enableTileBuffer;
		
		if (AttackFindTarget (this.targetCamp, currentGameMap, currentTilePointList)) {
			IsActed = true;
		}
	}

	protected override bool AttackFindTarget (Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist) {

		if (IsUsingSkillPattern == false)
			return base.AttackFindTarget (opponentteam, map, tilelist);

		// Saves the boss's tile because EnableMoveAttack moves it onto each candidate tile.
		// RollBackAssetTile after the loop restores it.
		challbossAi.BackUpAssetTile ();

		// The row is read once before scanning, so every candidate is looked up on this row using
		// the buffer entry's ptA and ptB.
		int currentLineYIndex = owner.assets.tile.indexY;
		challbossAi.DecisionUsingSkillFromPattern ();
		skillIdx = owner.skills.currentSkillIndex;
		executeSkill = challbossAi.takeSkill;

		SetGatherTargetsInCamp (opponentteam, orgCharacterTile);

		// Index -1 is a sentinel pass. If no record has a lock-on yet, the index is reset to the
		// last tile and the next phase skill is tried, so the buffer is rescanned once per phase;
		// if a record has a lock-on, the loop ends. Example: 3 tiles and no hit give indices 2, 1,
		// 0, -1; the index then resets to 2 with the next skill, and tile 2 is processed in that
		// same pass.
		for (int tileindex = tilelist.size - 1; tileindex >= - 1; tileindex--) {

			if (tileindex < 0 && agroTargetData.lockOnCount <= 0 && nearTargetData.lockOnCount <= 0 && lowHpTargetData.lockOnCount <= 0) {
				tileindex = tilelist.size - 1;
				challbossAi.NextPhaseSetSkillIdx ();
				// With no next phase skill available, the pattern index is reset and scanning
				// stops with empty records, which leaves FindUsingSkillNextPattern below as the
				// fallback.
				if (challbossAi.IsEnableNextPhaseSkillIndex () == false) {
					challbossAi.SetSkillIndexPattern ();
					break;
				}

				challbossAi.DecisionUsingSkillFromPattern ();
				skillIdx = owner.skills.currentSkillIndex;
				executeSkill = challbossAi.takeSkill;
			} else if (tileindex < 0) {
				break;
			}
		
			GameMapTile currentTile = map.GetMapTileOnTheMap (currentLineYIndex, tilelist [tileindex].ptA, tilelist [tileindex].ptB);
			if (challbossAi.IsSkipTile (currentTile))
				continue;

			// The boss's origin tile skips the IsEnableToMove check; any other tile must pass it
			// before being scored.
			if (orgCharacterTile.IsEqualTile (currentTile)) {
				if (EnableMoveAttack (currentTile, IsUsePortal) == false)
					continue;
			} else {
				if (currentTile.IsEnableToMove () == false) 
					continue;
				if (EnableMoveAttack (currentTile, IsUsePortal) == false) 
					continue;
			}	
		}

		challbossAi.RollBackAssetTile ();

		// Records are consulted in fixed order: agro, near, low hp. The first with a positive
		// lockOnCount supplies the move tile, target and skill index.
		if (agroTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx);
			return true;
		} else if (nearTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx);
			return true;
		} else if (lowHpTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx);
			return true;
		} else {
			// With no lock-on at all, the pattern's skills from skillFirstIndex to skillLastIndex
			// are searched, and that result decides whether the state counts as acted.
			if (challbossAi.FindUsingSkillNextPattern (challbossAi.skillFirstIndex, challbossAi.skillLastIndex))
				return true;
		}


		return false;
	}
	
	protected override bool EnableMoveAttack (GameMapTile casterTile, bool IsUsedPortal) {

		// Rejects an inactive, uncastable or ally-targeted skill before the boss is moved onto
		// casterTile.
		if (executeSkill.IsActive () == false || executeSkill.IsCastable () == false || executeSkill.IsTargetTypeAlly () == true)
			return false;
		
		ai.ChangeAssetTile (casterTile);
		
		
		AIStateTypeData aiStateType = challbossAi.aiStateType;
		// The AsWantAll attack type uses the inherited scoring instead of the ally-weighted passes
		// below.
		if (aiStateType.whoAttackType == WhoAttackType.AsWantAll) 
			return base.EnableMoveAttack (casterTile, IsUsedPortal);
		
		byte wcharMovingRange = this.owner.stats.movingRange;
		// Holds owner.camp, the boss's own camp. Each member is tested with isEqualTeam true,
		// which only stores its castable-tile count in ourCmpLockOnCount.
		Camp opponentCamp = owner.camp;

		// For each castable own-camp member, the opponent lists are scored with that member's
		// count added and without nearest-tile search. The first pass that locks on ends the
		// method.
		foreach (Character opponent in opponentCamp) {
			ourCmpLockOnCount = 0;
			if (FindEnableTargetInCampAtSkill (opponent, casterTile, wcharMovingRange, true, AttackPrioritySelect.None) == false) 
				continue;
			
			
			if (AttackTargetCamp (casterTile, wcharMovingRange, false))
				return true;
		}
		
		// The last pass adds no own-camp count and allows nearest-tile search toward opponents
		// that cannot be hit.
		ourCmpLockOnCount = 0;
		//최종적으로 가까운 곳으로 이동
		if (AttackTargetCamp (casterTile, wcharMovingRange, true))
			return true;
		
		
		return false;
	}

	/// <summary>
	/// Tries the agro, near-distance and low-hp lists filled by SetGatherTargetsInCamp in that
	/// order, and stops at the first list holding a castable opponent.
	/// </summary>
	bool AttackTargetCamp (GameMapTile casterTile, byte maxMoveRange, bool IsFindNearTile) {
		
		AIManager aiManager = AIManager.instance;
		
		BetterList<Character> targetAgroMembers = aiManager.targetAgroMembers;
		
		if (FindTargetInCamp (targetAgroMembers, casterTile, true, IsFindNearTile, AttackPrioritySelect.Agro)) {
			return true;
		}
		
		BetterList<Character> targetNearDisMembers = aiManager.targetNearDisMembers;
		if (FindTargetInCamp (targetNearDisMembers, casterTile, true, IsFindNearTile, AttackPrioritySelect.Near)) {
			return true;
		}
		
		BetterList<Character> targetLowHpMembers = aiManager.targetLowHpMembers;
		if (FindTargetInCamp (targetLowHpMembers, casterTile, true, IsFindNearTile, AttackPrioritySelect.Hp)) {
			return true;
		}
		
		return false;
	}


	/// <summary>
	/// Every member is scored, even after a hit. The nearest-tile search runs for an uncastable
	/// member only while no earlier member was castable and IsFindNearTile is set.
	/// </summary>
	protected override bool FindTargetInCamp (BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect attackPriority) {
		byte wcharMovingRange = this.owner.stats.movingRange;
		bool IsCastFindPath = false;
		foreach (Character opponent in camplist)
		{
			if (FindEnableTargetInCampAtSkill (opponent, casterTile, wcharMovingRange, false, attackPriority))
				IsCastFindPath = true;
				
			if (IsCastFindPath) {
				continue;
			} else if (IsFindNearTile) {
				ai.FindNearestTileNoMoreMoveTile (casterTile, opponent.assets.tile, IsUsePortal);
			}
		}

		if (IsCastFindPath)
			return true;
		
		return false;
	}

	protected override bool FindEnableTargetInCampAtSkill (Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType) {

		GameMapTile targetMapTile = target.assets.tile;

		challbossAi.LookAssetTarget (targetMapTile);

		if (executeSkill.IsCastableTo (owner, casterTile, targetMapTile) == false) {
			return false;
		}

		if (isEqualTeam) {
			// Own-camp pass: only the count is stored, using the boss AI's collector, and no
			// record is touched.
			ourCmpLockOnCount = challbossAi.CollectCastableTilesBySkillTarget(casterTile, target, executeSkill, owner.camp.campType);
			return true;
		}
		// Example: 2 castable tiles against this opponent plus 3 stored for an own-camp member
		// give 5, which the chosen record compares as its lock-on count.
		int branchLockOnCount = ai.CollectCastableTilesBySkillTarget (casterTile, target, executeSkill, owner.camp.campType) + ourCmpLockOnCount;
		
		switch (findTargetType) {
		case AttackPrioritySelect.Agro:
			FindTargetPriority (ref agroTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		case AttackPrioritySelect.Near:
			FindTargetPriority (ref nearTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		case AttackPrioritySelect.Hp:
			FindTargetPriority (ref lowHpTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		}
		return true;
	}
}
