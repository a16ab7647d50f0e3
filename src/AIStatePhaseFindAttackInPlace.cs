/*
 * Chooses an attack without moving: every skill in a depth range is tried from the unit's origin
 * tile. Execute sets the AI and origin. AttackFindTarget then gathers agro, near and low-hp
 * candidates into shared AIManager lists. For each skill, EnableMovAttFindTile scores those lists
 * into three records through FindEnableTargetInCampAttSkills and CompareFindTargetStep. The first
 * record with a lock-on, in agro, near, low-hp order, becomes the AI's move-and-skill state. The
 * gathering, scoring and comparison steps are virtual.
 */
using UnityEngine;

public class AIStatePhaseFindAttackInPlace : AIStatePhaseState {

	protected Character owner;
	protected CharactersAI ai;
	protected Skill executeSkill;
	protected Camp targetCamp;
	/// <summary>
	/// Skill indices are scanned from firstDepth down to lastDepth inclusive. If firstDepth is
	/// below lastDepth, no skill is tried.
	/// </summary>
	protected int firstDepth;
	protected int lastDepth;
	/// <summary>
	/// Aggro threshold as a percentage, scaled by 0.01 in IsPowerfulAgroCharacter. A value of 0 or
	/// less turns agro targeting off.
	/// </summary>
	protected int randAgrorate;

	protected GameMapTile orgCharacterTile;

	/// <summary>
	/// Index of the skill being scored. CompareFindTargetStep saves it into a record so the winning
	/// record carries its skill.
	/// </summary>
	protected int skillIdx;
	
	/// <summary>
	/// One best-candidate record per priority. A lockOnCount above 0 marks a usable result.
	/// </summary>
	protected AISlectTargetWithSkill agroTargetData = new AISlectTargetWithSkill ();
	protected AISlectTargetWithSkill nearTargetData = new AISlectTargetWithSkill ();
	protected AISlectTargetWithSkill lowHpTargetData = new AISlectTargetWithSkill ();

	public AIStatePhaseFindAttackInPlace (int firstDp, int lastDp, int agroval, Camp OpponetCamp) {
		this.randAgrorate = agroval;
		this.firstDepth = firstDp;
		this.lastDepth = lastDp;
		this.targetCamp = OpponetCamp;
	}

	public override void InitController (AIStatePhaseController ctrl) {
		
		base.InitController (ctrl);
	}
	
	public override void SetState (AIStatePhaseInterface state) {
	}
	
	public override bool IsExecuted () { 
		return base.IsExecuted ();
	}

	void InitData () {
		owner = ai.owner;

		// The origin is the stored original position when it equals the current tile, otherwise
		// the current tile.
		orgCharacterTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) ? owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute (CharactersAI getAi) {
		IsActed = false;
		ai = getAi;

		InitData ();

		if (AttackFindTarget (this.targetCamp)) {
			IsActed = true;
		}
	}

	protected bool IsEnableAttackSkill () {
		if (executeSkill.IsActive () == false || executeSkill.IsCastable () == false || executeSkill.IsTargetTypeAlly () == true)
			return false;

		return true;
	}

