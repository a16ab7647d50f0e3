/*
 * Tracks a dungeon run's client-side reward state. DungeonStart resets it and loads the server's
 * reward preview, CreatureReward runs for kills to score each monster once and play drop or box
 * effects, and FinalReward at the end totals gene rewards within the reached grade into
 * optainGenes. ClearReward runs at each start, so nothing carries over between runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A gene id with the total count earned; OptainGene keeps one entry per id.
/// </summary>
public class OptainGeneInfo
{
	public int geneID;
	public int count;
}

public class DungeonClientReward
{
	public bool winner;
	public bool giveUp;
	public GameLoseType loseType;

	public int dungeonRewardGold;
	public int dungeonRewardLordEXP;
	public int dungeonRewardHeroEXP;
	/// <summary>
	/// -1 marks no event coin; ClearReward sets the count to 0, while DungeonStart sets both to -1
	/// when the reward has no coin.
	/// </summary>
	public int eventCoinCode;
	public int eventCoinCount;

	public bool isHaveCoocooBox;
	public bool isPlayedCoocooBox;

	public List<OptainGeneInfo> optainGenes = new List<OptainGeneInfo>();

	public List<ScoreGradeReward> rewardPreviewList = new List<ScoreGradeReward>();
	/// <summary>
	/// Local instance ids of monsters already scored, so a repeated kill report is scored only
	/// once.
	/// </summary>
	public List<long> killedMonstersID = new List<long>();

	public void ClearReward()
	{
		winner = false;
		giveUp = false;

		optainGenes.Clear();
		killedMonstersID.Clear();

		rewardPreviewList.Clear();

		dungeonRewardGold = 0;
		dungeonRewardLordEXP = 0;
		dungeonRewardHeroEXP = 0;

		eventCoinCode = -1;
		eventCoinCount = 0;

		isHaveCoocooBox = false;
		isPlayedCoocooBox = false;
	}

	// 보상이 없는 플레이의 경우
	public void ReadyInfoOnRewardFail()
	{
		ClearReward();
	}

	public void DungeonStart(GameReward gameReward = null, bool isHaveRewardCoocooBox = false)
	{
		ClearReward();
		// The server-side reward and the score are reset too, so a run with no reward still starts
		// clean.
		LordUserManager.instance.dungeonServerReward.ClearReward();
		ScoreManager.instance.Clear();

		if (gameReward == null)
		{
			return;
		}

		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curDungeon.regionId);
		// PVP, DimensionBreak and Defense stages keep the cleared state and skip the preview.
		if (gameStageType == GameStageType.PVP || gameStageType == GameStageType.DimensionBreak)
		{
			return;
		}
		else if (gameStageType == GameStageType.Defense)
		{
			return;
		}

		dungeonRewardGold = gameReward.gold;
		dungeonRewardLordEXP = gameReward.lord_exp;
		dungeonRewardHeroEXP = gameReward.crs_exp;

		if (gameReward.event_coin != null && gameReward.event_coin.ecoin_code > 0 && gameReward.event_coin.ecoin_count > 0)
		{
			this.eventCoinCode = gameReward.event_coin.ecoin_code;
			this.eventCoinCount = gameReward.event_coin.ecoin_count;
		}
		else
		{
			this.eventCoinCode = -1;
			this.eventCoinCount = -1;
		}

		if (gameReward.rewards != null)
		{
			foreach (RewardObject rewardObject in gameReward.rewards)
			{
				// Preview order matters, because FinalReward only counts the first entries up to
				// the grade's reward count.
				ScoreGradeReward scoreGradeItem = new ScoreGradeReward(rewardObject);
				rewardPreviewList.Add(scoreGradeItem);
			}
		}

		isHaveCoocooBox = isHaveRewardCoocooBox;        
	}

	// 보물상자인지 판단하는 예외처리
	public void CreatureReward(Camp camp, Character character)
	{
		// No scoring or effects in PVP, DimensionBreak, or runs left by menu exit or mission
		// failure.
		if (GameStage.instance.stageType == GameStageType.PVP || 
			GameStage.instance.stageType == GameStageType.DimensionBreak ||
			GameStage.instance.currentBattleExitState == BattleReserveExitState.MenuExit ||
			GameStage.instance.currentBattleExitState == BattleReserveExitState.MissionFail)
		{
			return;
		}

		// 같은 편이면 체크 안 함
		if (GameStage.instance.playerCamp == camp)
		{
			return;
		}
		// 몬스터가 아니면 체크 안 함
		if (character.characterType != CharacterType.Monster)
		{
			return;
		}
		// 이미 체크되었는가
		for (int i = 0; i < killedMonstersID.Count; ++i)
		{
			if (killedMonstersID[i] == character.localInstanceID)
			{
				return;
			}
		}
		if (character.gametag.IsEqualTagName("NoCount"))
		{
			return;
		}

		// The kill bonus is scored by the damage type of the last hit, and the id is recorded so
		// the kill is not scored again.
		ScoreManager.instance.AddKillBonus(Converter.ToScoreType(character.stats.tdi.latestDamageAmountType));
		killedMonstersID.Add(character.localInstanceID);

		// 꾸꾸기 이벤트 보상인 경우 예외처리 (보물상자 연출)
		if (isHaveCoocooBox)
		{
			// The box effect plays at most once per run, on the first boss or box monster killed;
			// every kill in this mode skips the drop effects below.
			if (isPlayedCoocooBox)
			{
				return;
			}

			bool isBoss = false;
			ICharDataContainer charData = character.data;
			if (charData.characterType == CharacterType.Monster)
			{
				CreatureDataContainer creatureData = charData as CreatureDataContainer;
				if (creatureData != null && creatureData.mdata != null)
				{
					switch ((MonsterType)creatureData.mdata.boss)
					{
						case MonsterType.BossMonster:
						case MonsterType.CooBoxMonster:
							isBoss = true;
							break;
						default:
							break;
					}
				}
			}

			if (isBoss)
			{
				GameObject effectObject = EffectManager.PlayEffect(EffectId.CoocooDropBox, character.gameObject, true, true);
				CoocooBox coocooBoxPackage = effectObject.GetComponent<CoocooBox>();
				if (coocooBoxPackage != null)
				{
					// The box prefab's extra delay is handed to GameRule to lengthen the camera
					// turn.
					GameRule.instance.coocooBoxTurnChangingAdditionalTime = coocooBoxPackage.cameraTurnAdditionalDelayTime;
				}

				isPlayedCoocooBox = true;
			}

			return;
		}

		// 미션 실행 중이 아니면 드롭 연출을 하지 않는다.
		if (DungeonManager.instance.curDungeonMission == DungeonMissionType.NoneMission)
		{
			return;
		}

		foreach (ScoreGradeReward rewardPreview in rewardPreviewList)
		{
			if (rewardPreview.rewardType == RewardType.Gene)
			{
				CreatureDataContainer creatureDataContainer = character.data as CreatureDataContainer;
				string killedCharID = creatureDataContainer.data.creatureId.ToString("X");

				// A gene preview matches when its table id equals the id from
				// GetCreatureID(creatureId, 1) or the creature's original base id; the break means
				// only the first matching preview plays an effect.
				int killMonsterTableID = GameRule.GetCreatureID(creatureDataContainer.data.creatureId, 1);
				if (rewardPreview.rewardTableID != killMonsterTableID)
				{
					int killedMonsterRaceTableID = GameRule.instance.GetOriginalCreatureBaseTableID(creatureDataContainer.data.creatureId);
					if (rewardPreview.rewardTableID != killedMonsterRaceTableID)
					{
						continue;
					}
				}

				GameObject effectObject = EffectManager.PlayEffect(EffectId.DropCreature, character.gameObject, true, true);
				if (effectObject != null) {

					Transform dummyIcon = effectObject.transform.FindChild("ICONDummy");
					LootingIconGUI.CreateLootingIcon(character, dummyIcon, RewardType.Gene, rewardPreview.rewardCount, rewardPreview.rewardTableID);
				}

				break;
			}
		}
	}

	private void OptainGene(int geneID, int geneCount)
	{
		// Adds to an existing entry for the same id, otherwise appends a new one.
		foreach (OptainGeneInfo gene in optainGenes)
		{
			if (gene.geneID != geneID)
			{
				continue;
			}

			gene.count += geneCount;

			return;
		}

		OptainGeneInfo newGene = new OptainGeneInfo();
		newGene.geneID = geneID;
		newGene.count = geneCount;
		optainGenes.Add(newGene);
	}

	// 보상 확정 화면이 나왔을 때 개별 보상 데이터 최종 상태를 구성한다
	// (최종적으로 가져가는 보상량은 던전의 등급이 어떠냐에 따라 달라진다.)
	public void FinalReward(bool isWin)
	{
		winner = isWin;
		// A loss only records winner, leaving optainGenes as cleared at the start.
		if (!winner)
			return;

		// 실제 점수등급 밖으로 나간 건 반영 X
		int rewardCounter = 0;

		int realRewardCount = 0;

		if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
		{
			// The guild raid grade comes from the raid point total; other stages use the
			// ScoreManager grade.
			int gradeScore = BattleManager.instance.raidScoreManager.currentPoint;
			GuildRaidScoreGradeType gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(gradeScore);

			realRewardCount = ScoreManager.instance.GetRewardCount(gradeType);
		}
		else
		{
			realRewardCount = ScoreManager.instance.GetRewardCount(ScoreManager.instance.curGrade);
		}

		foreach (ScoreGradeReward rewardPreview in rewardPreviewList)
		{
			// The counter counts previews of every type, so non-gene entries still use up slots:
			// with a reward count of 2 and previews Gene, Gold, Gene, only the first gene is
			// added.
			++rewardCounter;
			if (rewardCounter > realRewardCount)
			{
				break;
			}

			if (rewardPreview.rewardType == RewardType.Gene)
			{
				OptainGene(rewardPreview.rewardTableID, rewardPreview.rewardCount);
			}
		}
	}
}
