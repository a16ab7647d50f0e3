/*
 * Chooses an attack for a monster whose main goal is a camp of map objects. SetGatherTargetsInCamp
 * puts the nearest reachable member of that camp with a matching tag into the shared agro list.
 * Into the near list it puts up to six opponents whose path to that object is shorter than the
 * monster's own. When no object qualifies, it falls back to the inherited gathering.
 * EnableMoveAttack then scores the object first, with nearest-tile search, and those opponents
 * second. FindTargetPriority keeps the first object candidate and ranks opponents by the longest
 * path from the monster's origin.
 */
using UnityEngine;


public class AIStatePhaseFindAttackDefenseMonster : AIStatePhaseFindAttack
{
    /// <summary>
    /// Camp of objects to reach. SetGatherTargetsInCamp searches it before the opponent camp.
    /// </summary>
    protected Camp mainTargetCamp;
    /// <summary>
    /// The constructor always overwrites this default. A null or empty tag turns the tag filter
    /// off.
    /// </summary>
    protected string tagTaget = "MapObject";
    public AIStatePhaseFindAttackDefenseMonster (int skillid, int agroval, Camp OpponentCamp, Camp mapObjectCamp, bool useportal, string tag) : base (skillid, agroval, OpponentCamp, useportal) {
        mainTargetCamp = mapObjectCamp;
        tagTaget = tag;
    }

    void InitData () {
        owner = ai.owner;
        // No skill is selected here; the skill already current on the owner is scored.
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

        // Shared AIManager buffers: the agro list receives the chosen object and the near list
        // receives opponents close to it. EnableMoveAttack reads them afterwards, so gathering
        // must run first.
        BetterList<Character> nearDistanceFortress = AIManager.instance.targetAgroMembers;
        BetterList<Character> playerNearDistance = AIManager.instance.targetNearDisMembers;

        nearDistanceFortress.Clear ();
        playerNearDistance.Clear ();

        Character targetfortress = null;
        int effectiveTotalDistance = int.MaxValue;
        int minHpFortress = int.MaxValue;
        GameMapTileWithDistance distred;

        GameMapTile currentOrgTile = currentTile;

        foreach (Character opponent in mainTargetCamp)
        {
            if (ai.IsSkipOpponent (opponent))
                continue;

			if(string.IsNullOrEmpty(tagTaget) == false && opponent.gametag.IsEqualTagName(tagTaget) == false)
				continue;

            distred = AIManager.instance.FindPathPortalWithDistance (currentOrgTile, opponent.assets.tile, owner, true, IsUsePortal);
            if (distred == null)
                continue;

            // A later member at an equal or shorter path distance replaces the earlier one, so the
            // list holds at most one object. Example: distances 8, 5, 5 leave the third member.
            if (effectiveTotalDistance >= distred.totalDistance) 
            {
                effectiveTotalDistance = distred.totalDistance;
                nearDistanceFortress.Clear ();
                targetfortress = opponent;
                nearDistanceFortress.Add (opponent);
            }
            else if (effectiveTotalDistance == distred.totalDistance) {
                if(minHpFortress >= opponent.stats.hp)
                {
                    nearDistanceFortress.Clear ();
                    targetfortress = null;
                    minHpFortress = opponent.stats.hp;
                    targetfortress = opponent;
                    nearDistanceFortress.Add (opponent);
                }
            }
        }

        // With no tagged, reachable object, the lists are cleared and the inherited gathering
        // fills them instead.
        if(nearDistanceFortress == null || nearDistanceFortress.size == 0) {
            targetfortress = null;
            nearDistanceFortress.Clear ();
            playerNearDistance.Clear ();
            base.SetGatherTargetsInCamp (opponentCamp, currentTile);
            return;
        }

        // totalmin is the monster's own path distance to the chosen object.
        int totalmin = effectiveTotalDistance;

        foreach (Character opponent in opponentCamp)
        {
            if (ai.IsSkipOpponent (opponent))
                continue;

            distred = AIManager.instance.FindPathPortalWithDistance (currentOrgTile, opponent.assets.tile, owner, true, IsUsePortal);
            if (distred == null)
                continue;

            // Keeps only opponents whose path to the object is shorter than the monster's.
            // Example: with the monster 10 away, an opponent 4 from the object is kept, while one
            // at 10 or 12 is skipped, as is one with no path.
            GameMapTileWithDistance fortressDistResult = AIManager.instance.FindPathPortalWithDistance (opponent.assets.tile, targetfortress.assets.tile, owner, true, IsUsePortal);

            if (fortressDistResult == null || totalmin <= fortressDistResult.totalDistance)
                continue;

            playerNearDistance.Add (opponent);

            // Caps the list at six. On the seventh entry the list is sorted by distance from the
            // monster's tile and the farthest entry is dropped.
            if (playerNearDistance.size > 6)
            {
                SortNearDistanceCamp (currentTile, ref playerNearDistance);
                playerNearDistance.RemoveAt (playerNearDistance.size - 1);
            }
        }


        // The final order is by distance to the object, which is the order FindTargetInCamp visits
        // the opponents.
        SortNearDistanceCamp (targetfortress.assets.tile, ref playerNearDistance);
    }