	virtual protected bool AttackFindTarget (Camp opponentteam) {
		
		int currentLineYIndex = owner.assets.tile.indexY;
		GameMapTile selectedFirstTile = owner.orgPositionTile.IsEqualTile (owner.assets.tile) ? owner.orgPositionTile : owner.assets.tile;
		
		// Gathering runs once from the origin tile, before any skill is selected, so every skill
		// is scored against the same lists.
		SetGatherTargetsInCamp (opponentteam, selectedFirstTile);
		
		// The unit's tile is backed up because EnableMovAttFindTile moves it onto the cast tile.
		// RollBackAssetTile restores it after all skills are tried.
		ai.BackUpAssetTile ();

		// Only the origin tile is tested, without portals or nearest-tile search, and all skills
		// compete for the same records. Example: depths 3 to 1 select skills 3, 2 and 1.
		for (int skillidx = firstDepth; skillidx >= lastDepth; skillidx--)
		{
			skillIdx = skillidx;
			owner.skills.SelectSkill (skillidx);
			executeSkill = owner.skills.currentSkill;
			if (EnableMovAttFindTile (selectedFirstTile, false) == false) 
				continue;
		}
		
		ai.RollBackAssetTile ();
		
		if (agroTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx);
			return true;
		} else if (nearTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx);
			return true;
		} else if (lowHpTargetData.lockOnCount > 0) {
			ai.SetMoveTileSkillAIState (lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx);
			return true;
		}
		return false;
	}
	virtual protected void SetGatherTargetsInCamp (Camp opponentCamp, GameMapTile orgTile)
	{
		// These are shared AIManager buffers. Clearing them drops the results of any earlier
		// gathering, and EnableMovAttFindTile reads whatever this method leaves in them.
		BetterList<Character> randAgroMember = AIManager.instance.targetAgroMembers;
		BetterList<Character> lowHpTarget = AIManager.instance.targetLowHpMembers;
		BetterList<Character> nearTargetWithDistance = AIManager.instance.targetNearDisMembers;
		
		randAgroMember.Clear ();
		lowHpTarget.Clear ();
		nearTargetWithDistance.Clear ();
		
		int minAiCost = int.MaxValue;
		int minHpPlayer = int.MaxValue;
		int minDist = int.MaxValue;
		GameMapTileWithDistance distringMapProductNode = new GameMapTileWithDistance ();
		
		GameMapTile currentOrgTile = orgTile;
		foreach (Character opponent in opponentCamp)
		{
			if (ai.IsSkipOpponent (opponent))
				continue;

			// Path distance without portals. A null result marks the opponent unreachable: it can
			// still enter the agro and low-hp lists, but not the path-based near list.
			distringMapProductNode = AIManager.instance.FindPathPortalWithDistance (currentOrgTile, opponent.assets.tile, owner, false, false);
			
			if (IsPowerfulAgroCharacter (opponent, randAgrorate))
			{
				if (distringMapProductNode != null) {
					// A strictly closer agro candidate clears the list. On a tie, the list is
					// cleared when the candidate's hp is at or below the lowest hp among earlier
					// opponents, since minHpPlayer is updated only further down. The candidate is
					// then added while fewer than six are held.
					if (minDist > distringMapProductNode.totalDistance) {
						minDist =  distringMapProductNode.totalDistance;
						randAgroMember.Clear (); 
					} else if (minDist == distringMapProductNode.totalDistance) {
						if(minHpPlayer >= opponent.stats.hp)
						{
							randAgroMember.Clear (); 
						}
					}
				}
				if(randAgroMember.size < 6)
					randAgroMember.Add (opponent);
			}
			
			// A new lowest or equal hp clears the low-hp list. The opponent is kept only while the
			// near and agro lists are both empty.
			if(minHpPlayer >= opponent.stats.hp)
			{
				minHpPlayer = opponent.stats.hp;
				lowHpTarget.Clear ();
				if (nearTargetWithDistance.size == 0 && randAgroMember.size == 0) 
					lowHpTarget.Add (opponent);
			}
			
			if (distringMapProductNode == null)
				continue;
			
			// The near list never holds more than six. A new closest or tied opponent is added,
			// with the farthest dropped on overflow. Others are added while space remains; when
			// the list is full they are added, the list is sorted by distance from the origin, and
			// the farthest is dropped.
			if (minAiCost >= distringMapProductNode.totalDistance) {
				minAiCost = distringMapProductNode.totalDistance;
				nearTargetWithDistance.Add (opponent);
				if (nearTargetWithDistance.size > 6) {
					SortNearDistanceCamp (orgTile, ref nearTargetWithDistance);
					nearTargetWithDistance.RemoveAt (nearTargetWithDistance.size - 1);
				}
			} else if (nearTargetWithDistance.size < 6) {
				nearTargetWithDistance.Add (opponent);
			} else {
				nearTargetWithDistance.Add (opponent);
				SortNearDistanceCamp (orgTile, ref nearTargetWithDistance);
				nearTargetWithDistance.RemoveAt (nearTargetWithDistance.size - 1);
			}
		}


		// If no opponent was reachable by path, straight distance is used instead. minAiCost stays
		// at int.MaxValue in this loop, so every opponent not skipped is added, and the list is
		// trimmed to the six nearest.
		if (nearTargetWithDistance.size <= 0) {
			minAiCost = int.MaxValue;
			foreach (Character opponent in opponentCamp)
			{
				if (ai.IsSkipOpponent (opponent))
					continue;

				int distOrgTile = currentOrgTile.GetDistance (opponent.assets.tile);

				if (minAiCost <= distOrgTile)
					continue;

				nearTargetWithDistance.Add (opponent);

				if (nearTargetWithDistance.size > 6) {
					SortNearDistanceCamp (orgTile, ref nearTargetWithDistance);
					nearTargetWithDistance.RemoveAt (nearTargetWithDistance.size - 1);
				}
			}
		}

		// Candidates end sorted nearest-first from the origin.
		SortNearDistanceCamp (orgTile, ref nearTargetWithDistance);
	}
	/// <summary>
	/// Sorts ascending by GetDistance, called with false as its second argument, in place on the
	/// given list. An empty list is left as it is.
	/// </summary>
	protected void SortNearDistanceCamp (GameMapTile currentOrgTile, ref BetterList<Character> camp) {
		if (camp.size <= 0)
			return;
		camp.Sort (delegate(Character tA, Character tB) {
			int valA = currentOrgTile.GetDistance (tA.assets.tile, false);
			int valB = currentOrgTile.GetDistance (tB.assets.tile, false);
			return valA.CompareTo (valB);
		});
	}

	virtual protected bool EnableMovAttFindTile ( GameMapTile casterTile, bool IsUsePortal) {

		if (IsEnableAttackSkill () == false)
			return false;
		
		ai.ChangeAssetTile (casterTile);
		
		AIManager aiManager = AIManager.instance;
		
		BetterList<Character> targetAgroMembers = aiManager.targetAgroMembers;
		
		// IsUsePortal also serves as the nearest-tile flag. The three lists are tried in agro,
		// near, low-hp order until one yields a castable target.
		if (FindTargetInCamp (targetAgroMembers, casterTile, IsUsePortal, IsUsePortal, AttackPrioritySelect.Agro)) {
			return true;
		}
		
		BetterList<Character> targetNearDisMembers = aiManager.targetNearDisMembers;
		if (FindTargetInCamp (targetNearDisMembers, casterTile, IsUsePortal, IsUsePortal, AttackPrioritySelect.Near)) {
			return true;
		}
		
		BetterList<Character> targetLowHpMembers = aiManager.targetLowHpMembers;
		
		if (FindTargetInCamp (targetLowHpMembers, casterTile, IsUsePortal, IsUsePortal, AttackPrioritySelect.Hp)) {
			return true;
		}

		return false;
	}
     /// <summary>
     /// Each member is scored even after a hit. Before the first castable member, every uncastable
     /// one triggers FindNearestTileNoMoreMoveTile toward its tile.
     /// </summary>
     virtual protected bool FindTargetInCamp (BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect attackPriority) {
         byte wcharMovingRange = this.owner.stats.movingRange;
         bool IsCastFindPath = false;
         foreach (Character opponent in camplist) {
             if (FindEnableTargetInCampAttSkills (opponent, casterTile, wcharMovingRange, false, attackPriority))
                 IsCastFindPath = true;
                 
             if (IsCastFindPath) {
                 continue;
             } else {
                 ai.FindNearestTileNoMoreMoveTile (casterTile, opponent.assets.tile, IsUsePortal);
             }
         	
         }
         if (IsCastFindPath)
             return true;
         return false;
     }
	
	virtual protected bool FindEnableTargetInCampAttSkills (Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType) {

		GameMapTile targetMapTile = target.assets.tile;
		ai.LookAssetTarget (targetMapTile);
		
		if (executeSkill.IsCastableTo (owner, casterTile, targetMapTile) == false) {
			return false;
		}

		// Same-team checks only report castability and touch no record.
		if (isEqualTeam) {
			return true;
		}
		
		// The number of castable tiles against this target becomes cmpCount for the record that
		// findTargetType selects.
		int branchLockOnCount = ai.CollectCastableTilesBySkillTarget (casterTile, target, executeSkill, owner.camp.campType);

		switch (findTargetType) {
		case AttackPrioritySelect.Agro:
			CompareFindTargetStep (ref agroTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		case AttackPrioritySelect.Near:
			CompareFindTargetStep (ref nearTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		case AttackPrioritySelect.Hp:
			CompareFindTargetStep (ref lowHpTargetData, target, casterTile, branchLockOnCount, findTargetType);
			break;
		}

		return true;
	}

	/// <summary>
	/// Uses straight distance from the origin and prefers smaller values: first the nearest target,
	/// then the higher cmpCount, then the shorter origin-to-cast-tile-to-target total.
	/// </summary>
	virtual protected void CompareFindTargetStep (ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType) 
	{

		GameMapTile targetMapTile = target.assets.tile;
		
		int orgPathDistance = this.orgCharacterTile.GetDistance (targetMapTile);
		int branchDistance = casterTile.GetDistance (this.orgCharacterTile) + casterTile.GetDistance (targetMapTile);

		CompareJobType branchJobType = CompareJobType.None;
		bool branchIsPower = false;

        // Example: with a target held at distance 4 and count 2, a new target at distance 3
        // replaces it whatever its count. A new one at 4 with count 2 replaces it only if its
        // branchDistance is smaller.
        if (AiTargetData.lockOnCount == 0) {
            AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
        } else if (orgPathDistance < AiTargetData.nearTargetDis) {
            AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
        } else if (orgPathDistance == AiTargetData.nearTargetDis) {
            if (cmpCount > AiTargetData.lockOnCount) {
                AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
            } else if (cmpCount == AiTargetData.lockOnCount) { 
                if (branchDistance < AiTargetData.orgTileToCastTileDis) {
                    AiTargetData.SetupTargetAttackDataInfo (target, casterTile, findTargetType, branchJobType, cmpCount, orgPathDistance, branchDistance, branchIsPower, skillIdx);
                }
            }
        }
	}

	protected bool IsPowerfulAgroCharacter (Character target, int randAgrorate) {
		if (randAgrorate <= 0)
			return false;

		if (target.stats.aggro <= 0)
			return false;

		// Example: randAgrorate 250 gives a threshold of 2.5, so aggro 2 fails and aggro 3 passes.
		float agrorate = randAgrorate * 0.01f;

		if (target.stats.aggro >= agrorate)
			return true;

		return false;
	}
	
}
