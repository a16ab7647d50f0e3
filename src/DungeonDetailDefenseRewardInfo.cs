/*
 * Collects the distinct stage counts of the DefenseReward rows for the current dungeon, sorts
 * them, and shows one pooled element per stage at cellHeight steps. OpenWindow pushes the close
 * handler onto InputController's popup stack and refreshes the list; CloseWindow removes that
 * handler so the back key does not reach a closed window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward list of the defense dungeon detail: one DefenseRewardElement per reward step of the
/// current dungeon, in stage order. The detail window shows it, and it opens on its own as the
/// reward info popup, which its close button and the back key close.
/// </summary>
public class DungeonDetailDefenseRewardInfo : WindowGUI
{
	[SerializeField] private UIScrollView uiScrollView = null;
	[SerializeField] private Transform uiListParent = null;
	[SerializeField] private float cellHeight = 90f;
	[SerializeField] private UIButton uiCloseButton = null;

	private List<DefenseRewardElement> rewardElements = new List<DefenseRewardElement>();

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		// The back key then calls OnCloseButtonPressed.
		InputController.instance.PushPopup(OnCloseButtonPressed);
		UpdateDisplay();
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		return base.CloseWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	public void UpdateDisplay()
	{
		int dungeonId = DungeonManager.instance.curDungeonId;

		List<int> stages = new List<int>();
		DefenseReward[] rewards = DefenseRewardManager.instance.data;
		for (int i = 0; i < rewards.Length; ++i)
		{
			// Several rows can share one stage count, so each count is kept once: rows with 10, 5,
			// 10 give [5, 10] after sorting.
			if (rewards[i] != null && rewards[i].dgId == dungeonId && stages.Contains(rewards[i].stageCount) == false)
				stages.Add(rewards[i].stageCount);
		}
		stages.Sort();

		for (int i = 0; i < stages.Count; ++i)
		{
			DefenseRewardElement element = GetElement(i);
			// Null when the prefab is missing; the remaining stages are not shown.
			if (element == null)
				break;

			element.gameObject.SetActive(true);
			// With cellHeight 90, index 2 sits at y = -180.
			element.transform.localPosition = new Vector3(0f, -cellHeight * i, 0f);
			element.UpdateDisplay(stages[i]);
		}

		// Elements left from a longer list are hidden.
		for (int i = stages.Count; i < rewardElements.Count; ++i)
			rewardElements[i].gameObject.SetActive(false);

		if (uiScrollView != null)
			uiScrollView.ResetPosition();
	}

	private DefenseRewardElement GetElement(int index)
	{
		if (index < rewardElements.Count)
			return rewardElements[index];

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (prefabs == null || prefabs.defenseRewardElement == null)
			return null;

		// Falls back to this object when no list parent is set.
		Transform parent = (uiListParent != null) ? uiListParent : transform;
		DefenseRewardElement element = Instantiate(prefabs.defenseRewardElement) as DefenseRewardElement;
		UtilFunc.SetTransform(element.gameObject, parent, prefabs.defenseRewardElement.transform);
		rewardElements.Add(element);
		return element;
	}
}
