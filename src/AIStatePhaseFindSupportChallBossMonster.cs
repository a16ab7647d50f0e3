/*
 * Support phase for a challenge boss AI that treats allies carrying the configured condition tag
 * as always needing support and as the top choice. Gathering also records a destination tile from
 * Boss-tagged or condition-tagged allies, and FindNearTile tracks the scanned tile closest to it.
 * When no support target is found, Execute moves toward that tile instead of casting. Skill
 * readiness checks only castability and ally targeting, leaving the per-ally need check to the
 * tile scan.
 */
using UnityEngine;

public class AIStatePhaseFindSupportChallBossMonster : AIStatePhaseFindSupport
{
	/// <summary>
	/// Set in InitData by casting ai. SetGatherTargetsInCamp reads it without a null check, so
	/// Execute requires a ChallengeMonsterBossAI.
	/// </summary>
	protected ChallengeMonsterBossAI challBossAi;
	/// <summary>
	/// Scanned tile nearest to destTile, used as the fallback move.
	/// </summary>
	GameMapTile nearTile = null;
	/// <summary>
	/// Tile of the last Boss-tagged or condition-tagged ally seen while gathering. While null, no
	/// fallback move is made.
	/// </summary>
	GameMapTile destTile = null;
	/// <summary>
	/// These fields are reset per Execute in InitData, so the nearest tile and distance do not carry
	/// over between turns.
	/// </summary>
	int nearDestDistnace = int.MaxValue; 
	
	/// <summary>
	/// Copied from the AI's conditionSkillTargetTag while gathering. The need check and the ranking
	/// read it.
	/// </summary>
	string condtionTag = string.Empty;
	
	public AIStatePhaseFindSupportChallBossMonster(int patternSkillIdx, bool useportal)
	: base(patternSkillIdx, useportal)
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
		IsActed = false;
		nearTile = null;
		destTile = null;
		nearDestDistnace = int.MaxValue;
		owner = ai.owner;
		challBossAi = ai as ChallengeMonsterBossAI;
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
			// With no support target, the AI heads for the tile nearest the destination, passing
			// no target and skill index -1. Nothing happens if it already stands there.
			if(nearTile != null && nearTile.IsEqualTile(owner.assets.tile) == false)
			{
				ai.SetMoveTileSkillAIState(nearTile, null, -1);
				IsActed = true;
			}
		}
	}
	
	/// <summary>
	/// Keeps the first scanned tile with the smallest straight distance to destTile. Strict
	/// less-than means later ties never replace it.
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
	
	protected override bool EnableMovSupportFindTile(GameMapTile casterTile)
	{
		return base.EnableMovSupportFindTile(casterTile);
	}
	
	/// <summary>
	/// Unlike the base, it does not require a nearby member needing the skill. isSelfTarget is not
	/// set here, and the need test is left to FindEnableTarget.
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
	/// The cap is fixed at six, ignoring IsOnlyOneSupportSkill. Condition members go into the
	/// shared agro list, which EnableMovSupportFindTile tries first. An ally both Boss-tagged and
	/// condition-tagged is added twice.
	/// </summary>
	protected override void SetGatherTargetsInCamp(Camp ourCamp, GameMapTile currentTile)
	{
		BetterList<Character> nearDistanceTargetMembers = AIManager.instance.targetNearDisMembers;
		BetterList<Character> conditionMembers = AIManager.instance.targetAgroMembers;
		
		nearDistanceTargetMembers.Clear();
		conditionMembers.Clear();
		
		int orgNearDis = int.MaxValue;
		GameMapTileWithDistance pathFindDistance;
		GameMapTile orgTile = currentTile;
		int targetMemberCount = 6;
		
		foreach(var ourchar in ourCamp)
		{
			if(ai.IsSkipOpponent(ourchar) == true)
			{
				continue;
			}
			if(ourchar.gametag.IsEqualTagName("Boss") == true)
			{
				destTile = ourchar.assets.tile;
				conditionMembers.Add(ourchar);
			}
			// Reread on every iteration. A null or empty tag skips this match.
			condtionTag = challBossAi.aiStateType.conditionSkillTargetTag;
			if(string.IsNullOrEmpty(condtionTag) == false)
			{
				if(ourchar.gametag.IsEqualTagName(condtionTag) == true)
				{
					destTile = ourchar.assets.tile;
					conditionMembers.Add(ourchar);
				}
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
		condtionTag = challBossAi.aiStateType.conditionSkillTargetTag;
	}
	
	/// <summary>
	/// A condition-tagged ally counts as needing support whatever its HP, MP or effects. Others get
	/// the same per-type tests as the base.
	/// </summary>
	protected override bool IsUseSupportSkillState(Character tergetmember, Skill ownerSkill)
	{
		if(tergetmember.gametag.IsEqualTagName(condtionTag) == true)
		{
			return true;
		}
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
	
	protected override void CompareFindTargetStep(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount)
	{
		GameMapTile target_tile = target.assets.tile;
		int aiToTargetDistance = orgCharacterTile.GetDistance(target_tile, false);
		int casterToTargetDistance = casterTile.GetDistance(orgCharacterTile, false) + casterTile.GetDistance(target_tile, false);
		int cHp = target.stats.hp;
		float cHpRate = (float)cHp / (float)target.stats.maxHp;
		
		// A condition-tagged target overwrites the stored choice outright, so among several the
		// last one compared is kept.
		if(target.gametag.IsEqualTagName(condtionTag) == true)
		{
			AiTargetData.SetupTargetSupportDataInfo(target, casterTile, cHpRate, cHp, cmpCount, aiToTargetDistance, casterToTargetDistance, supportskillIdx);
			return;
		}
		
		// The rest follows the base order: HP ratio, absolute HP, distance from the starting tile,
		// then cmpCount.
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
}
