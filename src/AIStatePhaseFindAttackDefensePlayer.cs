/*
 * Chooses an attack for a unit guarding a map object. When an object to defend is set,
 * SetGatherTargetsInCamp lists opponents within the dungeon's protect range of it as agro targets
 * and collects further opponents into the near list. When no object is set, or no opponent is in
 * range, the inherited gathering runs instead. EnableMoveAttack scores the agro, near and low-hp
 * lists in that order, with nearest-tile search only for the agro list. FindTargetPriority keeps
 * the first agro candidate and ranks the others by the longest path from the origin.
 */
using UnityEngine;

public class AIStatePhaseFindAttackDefensePlayer : AIStatePhaseFindAttack {

	/// <summary>
	/// The object being defended. Null makes SetGatherTargetsInCamp defer entirely to the inherited
	/// gathering.
	/// </summary>
	MapObject targetDefenseMapObject;

	public AIStatePhaseFindAttackDefensePlayer (int skillid, int agroval, Camp OpponetCamp, bool isUsePortal, MapObject mapObject) : base (skillid, agroval, OpponetCamp, isUsePortal)
	{
		targetDefenseMapObject = mapObject;
	}

	void InitData () {
		owner = ai.owner;
		executeSkill = owner.skills.currentSkill;
		orgCharacterTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) ? owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute (CharactersAI getAi) {
		IsActed = false;
		ai = getAi;

		InitData ();

		GameMap currentGameMap = GameStage.currentMap;
		BetterList<TilePoint> currentTilePointList = AIManager.instance.enableTileBuffer;
		
		if (AttackFindTarget (this.targetCamp, currentGameMap, currentTilePointList)) {
			IsActed = true;
		}
	}

	protected override void SetGatherTargetsInCamp (Camp opponentCamp, GameMapTile currentTile) {
		if (targetDefenseMapObject == null) {
			base.SetGatherTargetsInCamp (opponentCamp, currentTile);
			return;
		}
		BetterList<Character> nearTargetWithDefense = AIManager.instance.targetAgroMembers;
		BetterList<Character> lowHpTarget = AIManager.instance.targetLowHpMembers;
		BetterList<Character> nearTargetWithDistance = AIManager.instance.targetNearDisMembers;

		nearTargetWithDefense.Clear ();
		lowHpTarget.Clear ();
		nearTargetWithDistance.Clear ();

		Character targetCharacter = null;
		// Protect range from DungeonDefenseManager. An opponent whose path distance from the
		// object is greater than this is not an agro target.
		int nearTargetDefenseDistance = DungeonDefenseManager.instance.currentProtectRange;
		GameMapTileWithDistance distringToTarget;

		GameMapTile currentOrgTile = currentTile;
		GameMapTile targetDefenseMapTile = targetDefenseMapObject.assets.tile;
		foreach (Character opponent in opponentCamp)
		{
			if (ai.IsSkipOpponent (opponent))
				continue;
			
			distringToTarget = AIManager.instance.FindPathPortalWithDistance (targetDefenseMapTile, opponent.assets.tile, owner, false, IsUsePortal);
			if (distringToTarget == null)
				continue;
			
			// Example: with range 5, an opponent 5 path steps from the object is kept and one 6
			// away is skipped. targetCharacter ends as the last opponent kept.
			if (nearTargetDefenseDistance < distringToTarget.totalDistance)
				continue; 
			
			targetCharacter = opponent;
			nearTargetWithDefense.Add (opponent);
		}

		// With no opponent in range, all three lists are cleared and the inherited gathering fills
		// them.
		if (nearTargetWithDefense == null || nearTargetWithDefense.size == 0) {
			targetCharacter = null;
			nearTargetWithDefense.Clear ();
			lowHpTarget.Clear ();
			nearTargetWithDistance.Clear ();
			base.SetGatherTargetsInCamp (opponentCamp, currentTile);
			return;
		}

		int nearTargetTempDistance = int.MaxValue;
		foreach (Character opponent in opponentCamp)
		{		
			if (ai.IsSkipOpponent (opponent))
				continue;

			distringToTarget = AIManager.instance.FindPathPortalWithDistance (currentOrgTile, opponent.assets.tile, owner, false, IsUsePortal);
			if (distringToTarget == null)
				continue; 
			
			// Straight distance from the last kept agro target, not from the unit, decides
			// membership; the path result only filters out unreachable opponents.
			int defenseTargetDistance = targetCharacter.assets.tile.GetDistance (opponent.assets.tile);
				
			// An opponent is added only when it is at least as close as the previous addition, so
			// the added distances never increase. Example: distances 5, 3, 7, 3 add the first,
			// second and fourth opponents.
			if (nearTargetTempDistance < defenseTargetDistance) 
				continue; 

			nearTargetTempDistance = defenseTargetDistance;
			nearTargetWithDistance.Add (opponent);
				
			// Caps the list at six by sorting on distance from the unit's tile and dropping the
			// farthest entry.
			if (nearTargetWithDistance.size > 6) 
			{
				SortNearDistanceCamp (currentTile, ref nearTargetWithDistance);
				nearTargetWithDistance.RemoveAt (nearTargetWithDistance.size - 1);
			}
			
		}

		// Each new lowest or equal hp clears the low-hp list. An opponent is added only when both
		// the near and agro lists are empty.
		int minHpPlayer = int.MaxValue;
		foreach (Character opponent in nearTargetWithDistance)
		{		
			if (minHpPlayer < opponent.stats.hp) 
				continue; 
			minHpPlayer = opponent.stats.hp;
			
			lowHpTarget.Clear (); 
			
			if (nearTargetWithDistance.size != 0 ||  nearTargetWithDefense.size != 0) 
				continue; 
			
			lowHpTarget.Add (opponent);
			targetCharacter = opponent;
		}

		// Agro targets end ordered by distance from the defended object.
		SortNearDistanceCamp (targetDefenseMapTile, ref nearTargetWithDefense);
	}

