/*
 * Keeps five attack teams of five members each as a flat 25-slot array of creature instance IDs,
 * where team t and slot s sit at index t * 5 + s. Changes are not written locally: every save
 * sends a full team array to the server through NetworkManager.SendSaveAttackTeam. The kind of
 * save is recorded in saveKind before sending, and is reported and cleared when the attack team
 * update event arrives. While visiting another lord, the played team index is read and written
 * through friendTeamIndex, so the player's own selection is left untouched.
 */
using UnityEngine;

public class AttackTeamManager : TeamManager
{
	private string[] teamName;

	private int friendTeamIndex;

	private AttackTeamSaveKind saveKind = AttackTeamSaveKind.None;

	private static readonly AttackTeamManager _instance = new AttackTeamManager();

	/// <summary>
	/// Counts the slots that isUseSlotMemeber reports as open, so with slots 0 to 2 open the result
	/// is 3. The setter ignores any assigned value.
	/// </summary>
	public override int maxSelectMemeberCount
	{
		get
		{
			int num = 0;
			for (int i = 0; i < maxTeamMemberCount; i++)
			{
				if (isUseSlotMemeber(i))
				{
					num++;
				}
			}
			return (num >= maxTeamMemberCount) ? maxTeamMemberCount : num;
		}
		set
		{
		}
	}

	public override int playedTeamIndex
	{
		// In visit mode this reads and writes friendTeamIndex, so browsing a friend's teams never
		// overwrites the player's own _playedTeamIndex.
		get
		{
			if (GUIManager.instance.visitMode != VisitMode.None)
			{
				return friendTeamIndex;
			}
			return _playedTeamIndex;
		}
		set
		{
			if (GUIManager.instance.visitMode == VisitMode.None)
			{
				_playedTeamIndex = value;
			}
			else
			{
				friendTeamIndex = value;
			}
		}
	}

	public static AttackTeamManager instance
	{
		get
		{
			return _instance;
		}
	}

	private AttackTeamManager()
	{
		maxTeamCount = 5;
		maxTeamMemberCount = 5;
		myMembers = new long[25];
		// Both fields refer to the same array, so a write through either one is seen by the other.
		members = myMembers;
		teamName = new string[5];
		Clear();
		// Subscribing here means every server confirmation of a team save runs OnEventAttackTeam
		// for the life of the singleton.
		EventGenerator.instance.OnUpdateAttackTeam += OnEventAttackTeam;
	}

	/// <summary>
	/// Checks only the five slots of one team, so teamIndex 2 scans indices 10 to 14.
	/// </summary>
	public bool HaveMemberAtTeam(int teamIndex, long instanceID)
	{
		for (int i = 0; i < 5; i++)
		{
			int num = teamIndex * 5 + i;
			if (members[num] == instanceID)
			{
				return true;
			}
		}
		return false;
	}

	public override void SetVisitMode(bool visitMode, long lordID = -1L)
	{
		base.SetVisitMode(visitMode, lordID);
		if (!visitMode)
		{
			// Leaving visit mode resets the friend's team index so the next visit starts at team
			// 0.
			friendTeamIndex = 0;
		}
	}

	public override void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
	{
		// An invalid attackTeamIndex falls back to the team currently played, and only the request
		// is sent here.
		int num = (!Global.IsInvalidValue(attackTeamIndex)) ? attackTeamIndex : instance.playedTeamIndex;
		saveKind = AttackTeamSaveKind.MemeberSave;
		NetworkManager.instance.SendSaveAttackTeam(num, newMembers);
	}

	public override void SetAttackTeamIndex(int index)
	{
		saveKind = AttackTeamSaveKind.AttackTeamIndexChange;
		// In visit mode only saveKind changes and nothing is sent, so the friend's lineup is never
		// saved under the player's account.
		if (GUIManager.instance.visitMode == VisitMode.None)
		{
			NetworkManager.instance.SendSaveAttackTeam(index, members);
		}
	}

	public override bool isUseSlotMemeber(int index)
	{
		if (Global.IsInvalidValue(index))
		{
			return false;
		}
		// Slot 0 is always usable, whatever the mode or progress.
		if (index == 0)
		{
			return true;
		}
		if (GUIManager.instance.visitMode != VisitMode.None)
		{
			// This reads members[index] directly, which is slot index of team 0 in the flat array.
			if (Global.IsValidValue(members[index]))
			{
				return true;
			}
			return false;
		}
		// Later slots unlock by dungeon progress, with slot 1 checking lock value 18 and slot 4
		// checking 21.
		if (GameRule.CanOpenMenuByDungeonClear((MenuLockType)(18 + (index - 1))))
		{
			return true;
		}
		return false;
	}

	public void SetTeamName(int index, string name)
	{
		if (index < teamName.Length)
		{
			teamName[index] = name;
		}
	}

	public string GetTeamName(int index)
	{
		if (teamName.Length <= index)
		{
			// An out-of-range index returns the string "-1" rather than null.
			return "-1";
		}
		return teamName[index];
	}

	private void OnEventAttackTeam()
	{
		// Member models are rebuilt only when none of these three windows is open.
		if (!GUIManager.instance.IsOpen(WindowType.DungeonInfoNormal) && !GUIManager.instance.IsOpen(WindowType.DungeonInfoGuildRaid) && !GUIManager.instance.IsOpen(WindowType.DefenseDetailInfoGUI))
		{
			GUIManager.instance.CreateAllMemeberModel();
		}
		EventGenerator.instance.UpdateAttackTeamSave(saveKind);
		// Resetting saveKind afterwards makes an update event that follows no local save report
		// None.
		saveKind = AttackTeamSaveKind.None;
	}

	public bool IsEquipCreature(int dataId)
	{
		long member = -1L;
		InventoryCreatureData item = null;
		for (int i = 0; i < 5; i++)
		{
			member = GetMember(playedTeamIndex, i);
			item = InventoryCreatureManager.instance.GetItem(member);
			if (item != null)
			{
				// The stored creature is reduced to its ID at level 1 before being compared with
				// dataId, so any form of the same creature counts as equipped.
				int creatureID = GameRule.GetCreatureID(item.dataId, 1);
				if (GameRule.IsSameCreature(creatureID, dataId))
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool SendForceSetMemberInTeam(int dataID)
	{
		int creatureID = dataID;
		InventoryCreatureData itemAsSameCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureID);
		if (itemAsSameCreature == null)
		{
			// With no matching creature owned, a running tutorial is restarted and nothing is
			// sent.
			if (TutorialManager.instance.tutorialEventObj != null)
			{
				TutorialManager.instance.InitTutorialManager(true);
			}
			Debug.LogError(" need yaong character ");
			return false;
		}
		long[] array = new long[25];
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				int num = i * 5 + j;
				array[num] = instance.GetMember(i, j);
			}
		}
		// The found creature replaces slot 1 of the played team, so with team 2 played it goes to
		// index 11, while the other 24 slots are sent unchanged.
		int num2 = 5 * instance.playedTeamIndex + 1;
		array[num2] = itemAsSameCreature.instanceId;
		NetworkManager.instance.SendSaveAttackTeam(instance.playedTeamIndex, array);
		return true;
	}
}