    protected override bool EnableMoveAttack (GameMapTile casterTile, bool IsUsePortal) {

        if (IsEnableAttackSkill () == false)
            return false;
        
        ai.ChangeAssetTile (casterTile);
        
        AIManager aiManager = AIManager.instance;
        
        BetterList<Character> targetAgroMembers = aiManager.targetAgroMembers;
        // The object is tried first, with nearest-tile search. Opponents near it come second,
        // without that search. The low-hp list is not consulted.
        if (FindTargetInCamp (targetAgroMembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Agro)) {
            return true;
        }
        
        BetterList<Character> targetNearDisMembers = aiManager.targetNearDisMembers;
        if (FindTargetInCamp (targetNearDisMembers, casterTile, IsUsePortal, false, AttackPrioritySelect.Near)) {
            return true;
        }
        
        return false;
    }

	protected override bool FindEnableTargetInCampAtSkill (Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType)
	{
		GameMapTile targetMapTile = target.assets.tile;
		
		ai.LookAssetTarget (targetMapTile);
		
		if (executeSkill.IsCastableTo (owner, casterTile, targetMapTile) == false) {
			return false;
		}
		
		if (isEqualTeam) {
			return true;
		} 
		// The collector is called with an extra true argument, and its result becomes the
		// candidate's lock-on count with no own-camp bonus added.
		int branchLockOnCount = ai.CollectCastableTilesBySkillTarget (casterTile, target, executeSkill, owner.camp.campType, true);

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

    /// <summary>
    /// orgPathDistance is the path length from the origin tile to the target. branchDistance is
    /// origin-to-cast-tile plus cast-tile-to-target distance. Job type and power flag are always
    /// None and false.
    /// </summary>
    protected override void FindTargetPriority (ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType) {
        
        GameMapTile targetMapTile = target.assets.tile;
        int orgPathDistance = this.orgCharacterTile.GetDistanceWithPath (targetMapTile);
        int branchDistance = casterTile.GetDistance (this.orgCharacterTile) + casterTile.GetDistance (targetMapTile);
        CompareJobType branchJobType = CompareJobType.None;
        bool branchIsPower = false;

        // Agro takes a candidate only while the record's lockOnCount is 0, so a held agro target
        // is never replaced by a later one.
        if (findTargetType == AttackPrioritySelect.Agro) {
            if (AiTargetData.lockOnCount == 0) {
                AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
            }
        }
        else if (findTargetType == AttackPrioritySelect.Hp || findTargetType == AttackPrioritySelect.Near) {
            // Near and Hp prefer a larger path distance from the origin, then a higher cmpCount,
            // then a larger branchDistance. Example: with a target held at path 6 and count 2, a
            // new one at path 6 with count 3 replaces it, and one at path 5 never does.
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
