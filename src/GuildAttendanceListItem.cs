using UnityEngine;

/// <summary>
/// One reward line of the guild attendance popup (widget prefab): the attendance count, its gold,
/// ruby and mana stone, and whether yesterday's attendance reached it.
/// </summary>
public class GuildAttendanceListItem : MonoBehaviour
{
	[SerializeField]
	UILabel			uiLabelCount = null;
	[SerializeField]
	UILabel			uiLabelGold = null;
	[SerializeField]
	UILabel			uiLabelCash = null;
	[SerializeField]
	UILabel			uiLabelManastone = null;
	[SerializeField]
	GameObject		uiReachedMark = null;

	public void SetData(GuildAttendanceData data, bool isReached)
	{
		uiLabelCount.text = data.guildAttendanceNo.ToString();
		uiLabelGold.text = data.attendanceGold.ToString();
		uiLabelCash.text = data.attendanceCash.ToString();
		uiLabelManastone.text = data.attendanceManastone.ToString();
		uiReachedMark.SetActive(isReached);
	}
}
