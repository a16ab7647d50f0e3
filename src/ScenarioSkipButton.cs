/*
 * A skip button for scenario scenes. Awake sets its caption from the string table. OpenWindow and
 * CloseWindow only toggle its own GameObject, and each press plays a touch sound and raises
 * OnSkipSceneEvent.
 */
using UnityEngine;

public class ScenarioSkipButton : MonoBehaviour
{
	public delegate void OnSkipSceneHandler();

	public event OnSkipSceneHandler OnSkipSceneEvent;

	[SerializeField]
	private UILabel skipLabel;

	private void Awake()
	{
		skipLabel.text = StringTableManager.GetString(UIText.DungeonSkip);
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	void Start()
	{
	}

	private void OnDestroy()
	{
	}

	public void OpenWindow()
	{
		// Hiding the button does not unsubscribe any listeners, so they stay attached across
		// OpenWindow and CloseWindow.
		gameObject.SetActive(true);
	}

	public void CloseWindow()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Nothing in this class hooks this method to an input. It is public so that a caller can
	/// invoke it.
	/// </summary>
	public void OnSkipSceneButtonPressed()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnSkipSceneEvent != null)
		{
			OnSkipSceneEvent();
		}
	}
}
