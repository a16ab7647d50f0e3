using UnityEngine;

/// <summary>
/// One sub-scene entry of the sub scenario list (widget prefab): its button reads the episode, or
/// takes its reward once read, which its reward mark shows.
/// </summary>
public class SubSceneElement : MonoBehaviour
{
	[SerializeField]
	private UIButton uiButton;
	[SerializeField]
	private GameObject uiRewardMark;

	private SubSceneData _subSceneData = null;

	private void Awake()
	{
		UIEventListener.Get(uiButton.gameObject).onClick += OnButtonPressed;
	}

	public void UpdateDisplay(SubSceneData subSceneData)
	{
		_subSceneData = subSceneData;
		gameObject.SetActive(true);
		uiRewardMark.SetActive(SubScenarioClearManager.instance.IsGetSubScenarioReward(subSceneData));
	}

	private void OnButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (SubScenarioClearManager.instance.IsGetSubScenarioReward(_subSceneData))
			NetworkManager.instance.SendRecvRewardSubStory(_subSceneData.subsceneId);
		else
			NetworkManager.instance.SendReadSubStory(_subSceneData.subsceneId);
	}
}
