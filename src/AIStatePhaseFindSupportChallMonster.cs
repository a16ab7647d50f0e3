/*
 * Support phase for a challenge monster AI whose current targetCharacter always passes the need
 * test. That character, together with Boss-tagged allies, fills the list tried first during the
 * scan. The target's tile becomes the destination, and when no support cast is found Execute moves
 * to the scanned tile closest to it. Candidates are ranked by the base comparison.
 */
using UnityEngine;

public class AIStatePhaseFindSupportChallMonster : AIStatePhaseFindSupport
{
	/// <summary>
	/// Set in InitData by casting ai. Gathering and the need test read it without a null check, so
	/// Execute requires a ChallengeMonsterAI.
	/// </summary>
	protected ChallengeMonsterAI challAi;
	GameMapTile nearTile = null;
	GameMapTile destTile = null;
	int nearDestDistnace = int.MaxValue;
	
	public AIStatePhaseFindSupportChallMonster(int skillIdx, bool useportal)
	: base(skillIdx, useportal)
	{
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
		IsActed = false;
		challAi = ai as ChallengeMonsterAI;
		nearTile = null;
		destTile = null;
		nearDestDistnace = int.MaxValue;
		orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ?  owner.orgPositionTile : owner.assets.tile;
	}
	
	public override void Execute(CharactersAI getAi)
	{
		ai = getAi;
		InitData();
		
		Camp stage_campAlliance = owner.camp;
		GameMap stage = GameStage.currentMap;
		BetterList<TilePoint> tileList = AIManager.instance.enableTileBuffer;
		if(SupportFindTarget(stage_campAlliance, stage, tileList))
		{
			IsActed = true;
		}
		else
		{
			// Fallback move toward the challenge target with no target and skill index -1. It is
			// skipped when the nearest tile is where the owner already stands.
			if(nearTile != null && nearTile.IsEqualTile(owner.assets.tile) == false)
			{
				ai.SetMoveTileSkillAIState(nearTile, null, -1);
				IsActed = true;
			}
		}
	}
	
	/// <summary>
	/// Only castability and ally targeting are required. Whether any member needs the skill is left
	/// to the per-tile checks, and isSelfTarget is not set here.
	/// </summary>
	protected override bool IsEnableToUseSupportSkill()
	{
		owner.skills.SelectSkill(supportskillIdx);
		executeSkill = owner.skills.currentSkill;
		supportType = executeSkill.GetSupportSkill();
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
	/// Tracks the first scanned tile at the smallest straight distance to destTile. Does nothing
	/// while no destination is set.
	/// </summary>
	protected override void FindNearTile(GameMapTile tempTile)
	{
		if(destTile == null)
		{
			return;
		}
		int distnace = destTile.GetDistance(tempTile, false);
		if(distnace < nearDestDistnace)
		{
			nearDestDistnace = distnace;
			nearTile = tempTile;
		}
	}
	
	protected override void SetGatherTargetsInCamp(Camp ourCamp, GameMapTile currentTile)
	{
		BetterList<Character> nearDistanceTargetMembers = AIManager.instance.targetNearDisMembers;
		BetterList<Character> conditionMembers = AIManager.instance.targetAgroMembers;
		
		nearDistanceTargetMembers.Clear();
		conditionMembers.Clear();
		
		int orgNearDis = int.MaxValue;
		GameMapTileWithDistance pathFindDistance;
		GameMapTile orgTile = currentTile;
		// If this is null or the character is skipped, destTile stays null and no fallback move
		// happens.
		Character challTarget = challAi.targetCharacter;
		// Fixed cap of six, ignoring IsOnlyOneSupportSkill.
		int targetMemberCount = 6;

		foreach(var ourchar in ourCamp)
		{
			if(ai.IsSkipOpponent(ourchar) == true)
			{
				continue;
			}
			if(challTarget != null && challTarget == ourchar)
			{
				destTile = challTarget.assets.tile;
				conditionMembers.Add(ourchar);
			}
			if(ourchar.gametag.IsEqualTagName("Boss") == true)
			{
				conditionMembers.Add(ourchar);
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
		
		// Fallback by straight tile distance when no ally has a path.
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
	
	protected override bool IsUseSupportSkillState(Character targetMember, Skill ownerSkill)
	{
		// The challenge target counts as needing support regardless of HP, MP or effects.
		if(challAi.targetCharacter == targetMember)
		{
			return true;
		}
		switch(supportType)
		{
			case SupportType.Heal:
			{
				float hprate = (float)targetMember.stats.hp / (float)targetMember.stats.maxHp;
				if(hprate > 0.7f)
				{
					return false;
				}
			}
			break;		
			case SupportType.RecoveryMp:
			{
				float mprate = (float)targetMember.stats.mp / (float)targetMember.stats.maxMp;
				if(mprate > 0.7f)
				{
					return false;
				}
			}
			break;
			case SupportType.RemoveDebuff:
			{
				if(targetMember.effects.HasStatusEffect(StatusEffectType.Debuff) == false)
				{
					return false;
				}
			}
			break;
			case SupportType.None:
			case SupportType.Other:
			{
				if(targetMember.effects.HasEqualBuffEffectId(ownerSkill) == true)
				{
					return false;
				}
			}
			break;
		}
		return true;
	}
}
