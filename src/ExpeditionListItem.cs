using UnityEngine;

/// <summary>
/// One expedition slot of the expedition list (widget prefab): the reward button of a finished
/// expedition asks the server for its reward.
/// </summary>
public class ExpeditionListItem : MonoBehaviour
{
	[SerializeField]
	private UIButton uiRewardButton;

	private ExpeditionInfo _expedition = null;

	private void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButtonPressed;
	}

	public void UpdateDisplay(ExpeditionInfo expedition)
	{
		_expedition = expedition;
		uiRewardButton.gameObject.SetActive(expedition.status == ExpeditionStatus.Finish);
	}

	private void OnRewardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRewardExpedition(_expedition.expeditionID, false);
	}
}
