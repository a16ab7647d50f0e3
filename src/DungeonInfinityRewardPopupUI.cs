/*
 * Shows a scrollable list of infinity dungeon rewards for the manager's current level type, with
 * uncleared stages first and cleared ones last. OpenWindow rebuilds two parallel lists,
 * rewardDatas and clearStates, before the base window opens. The scroll view is then initialised
 * with the row count and UpdateItemsAsDraggable, which it calls back to fill each row by index.
 * Both OpenWindow and the close button register OnCloseButtonPressed as the back action, and
 * CloseWindow removes it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonInfinityRewardPopupUI : WindowGUI
{
	[SerializeField] private UILabel uiPopupTitle = null;
	[SerializeField] private UIButton uiCloseButton = null;
	[SerializeField] private UIScrollView2 uiScrollParent = null;

	/// <summary>
	/// Parallel to clearStates: the entry at index i pairs with clearStates[i], so both lists must
	/// be added to, removed from and reordered together.
	/// </summary>
	List<InfinityDungeonReward> rewardDatas = new List<InfinityDungeonReward>();
	List<bool> clearStates = new List<bool>();

	protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.InfinityDungeonRewardPopupTitle);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		// When ResetPosition returns false, UpdateItemCallback is called so the rows are still
		// refreshed when the popup is shown again.
		bool isCompleteResetPosition = uiScrollParent.ResetPosition();
		if (isCompleteResetPosition == false)
			uiScrollParent.UpdateItemCallback();
	}

	protected override void OnDisable() { }

	protected override void Start() { }

	protected override void OnDestroy()
	{
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		UpdateDisplay(DungeonInfinityManager.instance.currentInfinityLevelType);
		InputController.instance.PushPopup(OnCloseButtonPressed, false);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		return base.CloseWindow();
	}

	void UpdateDisplay(DungeonInfinityLevelType levelType)
	{
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		int rewardCount = 0;
		// Both lists are cleared first because the popup is reused across opens and rebuilt each
		// time.
		rewardDatas.Clear();
		clearStates.Clear();
		foreach (InfinityDungeonReward rewardData in InfinityDungeonRewardManager.instance.data)
		{
			if (rewardData.rewardLevel != (int)levelType)
				continue;
			++rewardCount;
			rewardDatas.Add(rewardData);
			// Every entry starts as not cleared; SortReward flips the state for cleared stages
			// while it moves them.
			clearStates.Add(false);
		}
		SortReward();
		uiScrollParent.Init(rewardCount, UpdateItemsAsDraggable, widgetGUIPrefabs.dungeonInfinityRewardelement.gameObject);
	}

	void SortReward()
	{
		// After sorting by stage index, each cleared reward is moved to the end and its state is
		// set to true, and uncleared ones keep their place. Example: [A cleared, B, C cleared]
		// becomes [B, C, A], then B stays and clearIdx moves to 1, then C moves, giving [B, A, C]
		// with states [false, true, true].
		rewardDatas.Sort(new DungeonInfinityRewardDataSort.StageIndex());
		int count = rewardDatas.Count;
		int clearIdx = 0;
		for (int i = 0; i < count; ++i)
		{
			// Uses clearIdx rather than i, because a moved entry shifts the next one into the same
			// slot.
			InfinityDungeonReward rewardData = rewardDatas[clearIdx];
			if (DungeonManager.instance.isClearDungeon(rewardData.dgId, false))
			{
				rewardDatas.Remove(rewardData);
				rewardDatas.Add(rewardData);
				clearStates.RemoveAt(clearIdx);
				clearStates.Add(true);
			}
			else
			{
				++clearIdx;
			}
		}
	}

	void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		// Skips rows whose index is beyond the current list, so the scroll view may ask for more
		// rows than there is data.
		if (rewardDatas.Count <= index)
			return;


		DungeonInfinityRewardElement slot = item.Target.GetComponent<DungeonInfinityRewardElement>();
		slot.UpdateDisplay(rewardDatas[index], clearStates[index]);
		slot.gameObject.SetActive(true);
	}

	void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
