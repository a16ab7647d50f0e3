using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sub scenario menu opened from the main lobby: lists the episodes the lord may enter and
/// refreshes them when one is read or rewarded. Leaving it returns to the main lobby.
/// </summary>
public class SubScenarioMenuGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitle;
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private GameObject uiElementParent;

	private List<SubSceneElement> _elements = new List<SubSceneElement>();

	protected override void OnEnable()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		EventGenerator.instance.OnSubScenarioEvent += OnSubScenarioEvent;
	}

	protected override void OnDisable()
	{
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnSubScenarioEvent -= OnSubScenarioEvent;
	}

	/// <summary>
	/// Opens the menu with its texts refreshed.
	/// </summary>
	public void UpdateDisplay()
	{
		uiTitle.text = StringTableManager.GetString(UIText.SubScenarioProgress);
		UpdateElements();
		OpenWindow();
	}

	private void UpdateElements()
	{
		int count = 0;
		foreach (SubSceneData data in SubSceneDataManager.instance.data)
		{
			if (SubScenarioClearManager.instance.IsEnterSubScnenario(data) == false)
				continue;

			if (_elements.Count <= count)
			{
				WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				SubSceneElement prefab = widget.subSceneElementPrefab;
				SubSceneElement element = Instantiate(prefab) as SubSceneElement;
				UtilFunc.SetTransform(element.gameObject, uiElementParent.transform, prefab.transform);
				_elements.Add(element);
			}
			_elements[count++].UpdateDisplay(data);
		}

		for (int i = count; i < _elements.Count; ++i)
			_elements[i].gameObject.SetActive(false);
	}

	private void OnSubScenarioEvent(SubScenarioEvent subScenarioEvent, int subSceneID)
	{
		UpdateElements();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
