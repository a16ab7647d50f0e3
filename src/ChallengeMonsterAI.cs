/*
 * A monster AI that limits which skills it tries and how it moves, using the state-type record
 * given at construction. At game start it sets the skill index range from the skill sequence type.
 * To use a skill it tries a support phase, then an attack phase, and stops at the first that
 * executes. Movement is chosen by move type; two of those paths only pick a target character.
 */
using UnityEngine;

public class ChallengeMonsterAI : CharactersAI
{
	public ChallengeMonsterAI(Character owner, AIStateTypeData aistatetype) : base(owner)
	{
		this.aiStateType = aistatetype;
	}

	public AIStateTypeData aiStateType { get; private set; }
	public Character targetCharacter { get; private set; }

	public override void StartGame()
	{
		base.StartGame();
		FixSkillIndexStartGameByAction();
	}

	private void FixSkillIndexStartGameByAction()
	{
		switch(this.aiStateType.skillseqType)
		{
		case SpawnSkillSeqType.None:
		case SpawnSkillSeqType.SkillAll:
			{
				// Both cases span every active skill: with three active skills, first is 2 and
				// last is 0.
				skillFirstIndex = owner.activeSkillCount-1;
				skillLastIndex = 0;
			}
			break;

		case SpawnSkillSeqType.Skill0:
			{
				// Single-skill types set both ends of the range to one index, so only that skill
				// is considered.
				int skillIdx = 0;
				skillLastIndex = skillIdx;
				skillFirstIndex = skillIdx;
			}
			break;

		case SpawnSkillSeqType.Skill1:
			{
				int skillIdx = 1;
				skillLastIndex = skillIdx;
				skillFirstIndex = skillIdx;
			}
			break;

		case SpawnSkillSeqType.Skill2:
			{
				int skillIdx = 2;
				skillLastIndex = skillIdx;
				skillFirstIndex = skillIdx;
			}
			break;
		}
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		// Every type except SkillAll uses the challenge-monster support phase; SkillAll uses the
		// general one.
		if (this.aiStateType.skillseqType != SpawnSkillSeqType.SkillAll)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupportChallMonster(skillIdx, useportal));
			aiStatePhaseCtrl.Execute(this);
			if (aiStatePhaseCtrl.IsExecuted())
			{
				return true;
			}
		}
		else
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(skillIdx, useportal));
			aiStatePhaseCtrl.Execute(this);
			if (aiStatePhaseCtrl.IsExecuted())
			{
				return true;
			}
		}

		// Reached only when no support phase executed; it searches the opponent camp using
		// randagrorate.
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttack(skillIdx, randagrorate, owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
		{
			return true;
		}

		return false;
	}

	protected override void MoveEnableToTile()
	{
		// If the AI type forbids movement, no move phase runs and the mode is left unchanged.
		if(!IsMoveableByAIType())
		{
			return;
		}

		switch(this.aiStateType.moveType)
		{
		case SpawnMoveType.IgnoreSkillTile: MoveToItemTile();	break;
		case SpawnMoveType.IgnoreItem:		MoveToOccupyTile();	break;
		case SpawnMoveType.OnlyTarget:		MoveToTargetTile();	break;
		case SpawnMoveType.OnlyHasHealSkill:	MoveToTargetToUseHealSkill(); break;
		// None tries an occupy tile first, then an item tile, which runs only while the phase
		// action is Established0.
		case SpawnMoveType.None:{ MoveToOccupyTile();	MoveToItemTile();} break;
		}

		// A pending occupy-tile mode reverts to Battle after each move attempt.
		if(this.aistatemode == AIStateMode.MoveToOccupyTile)
		{
			this.aistatemode = AIStateMode.Battle;
		}
	}

	void MoveToOccupyTile()
	{
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
		aiStatePhaseCtrl.Execute(this);
		aiStatePhaseCtrl.IsExecuted();
	}

	void MoveToItemTile()
	{
		if(this.AIPhaseAction != PhaseAction.Established0)
		{
			return;
		}

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
		aiStatePhaseCtrl.Execute(this);
		aiStatePhaseCtrl.IsExecuted();
	}

	void MoveToTargetTile()
	{
		// A target is picked only once; with no break, the last living opponent in camp order that
		// carries the tag wins.
		if(this.targetCharacter == null)
		{
			Camp camp = GameStage.instance.opponentCamp;
			foreach(Character each in camp)
			{
				if(each.stats.IsDead())
				{
					continue;
				}
				if(each.gametag.IsEqualTagName(this.aiStateType.moveToTargetTag))
				{
					this.targetCharacter = each;	
				}
			}
		}
	}

	void MoveToTargetToUseHealSkill()
	{
		Camp camp = GameStage.instance.opponentCamp;
		int minDistance = int.MaxValue;
		GameMapTile it = owner.assets.tile;
		foreach(Character each in camp)
		{
			if(each == null)
			{
				continue;
			}
			if(each.stats.IsDead())
			{
				continue;
			}
			if(each == owner)
			{
				continue;
			}

			// Distance runs from the owner's tile to each candidate's origin tile; the strict
			// comparison keeps the earlier opponent on ties.
			int dstInt = it.GetDistance(each.orgPositionTile, false);
			if(minDistance > dstInt)
			{
				minDistance = dstInt;
				this.targetCharacter = each;
			}
		}
	}

	protected override bool ChageAIModeToFindOcuupyTile(Character finder)
	{
		// IgnoreSkillTile monsters never switch to seeking an occupy tile.
		if(this.aiStateType.moveType == SpawnMoveType.IgnoreSkillTile)
		{
			return false;
		}
		return base.ChageAIModeToFindOcuupyTile(finder);
	}
}
