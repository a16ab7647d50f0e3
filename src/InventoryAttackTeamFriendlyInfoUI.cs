using UnityEngine;

/// <summary>
/// Friendship marks of the attack team shown in the team inventory: a mark lights for each member
/// who has an intimacy partner in the same team.
/// </summary>
public class InventoryAttackTeamFriendlyInfoUI : MonoBehaviour
{
	public const int INTIMACY_PARTNER_COUNT = 3;

	[SerializeField]
	private SpriteOnOff[]	uiFriendlyMarks		= new SpriteOnOff[0];
	[SerializeField]
	private UILabel			uiFriendlyCount;

	private int				_friendlyCount		= 0;

	public int friendlyCount { get { return _friendlyCount; } }

	/// <summary>
	/// members holds every team's member instance ids one team after another; the team shown is the
	/// count ids from startIndex. Empty slots are -1.
	/// </summary>
	public void UpdateTeamMembersFriendly(long[] members, int startIndex, int count)
	{
		_friendlyCount = 0;

		for (int i = 0; i < count; ++i)
		{
			bool isFriendly = IsFriendlyInTeam(members, startIndex, count, startIndex + i);
			if (isFriendly)
				++_friendlyCount;

			if (i < uiFriendlyMarks.Length && uiFriendlyMarks[i] != null)
				uiFriendlyMarks[i].state = isFriendly ? ButtonState.On : ButtonState.Off;
		}

		for (int i = count; i < uiFriendlyMarks.Length; ++i)
		{
			if (uiFriendlyMarks[i] != null)
				uiFriendlyMarks[i].state = ButtonState.Off;
		}

		if (uiFriendlyCount != null)
			uiFriendlyCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), _friendlyCount);
	}

	private bool IsFriendlyInTeam(long[] members, int startIndex, int count, int memberIndex)
	{
		InventoryCreatureData member = GetMember(members, memberIndex);
		if (member == null)
			return false;

		for (int partner = 0; partner < INTIMACY_PARTNER_COUNT; ++partner)
		{
			int partnerID = IntimacyDataManager.GetCreatureIDAtIndex(member.dataId, partner);
			if (Global.IsInvalidValue(partnerID))
				continue;

			for (int i = startIndex; i < startIndex + count; ++i)
			{
				if (i == memberIndex)
					continue;

				InventoryCreatureData other = GetMember(members, i);
				if (other != null && GameRule.IsSameCreature(other.dataId, partnerID))
					return true;
			}
		}
		return false;
	}

	private InventoryCreatureData GetMember(long[] members, int index)
	{
		if (members == null || index < 0 || index >= members.Length)
			return null;

		if (Global.IsInvalidValue(members[index]))
			return null;

		return InventoryCreatureManager.instance.GetItem(members[index]);
	}
}
