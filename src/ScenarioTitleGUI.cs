/*
 * Fills the episode label every time the window opens, before the base open runs. The text depends
 * on the stage's dialog event type. DungeonStart shows the episode name, HeroGet shows the name of
 * the obtained hero, and anything else shows nothing. An empty text hides the label.
 */
using UnityEngine;
using System.Text;

public class ScenarioTitleGUI : WindowGUI 
{
	[SerializeField] private UILabel uiEpisode;

	#region Open Window With Parameter
	public override bool OpenWindow()
	{
		SetEpisode();
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}
	#endregion
	
	#region SetEpisode
	private void SetEpisode()
	{
		string episodeText = string.Empty;

		// With no GameStage, the event type is treated as None and the label is hidden.
		GameDialogEventType curDialogEventType = GameStage.instance != null ?
			GameStage.instance.dialogEventType : GameDialogEventType.None;

		if(curDialogEventType == GameDialogEventType.None)
		{
			episodeText = string.Empty;
		}
		else if (curDialogEventType == GameDialogEventType.DungeonStart) // DungeonStart
		{
			DungeonData dungeonData = DungeonManager.instance.curDungeon;
			if (dungeonData == null)
			{
				episodeText = string.Empty;
			}
			else
			{
				episodeText = string.Format(StringTableManager.GetString(UIText.DialogEpisoding), dungeonData.epiName);
			}
		}
		else if (curDialogEventType == GameDialogEventType.HeroGet) 
		{
			// 有多種模式：有劇情的，有友情贊助商送英雄的之類
			if(DungeonManager.instance.curRegion.regionType == RegionTable.Type.EVENT)
			{
				FirstRewardData firstRewadData = FirstRewardDataManager.GetData(DungeonManager.instance.curDungeonId);
				if(firstRewadData != null)
				{
					if(firstRewadData.resourceType == RewardYieldType.CREATURE)
					{
						CreatureData creatureData = CreatureDataManager.GetData(firstRewadData.id);
						episodeText = string.Format(StringTableManager.GetString(UIText.DialogHeroGeting), creatureData.name);
					}
				}
			}
			else
			{
				// normal
				DungeonClientReward _dungeonClientReward = LordUserManager.instance.dungeonClientReward;
				if (_dungeonClientReward == null)
				{
					episodeText = string.Empty;
				}
				else
				{
					// The special case in GetEpicName is tried first. After that, the first
					// obtained gene whose data exists is used. For example, if the first gene is
					// missing and the second is found, the second gene's creature name is shown.
					episodeText = GetEpicName();

					if (string.IsNullOrEmpty(episodeText) == true)
					{
						for (int i = 0; i < _dungeonClientReward.optainGenes.Count; ++i)
						{
							GeneData geneTemp = GeneDataManager.instance.GetGeneData(_dungeonClientReward.optainGenes[i].geneID);
							if (geneTemp == null)
							{
								episodeText = string.Empty;
								continue;
							}
							CreatureData creatureData = CreatureDataManager.GetData(geneTemp.geneID);
							if (creatureData == null)
							{
								episodeText = string.Empty;
							}
							else
							{
								episodeText = string.Format(StringTableManager.GetString(UIText.DialogHeroGeting), creatureData.name);
							}

							// 第一次拿到必定為第一隻英雄
							break;
						}
					}
				}
			}
		}

		if (string.IsNullOrEmpty(episodeText) == true)
		{
			uiEpisode.gameObject.SetActive(false);
		}
		else
		{
			uiEpisode.gameObject.SetActive(true);
			uiEpisode.text = episodeText;
		}
	}

	
	/// <summary>
	/// Only one fixed dungeon id produces text, using one fixed creature record. Every other
	/// dungeon returns an empty string.
	/// </summary>
	private string GetEpicName()
	{
		if (DungeonManager.instance.curDungeonId == 1052736)
		{
			CreatureData creatureDataTemp = CreatureDataManager.GetData(1179681);
			if (creatureDataTemp == null)
			{
				return string.Empty;
			}

			return string.Format(StringTableManager.GetString(UIText.DialogHeroGeting), creatureDataTemp.name);
		}
		return string.Empty;
	}

	#endregion
}
