/*
 * Manages a single player team of four slots for dimension mode. A team is valid if it has at
 * least one member. It is playable unless a filled slot holds a creature whose dimension HP is
 * zero. New member ids are copied into the existing slot array rather than replacing it.
 */
using UnityEngine;

public class DimensionTeamManager : PVPTeamManager
{
	public override bool isValidTeamComposition
	{
		get
		{
			return GetMemberCount() >= 1;
		}
	}

	public bool isPlayableTeamComposition
	{
		get
		{
			int             i;
			InventoryCreatureData creatureData;

			for (i = 0; i < this.maxTeamMemberCount; i++)
			{
				creatureData = GetCreatureDataAt(i);
					
				if (creatureData == null)
					continue;

				// Only an HP of exactly 0 blocks play, and empty slots are skipped.
				if (creatureData.dimensionHp == 0)
				{
					return false;
				}
			}
			return true;
		}
	}

	protected override void Init()
	{ 
		maxTeamCount 	  = 1;
		maxTeamMemberCount= 4;
		this.myMembers    = new long[4] {0, 0, 0, 0};
		// Both fields refer to one array, so SetMembers writes show through either of them.
		this.members      = myMembers;
		this.Clear();
	}

	public override void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
	{
		if(SetMembers(newMembers))
		{
			// The success event is raised only when SetMembers accepts the input, which means
			// whenever newMembers is not null.
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.ChangeDimensionTeamSucceeded, ErrorCodes.SUCCESS);
		}
	}

	public bool SetMembers(long[] newMembers)
	{
		int index;
		int limitCount;

		if (newMembers == null)
			return false;

		// With 6 ids only the first 4 are copied, and with 2 ids slots 2 and 3 keep their old
		// values.
		limitCount = Mathf.Min(members.Length, newMembers.Length);

		for (index = 0; index < limitCount; index++)
			members[index] = newMembers[index];

		return true;
	}
	
	public InventoryCreatureData GetCreatureDataByCreatureId(long creatureId)
	{
		// The lookup searches the whole inventory, not just this team.
		return InventoryCreatureManager.instance.GetItem(creatureId);
	}
}
