/*
 * Records which sub scenarios have been read and whether their reward was taken, as a list of
 * entries with an ID and a reward byte. A reward of 0 means the reward was not taken, and any
 * other value means it was. Entries come from the server story list or from a read response, and a
 * repeated ID is ignored. IsEnterSubScnenario decides whether a scenario is available by checking
 * that the player owns the costumes and creatures it requires.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubScenarioClearManager
{
	private class SubScenarioClear
	{
		public int subSceneID;

		public byte reward;

		private SubScenarioClear()
		{
		}

		public SubScenarioClear(int subSceneID, byte reward)
		{
			this.subSceneID = subSceneID;
			this.reward = reward;
		}
	}

	private List<SubScenarioClear> subScenarioList = new List<SubScenarioClear>();

	private static readonly SubScenarioClearManager _instance = new SubScenarioClearManager();

	public static SubScenarioClearManager instance
	{
		get
		{
			return _instance;
		}
	}

	public void Clear()
	{
		subScenarioList.Clear();
	}

	private SubScenarioClear GetSubScenarioClear(int subScenarioID)
	{
		foreach (SubScenarioClear subScenario in subScenarioList)
		{
			if (subScenario.subSceneID == subScenarioID)
			{
				return subScenario;
			}
		}
		return null;
	}

	public bool IsSubScenarioClear(int subScenarioID)
	{
		if (GetSubScenarioClear(subScenarioID) != null)
		{
			return true;
		}
		return false;
	}

	public void AddSubScenarioClear(int subScenarioID, byte reward = 0)
	{
		// If an entry already exists, its first reward value is kept, so a later call with reward
		// 1 does not update it.
		if (!IsSubScenarioClear(subScenarioID))
		{
			SubScenarioClear item = new SubScenarioClear(subScenarioID, reward);
			subScenarioList.Add(item);
		}
	}

	public bool IsSubScenarioGetReward(int subScenarioID)
	{
		if (IsSubScenarioClear(subScenarioID))
		{
			SubScenarioClear subScenarioClear = GetSubScenarioClear(subScenarioID);
			if (subScenarioClear.reward == 0)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public void SubScenarioRewardGet(int subScenarioID)
	{
		if (IsSubScenarioClear(subScenarioID))
		{
			// Marks the reward as taken, and does nothing for an ID that has not been read.
			SubScenarioClear subScenarioClear = GetSubScenarioClear(subScenarioID);
			subScenarioClear.reward = 1;
		}
	}

	public bool IsNewSubScenario(SubSceneData subData)
	{
		if (IsEnterSubScnenario(subData))
		{
			// New means available but with its reward not taken, which includes scenarios not yet
			// read.
			if (IsSubScenarioGetReward(subData.subsceneId))
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public bool IsEnterSubScnenario(SubSceneData subData)
	{
		// Up to four requirements are checked, and invalid IDs are skipped, so a scenario with no
		// requirements is always available.
		for (int i = 0; i < 4; i++)
		{
			int dataIdAtIndex = SubSceneDataManager.GetDataIdAtIndex(subData, i);
			if (!Global.IsInvalidValue(dataIdAtIndex))
			{
				if (SubSceneDataManager.isCostume(subData, i) == SubSceneItemType.Costume)
				{
					// Costume IDs are converted from decimal to hex before lookup. Creatures match
					// on any owned form of the same creature.
					InventoryCostumeData item = InventoryCostumeManager.instance.GetItem(DataFunc.ConvertDecToHex(dataIdAtIndex));
					if (item == null)
					{
						return false;
					}
				}
				else
				{
					InventoryCreatureData itemAsSameCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(dataIdAtIndex);
					if (itemAsSameCreature == null)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	public bool IsGetSubScenarioReward(SubSceneData subData)
	{
		// True only for a scenario that has been read and whose reward has not been taken.
		if (!instance.IsSubScenarioClear(subData.subsceneId))
		{
			return false;
		}
		if (instance.IsSubScenarioGetReward(subData.subsceneId))
		{
			return false;
		}
		return true;
	}

	public void ReadStoryResponse(int dungeonID, byte reward = 0)
	{
		AddSubScenarioClear(dungeonID, reward);
	}

	public void VerifyStoryListData(ReadSubStoryInfo info)
	{
		byte reward = 0;
		// The server's received flag is stored as reward 1, and is 0 otherwise.
		if (info.recv_reward)
		{
			reward = 1;
		}
		AddSubScenarioClear(info.ss_code, reward);
	}
}
