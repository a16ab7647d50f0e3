using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expedition window: one page per ExpeditionTabType, picked with the tab buttons. Only the page of
/// the current tab is open. The list shows one row per expedition slot; a reward the server gives
/// opens the reward window in its place.
/// </summary>
public class ExpeditionGUI : WindowGUI
{
	[SerializeField]
	private WindowGUI[] _uiExpeditionGUI = new WindowGUI[(int)ExpeditionTabType.Max];
	[SerializeField]
	private UIButton[] uiTabButtons = new UIButton[(int)ExpeditionTabType.Max];
	[SerializeField]
	private UIButton uiExitButton;
	[SerializeField]
	private GameObject uiExpeditionListParent;
	[SerializeField]
	private ExpeditionStartGUI uiExpeditionStart;

	private List<ExpeditionListItem> _listItems = new List<ExpeditionListItem>();

	private ExpeditionTabType _currentTab = ExpeditionTabType.ExpeditionList;

	/// <summary>
	/// The pages, indexed by ExpeditionTabType.
	/// </summary>
	public WindowGUI[] uiExpeditionGUI { get { return _uiExpeditionGUI; } }
	public ExpeditionTabType currentTab { get { return _currentTab; } }

	// Heard while the window is closed too: an expedition restarted from the reward window opens the
	// window again through its start.
	protected override void Awake()
	{
		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
	}

	protected override void OnEnable()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonPressed;
		}
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;

		OnClickTab(_currentTab);
		UpdateExpeditionList();
	}

	protected override void OnDisable()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick -= OnTabButtonPressed;
		}
		if (uiExitButton != null)
			UIEventListener.Get(uiExitButton.gameObject).onClick -= OnExitButtonPressed;
	}

	public void OnClickTab(ExpeditionTabType tab)
	{
		_currentTab = tab;

		for (int i = 0; i < _uiExpeditionGUI.Length; ++i)
		{
			if (_uiExpeditionGUI[i] == null)
				continue;

			if (i == (int)tab)
				_uiExpeditionGUI[i].OpenWindow();
			else
				_uiExpeditionGUI[i].CloseWindow();
		}
	}

	/// <summary>
	/// Leaves the expedition for the main lobby.
	/// </summary>
	public void OnClickExit()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	private void UpdateExpeditionList()
	{
		List<ExpeditionInfo> expeditions = ExpeditionManager.instance.expeditionContainer;
		for (int i = 0; i < expeditions.Count; ++i)
		{
			if (_listItems.Count <= i)
			{
				WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				ExpeditionListItem prefab = widget.expeditionListItem;
				ExpeditionListItem item = Instantiate(prefab) as ExpeditionListItem;
				UtilFunc.SetTransform(item.gameObject, uiExpeditionListParent.transform, prefab.transform);
				_listItems.Add(item);
			}
			_listItems[i].UpdateDisplay(expeditions[i]);
		}
	}

	/// <summary>
	/// The reward of an expedition is shown in the reward window, read while its slot still holds
	/// the expedition; a started one plays its start over the list; other changes refresh the list.
	/// </summary>
	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		if (expeditionEvent != ExpeditionEvent.Reward)
		{
			if (expeditionEvent == ExpeditionEvent.Start)
				uiExpeditionStart.ShowStart((byte)param);
			UpdateExpeditionList();
			return;
		}

		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ExpedetionReward);
		ExpeditionRewardGUI rewardGUI = GUIManager.instance.GetWindow(WindowType.ExpedetionReward) as ExpeditionRewardGUI;
		rewardGUI.OpenWindow();
		rewardGUI.SetReward();
	}

	private void OnTabButtonPressed(GameObject go)
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null && uiTabButtons[i].gameObject == go)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				OnClickTab((ExpeditionTabType)i);
				return;
			}
		}
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		OnClickExit();
	}
}