	protected override bool EnableMoveAttack (GameMapTile casterTile, bool IsUsePortal) {

		if (IsEnableAttackSkill () == false)
			return false;
		
		ai.ChangeAssetTile (casterTile);
		
		AIManager aiManager = AIManager.instance;
		
		BetterList<Character> targetAgroMembers = aiManager.targetAgroMembers;
		// Only the agro list uses nearest-tile search. Near and low-hp candidates must be castable
		// from casterTile itself.
		if (FindTargetInCamp (targetAgroMembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Agro)) {
			return true;
		}
		
		BetterList<Character> targetNearDisMembers = aiManager.targetNearDisMembers;
		if (FindTargetInCamp (targetNearDisMembers, casterTile, IsUsePortal, false, AttackPrioritySelect.Near)) {
			return true;
		}
		
		BetterList<Character> targetLowHpMembers = aiManager.targetLowHpMembers;
		
		if (FindTargetInCamp (targetLowHpMembers, casterTile, IsUsePortal, false, AttackPrioritySelect.Hp)) {
			return true;
		}
		
		return false;
	}

    protected override void FindTargetPriority (ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType) {
        
        GameMapTile targetMapTile = target.assets.tile;
        int orgPathDistance = this.orgCharacterTile.GetDistanceWithPath (targetMapTile);
        int branchDistance = casterTile.GetDistance (this.orgCharacterTile) + casterTile.GetDistance (targetMapTile);
        CompareJobType branchJobType = CompareJobType.None;
        bool branchIsPower = false;

        // Agro takes only the first candidate, while the record's lockOnCount is 0. Every other
        // priority prefers the larger origin path distance, then the higher cmpCount, then the
        // larger branchDistance.
        if (findTargetType == AttackPrioritySelect.Agro) {
            if (AiTargetData.lockOnCount == 0) {
                AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
            }
        } else {
            if (AiTargetData.lockOnCount == 0) {
                AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
            } else if (orgPathDistance > AiTargetData.nearTargetDis) {
                AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
            } else if (orgPathDistance == AiTargetData.nearTargetDis) {
                if (cmpCount > AiTargetData.lockOnCount) {
                    AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
                } else if (cmpCount == AiTargetData.lockOnCount) { 
                    if (branchDistance > AiTargetData.orgTileToCastTileDis) {
                        AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
                    }
                }
            }
        } 
    }
}
