/*
 * Awake hooks completion events from the lord panel and from every member panel, and level events
 * from the member panels; OnDestroy removes the same handlers. ReadyReward must run before
 * UpdateReward, because it fills playingMembers and memberSlots, which UpdateReward then counts
 * into remainCount. Each completion event lowers that count, and isRewardCompleted makes sure the
 * next step is requested only once for each ReadyReward. A level event updates the portrait icon
 * at the slot that memberSlots maps the creature's instance id to.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team part of the dungeon result: the lord's gold and EXP and each member's EXP gauge.
/// ReadyReward sets them to the values before the reward; UpdateReward plays the gains, and when
/// every counter has finished the reward chain goes on with DungeonResultRewardType.DungeonReward.
/// </summary>
public class DungeonResultAttackTeamGUI : MonoBehaviour
{
	#region Variable_Member

	[SerializeField] private DungeonResultLordEXP uiLordEXP = null;
	[SerializeField] private DungeonResultMemberEXP[] uiMemberEXPs = new DungeonResultMemberEXP[0];
	[SerializeField] private PortraitIconAsPlayerInven[] uiMemberIcons = new PortraitIconAsPlayerInven[0];

	private List<DungeonResultMemberEXP> playingMembers = new List<DungeonResultMemberEXP>();
	/// <summary>
	/// Maps a creature instance id to its slot index, so that a level event from a member panel
	/// updates the icon at the same index.
	/// </summary>
	private Dictionary<long, int> memberSlots = new Dictionary<long, int>();
	/// <summary>
	/// Number of completion events still awaited. UpdateReward sets it and OnCompleteGetReward
	/// counts it down.
	/// </summary>
	private int remainCount = 0;
	/// <summary>
	/// Stops a second CompleteReward call from raising the next step again. ReadyReward clears it.
	/// </summary>
	private bool isRewardCompleted = false;

	#endregion // Variable_Member

	#region MonoBehaviour

	private void Awake()
	{
		if (uiLordEXP != null)
			uiLordEXP.OnCompleteGetRewardEvent += OnCompleteGetReward;

		for (int i = 0; i < uiMemberEXPs.Length; ++i)
		{
			if (uiMemberEXPs[i] == null)
				continue;

			uiMemberEXPs[i].OnCompleteGetRewardEvent += OnCompleteGetReward;
			uiMemberEXPs[i].OnAddLevelEvent += OnAddLevel;
		}
	}

	private void OnDestroy()
	{
		if (uiLordEXP != null)
			uiLordEXP.OnCompleteGetRewardEvent -= OnCompleteGetReward;

		for (int i = 0; i < uiMemberEXPs.Length; ++i)
		{
			if (uiMemberEXPs[i] == null)
				continue;

			uiMemberEXPs[i].OnCompleteGetRewardEvent -= OnCompleteGetReward;
			uiMemberEXPs[i].OnAddLevelEvent -= OnAddLevel;
		}
	}

	#endregion // MonoBehaviour

	#region Public

	/// <summary>
	/// Shows the lord and the played team's members as they were before the reward.
	/// </summary>
	public void ReadyReward()
	{
		isRewardCompleted = false;
		playingMembers.Clear();
		memberSlots.Clear();

		if (uiLordEXP != null)
			uiLordEXP.ReadyReward();

		TeamManager teamManager = TeamManager.GetCurrentStageTeamManager();
		if (teamManager == null)
			teamManager = AttackTeamManager.instance;

		List<RewardCreatureStatus> rewardStatus = LordUserManager.instance.dungeonServerReward.rewardCreatureStatusContainer;
		int teamIndex = teamManager.playedTeamIndex;

		for (int i = 0; i < uiMemberEXPs.Length; ++i)
		{
			InventoryCreatureData member = null;
			// Slots past the team size get no member, so their panel and their icon are hidden.
			if (i < teamManager.maxTeamMemberCount)
				member = InventoryCreatureManager.instance.GetItem(teamManager.GetMember(teamIndex, i));

			bool hasMember = (member != null);
			if (uiMemberEXPs[i] != null)
				uiMemberEXPs[i].gameObject.SetActive(hasMember);
			if (i < uiMemberIcons.Length && uiMemberIcons[i] != null)
				uiMemberIcons[i].gameObject.SetActive(hasMember);

			if (hasMember == false || uiMemberEXPs[i] == null)
				continue;

			// The status is null when the server reward has no entry for this creature, and Init
			// receives it as it is.
			RewardCreatureStatus status = rewardStatus.Find(e => e.instanceID == member.instanceId);
			uiMemberEXPs[i].Init(status, member);
			playingMembers.Add(uiMemberEXPs[i]);
			memberSlots[member.instanceId] = i;

			if (i < uiMemberIcons.Length && uiMemberIcons[i] != null)
			{
				uiMemberIcons[i].UpdateDisplay(member);
				// Shows the level before the reward: a level-12 creature with rewardLevel 2 shows
				// 10. Without a status, it shows the current level.
				uiMemberIcons[i].UpdateDisplayAtLevel(status != null ? member.level - status.rewardLevel : member.level);
			}
		}
	}

	/// <summary>
	/// Plays the lord's and the members' gains.
	/// </summary>
	public void UpdateReward()
	{
		// One for each playing member plus one for the lord panel: three members and a lord give
		// 4, so four completion events end the step.
		remainCount = playingMembers.Count + (uiLordEXP != null ? 1 : 0);
		// With nothing to play, no completion event would arrive, so the step completes at once.
		if (remainCount <= 0)
		{
			CompleteReward();
			return;
		}

		if (uiLordEXP != null)
			uiLordEXP.UpdateReward();

		for (int i = 0; i < playingMembers.Count; ++i)
			playingMembers[i].UpdateGetReward();
	}

	#endregion // Public

	#region Event

	private void OnCompleteGetReward()
	{
		--remainCount;
		if (remainCount <= 0)
			CompleteReward();
	}

	private void OnAddLevel(long instanceID, int level)
	{
		int slot;
		// Ignores events for creatures that the last ReadyReward did not place.
		if (memberSlots.TryGetValue(instanceID, out slot) && slot < uiMemberIcons.Length && uiMemberIcons[slot] != null)
			uiMemberIcons[slot].UpdateDisplayAtLevel(level);
	}

	private void CompleteReward()
	{
		if (isRewardCompleted)
			return;

		isRewardCompleted = true;
		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.DungeonReward);
	}

	#endregion // Event
}
