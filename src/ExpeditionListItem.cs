using UnityEngine;

/// <summary>
/// One expedition slot of the expedition list (widget prefab): the reward button of a finished
/// expedition asks the server for its reward; an idle slot steps through the expedition regions and
/// hands the slot and the chosen region to the organizer it opens.
/// </summary>
public class ExpeditionListItem : MonoBehaviour
{
	[SerializeField]
	private UIButton uiRewardButton;
	[SerializeField]
	private UIButton uiRegionButton;
	[SerializeField]
	private UILabel uiRegionName;
	[SerializeField]
	private UIButton uiStartButton;

	private ExpeditionInfo _expedition = null;
	private int _regionIndex = 0;

	private int regionId { get { return ExpeditionRewardManager.GetDataAtIndex(_regionIndex).regionId; } }

	private void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButtonPressed;
		UIEventListener.Get(uiRegionButton.gameObject).onClick += OnRegionButtonPressed;
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButtonPressed;
	}

	public void UpdateDisplay(ExpeditionInfo expedition)
	{
		_expedition = expedition;
		uiRewardButton.gameObject.SetActive(expedition.status == ExpeditionStatus.Finish);
		uiRegionButton.gameObject.SetActive(expedition.status == ExpeditionStatus.None);
		uiStartButton.gameObject.SetActive(expedition.status == ExpeditionStatus.None);
		uiRegionName.text = RegionDataManager.GetData(regionId).regionName;
	}

	private void OnRewardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRewardExpedition(_expedition.expeditionID, false);
	}

	private void OnRegionButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		_regionIndex = (_regionIndex + 1) % ExpeditionRewardManager.instance.data.Length;
		uiRegionName.text = RegionDataManager.GetData(regionId).regionName;
	}

	private void OnStartButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ExpedetionOrganizer);
		ExpeditionOrganizerGUI organizer = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer) as ExpeditionOrganizerGUI;
		organizer.ShowOrganizer((byte)ExpeditionManager.instance.expeditionContainer.IndexOf(_expedition), regionId);
	}
}
