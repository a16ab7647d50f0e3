using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward row of a result window: the score grade rewards of the lord's dungeon server reward,
/// one icon each, and the coocoo box reward, which lands on the first icon once its box has
/// opened. UpdateReward shows the rewards and hands on to the GetReward step.
/// </summary>
public class DungeonResultGetRewardGUI : MonoBehaviour
{
	#region variables
	[SerializeField]
	private GameObject uiIconParent = null;
	[SerializeField]
	private RewardIcon[] uiRewardIcons = new RewardIcon[0];
	#endregion variables

	#region private variable
	private List<RewardIcon> _rewardIcons = new List<RewardIcon>();
	private bool _isReady = false;
	#endregion private variable

	#region property
	/// <summary>
	/// The icon the coocoo box reward goes to; null when the row has no icon.
	/// </summary>
	public RewardIcon firstIcon
	{
		get
		{
			CreateIcons(1);
			return (_rewardIcons.Count > 0) ? _rewardIcons[0] : null;
		}
	}
	#endregion property

	#region public methods
	/// <summary>
	/// Shows the row with empty icons (isReady) or hides it until the rewards are shown.
	/// </summary>
	public void ReadyReward(bool isReady)
	{
		_isReady = isReady;
		gameObject.SetActive(isReady);

		for (int i = 0; i < _rewardIcons.Count; ++i)
		{
			if (_rewardIcons[i] != null)
				_rewardIcons[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows every score grade reward, then goes on to the GetReward step.
	/// </summary>
	public void UpdateReward()
	{
		if (_isReady == false)
			ReadyReward(true);

		List<ScoreGradeReward> rewards = GetScoreGradeRewards();
		// 첫 번째 아이콘은 쿠쿠 상자 보상 자리
		int offset = GetCoocooBoxReward() ? 1 : 0;

		CreateIcons(rewards.Count + offset);

		for (int i = 0; i < rewards.Count; ++i)
		{
			RewardIcon icon = _rewardIcons[i + offset];
			ShowReward(icon, rewards[i]);
			icon.gameObject.SetActive(true);
		}

		if (rewards.Count > 0)
			SoundManager.PlaySFX(UISoundType.Reward, gameObject);

		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.GetReward);
	}

	/// <summary>
	/// Whether this result gives a coocoo box reward.
	/// </summary>
	public bool GetCoocooBoxReward()
	{
		DungeonServerReward serverReward = LordUserManager.instance.dungeonServerReward;
		return (serverReward != null && serverReward.coocooBoxReward != null && serverReward.coocooBoxReward.rewardType != RewardType.None);
	}

	/// <summary>
	/// The box has opened over the first icon: the icon shows its reward.
	/// </summary>
	public void OnCoocooBoxIconSettle()
	{
		if (GetCoocooBoxReward() == false)
			return;

		RewardIcon icon = firstIcon;
		if (icon == null)
			return;

		ShowReward(icon, LordUserManager.instance.dungeonServerReward.coocooBoxReward);
		icon.gameObject.SetActive(true);
		icon.ShowIconWithEffect(EffectId.RewardIconEffectBig);
	}
	#endregion public methods

	#region private methods
	private List<ScoreGradeReward> GetScoreGradeRewards()
	{
		DungeonServerReward serverReward = LordUserManager.instance.dungeonServerReward;
		if (serverReward == null || serverReward.scoreGradeRewardContainer == null)
			return new List<ScoreGradeReward>();

		return serverReward.scoreGradeRewardContainer;
	}

	/// <summary>
	/// Uses the icons placed in the prefab first, then makes more from the reward icon prefab.
	/// </summary>
	private void CreateIcons(int count)
	{
		if (_rewardIcons.Count == 0 && uiRewardIcons != null)
		{
			for (int i = 0; i < uiRewardIcons.Length; ++i)
			{
				if (uiRewardIcons[i] != null)
					_rewardIcons.Add(uiRewardIcons[i]);
			}
		}

		if (_rewardIcons.Count >= count)
			return;

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (widgetGUIPrefabs == null || widgetGUIPrefabs.rewardIconPrefab == null)
			return;

		Transform parent = (uiIconParent != null) ? uiIconParent.transform : transform;
		RewardIcon prefab = widgetGUIPrefabs.rewardIconPrefab;
		while (_rewardIcons.Count < count)
		{
			RewardIcon icon = Instantiate(prefab) as RewardIcon;
			UtilFunc.SetTransform(icon.gameObject, parent, prefab.transform);
			icon.gameObject.SetActive(false);
			_rewardIcons.Add(icon);
		}
	}

	private void ShowReward(RewardIcon icon, ScoreGradeReward reward)
	{
		if (icon == null)
			return;

		if (reward == null)
		{
			icon.ShowIconEmpty();
			return;
		}

		switch (reward.rewardType)
		{
			case RewardType.Equipment:
				icon.ShowIconAsEquipment(reward.rewardTableID, true, reward.instanceID);
				break;
			case RewardType.Creature:
				icon.ShowIconAsCreatue(reward.rewardTableID, true, reward.instanceID);
				break;
			case RewardType.Monster:
				icon.ShowIconAsMonster(reward.rewardTableID, true, reward.instanceID, reward.rewardLevel);
				break;
			case RewardType.Item:
				icon.ShowIconAsItem(ItemManager.GetItem(reward.rewardTableID), reward.rewardCount, true, true);
				break;
			case RewardType.None:
				icon.ShowIconEmpty();
				break;
			default:
				icon.ShowIconAsCost(reward.rewardType, reward.rewardCount, true, true, true);
				break;
		}
	}
	#endregion private methods
}
