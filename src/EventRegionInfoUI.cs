using System;
using UnityEngine;

/// <summary>
/// The event notice of a region on the world map, region list, dungeon detail and pause screens:
/// the event's tooltip and its time. Hidden when the region has no event.
/// </summary>
public class EventRegionInfoUI : MonoBehaviour
{
	#region Variable_Member

	[SerializeField] private UILabel uiEventDesc = null;
	[SerializeField] private UILabel uiEventTime = null;

	/// <summary>
	/// Shown while the event runs; the time label then gives its end, otherwise its next start.
	/// </summary>
	[SerializeField] private GameObject uiOperatingGo = null;

	private int _regionID = -1;

	#endregion // Variable_Member

	#region Property

	public int regionID
	{
		get { return _regionID; }
	}

	#endregion // Property

	/// <summary>
	/// Shows the event that runs in the region now, or else the next one; hides itself when the
	/// region has none.
	/// </summary>
	public void SetEventRegion(int regionID)
	{
		_regionID = regionID;

		EventTimeLineType timeLineType;
		GameEventInfo eventInfo = EventManager.instance.GetNearEvent(regionID, out timeLineType);
		if (eventInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		bool isOperating = (timeLineType == EventTimeLineType.Operating);
		if (uiOperatingGo != null)
			uiOperatingGo.SetActive(isOperating);

		if (uiEventDesc != null)
			uiEventDesc.text = eventInfo.tooltip ?? string.Empty;

		if (uiEventTime != null)
		{
			DateTime start = isOperating ? eventInfo.startTime : eventInfo.nextStartTime;
			DateTime end = isOperating ? eventInfo.endTime : eventInfo.nextEndTime;
			uiEventTime.text = string.Format("{0:HH:mm} ~ {1:HH:mm}", start, end);
		}
	}
}
