/*
 * Builds the dimension break stage map from DimensionBreakManager's cleared stage count and stage
 * info, filling a pool of stage elements that GetDungeonElementAtIndex grows one prefab copy at a
 * time. The overrides of DungeonListGUI lay out the stages, fill the cleared count and choose the
 * recommended element. isRestartButtonActive is shared state: Activate sets it, ActivateForRestart
 * clears it until ActivateRestartButtonWithDelay sets it again, and it controls both the button's
 * visibility and its press. The route direction event is subscribed only while the list is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map screen of the dimension break: its ten stages along the region's route positions, the
/// cleared stage count and the restart button. The stage to play now is the one that
/// DimensionBreakManager matched; a new stage plays its direction when the route direction event
/// arrives.
/// </summary>
public class DimensionDungeonListGUI : DungeonListGUI
{
	/// <summary>
	/// The last stage (DimensionStageInfo.isFinalStage).
	/// </summary>
	public const int MaxStageCount = 10;

	[SerializeField] UILabel uiClearStage;
	[SerializeField] UILabel uiClearStageTitle;
	[SerializeField] UILabel uiAllClear;
	[SerializeField] SpriteOnOff uiRestartButton;
	[SerializeField] TweenScale uiNewStageTween;
	/// <summary>
	/// Distance between stages when the region has fewer route positions than stages.
	/// </summary>
	[SerializeField] Vector2 stageGap = new Vector2(0f, 150f);

	/// <summary>
	/// Pooled stage elements, one per stage in stage order.
	/// </summary>
	List<DimensionDungeonElement> dimensionElements = new List<DimensionDungeonElement>();
	/// <summary>
	/// Controls whether the restart button is shown and whether a press sends the restart request.
	/// </summary>
	bool isRestartButtonActive = true;

	#region MonoBehaviour
	void Awake()
	{
		if (uiClearStageTitle != null)
			uiClearStageTitle.text = StringTableManager.GetString(UIText.InfinityDungeonClearStageTitle);
		if (uiAllClear != null)
			uiAllClear.text = StringTableManager.GetString(UIText.DimensionAllClear);
		if (uiRestartButton != null)
		{
			uiRestartButton.SetLabel(StringTableManager.GetString(UIText.DimensionRestart));
			UIEventListener.Get(uiRestartButton.gameObject).onClick += OnRestartButtonPressed;
		}
	}

	/// <summary>
	/// Paired with OnDisable, so a disabled list does not react to the route direction event.
	/// </summary>
	void OnEnable()
	{
		EventGenerator.instance.OnDimensionBreakRouteDirectionEvent += OnRouteDirection;
	}

	void OnDisable()
	{
		EventGenerator.instance.OnDimensionBreakRouteDirectionEvent -= OnRouteDirection;
	}

	void OnDestroy()
	{
		if (uiRestartButton != null)
			UIEventListener.Get(uiRestartButton.gameObject).onClick -= OnRestartButtonPressed;

		// The stage elements are created by this list, so they are destroyed with it; the null
		// check skips elements Unity has already destroyed.
		for (int i = 0; i < dimensionElements.Count; ++i)
		{
			if (dimensionElements[i] != null)
				UtilFunc.Destroy(dimensionElements[i].gameObject);
		}
	}
	#endregion

	#region Base
	public override void Activate()
	{
		isRestartButtonActive = true;
		base.Activate();
	}

	/// <summary>
	/// Shows the list again after a restart; the restart button waits for the restart direction
	/// (ActivateRestartButtonWithDelay).
	/// </summary>
	public void ActivateForRestart()
	{
		isRestartButtonActive = false;
		base.Activate();
	}

	public void ActivateRestartButtonWithDelay(float delay)
	{
		// A coroutine cannot start on an inactive object, so the button is turned on at once.
		if (gameObject.activeInHierarchy == false)
		{
			isRestartButtonActive = true;
			UpdateRestartButton();
			return;
		}

		StartCoroutine(CoActivateRestartButton(delay));
	}

	IEnumerator CoActivateRestartButton(float delay)
	{
		// If the object is disabled during the wait, the coroutine stops and the button stays
		// hidden until the next Activate.
		yield return new WaitForSeconds(delay);
		isRestartButtonActive = true;
		UpdateRestartButton();
	}

	protected override void UpdateSpecific()
	{
		int clearedCount = DimensionBreakManager.instance.GetClearedDimensionStageCount();
		if (uiClearStage != null)
			uiClearStage.text = string.Format("{0}/{1}", clearedCount, MaxStageCount);

		if (uiAllClear != null)
			uiAllClear.gameObject.SetActive(DimensionBreakManager.instance.IsAllClear());

		UpdateRestartButton();
	}

	void UpdateRestartButton()
	{
		if (uiRestartButton == null)
			return;

		uiRestartButton.gameObject.SetActive(isRestartButtonActive);
		// The state is set back to On whenever the button is refreshed.
		uiRestartButton.state = ButtonState.On;
	}

	public override float GetClearProgressRate()
	{
		// The cast avoids integer division: 3 cleared stages give 0.3, not 0.
		return (float)DimensionBreakManager.instance.GetClearedDimensionStageCount() / MaxStageCount;
	}
	#endregion

	#region Elements
	/// <summary>
	/// Stages up to the cleared count are cleared; the next one is the current stage with its
	/// matched dungeon; later stages are locked.
	/// </summary>
	protected override void InitDungeonElements()
	{
		// Without a current stage info, the general dimensionStageInfo is used.
		DimensionStageInfo stageInfo = DimensionBreakManager.instance.currentDimensionStageInfo;
		if (stageInfo == null)
			stageInfo = DimensionBreakManager.instance.dimensionStageInfo;

		int clearedCount = DimensionBreakManager.instance.GetClearedDimensionStageCount();
		bool isAllClear = DimensionBreakManager.instance.IsAllClear();

		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(DungeonManager.instance.curRegionId, true, true);
		// Sorting by routeId makes route i the position of stage i + 1, whatever order the region
		// returns.
		routes.Sort((a, b) => a.routeId.CompareTo(b.routeId));

		for (int i = 0; i < MaxStageCount; ++i)
		{
			int stageNo = i + 1;
			DimensionDungeonElement element = GetDungeonElementAtIndex(i) as DimensionDungeonElement;
			// Null when no prefab is available; that stage is skipped.
			if (element == null)
				continue;

			// Stages past the last route step by stageGap: with the default (0, 150), index 3
			// (stage 4) goes to (0, -450).
			if (i < routes.Count)
				element.transform.localPosition = new Vector3(routes[i].dgX, routes[i].dgY, 0f);
			else
				element.transform.localPosition = new Vector3(stageGap.x * i, -stageGap.y * i, 0f);

			bool isCleared = stageNo <= clearedCount;
			// For example, with 3 cleared, stages 1 to 3 are cleared, stage 4 is current and 5 to
			// 10 are locked; after all clear no stage is current.
			bool isCurrent = isAllClear == false && stageNo == clearedCount + 1;
			DungeonData dungeonData = null;
			// Only the stage that the stage info names gets a dungeon, and a dungeonId of -1 means
			// none is matched yet.
			if (stageInfo != null && stageInfo.stageNo == stageNo && stageInfo.dungeonId != -1)
				dungeonData = stageInfo.dungeonData;

			element.name = string.Format("Stage {0}", stageNo);
			element.gameObject.SetActive(true);
			// A current stage with no dungeon is shown as not current, so its mark and entry wait
			// for the match.
			element.UpdateStage(stageNo, dungeonData, isCleared, isCurrent && dungeonData != null);
		}

		// Pooled elements past the tenth are hidden.
		for (int i = MaxStageCount; i < dimensionElements.Count; ++i)
			dimensionElements[i].gameObject.SetActive(false);
	}

	protected override DungeonElement GetDungeonElementAtIndex(int index)
	{
		if (dimensionElements.Count > index)
			return dimensionElements[index];

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		DimensionDungeonElement prefab = (prefabs != null) ? prefabs.dimensionDungeonElement : null;
		if (prefab == null)
			return null;

		DimensionDungeonElement element = Instantiate(prefab) as DimensionDungeonElement;
		UtilFunc.SetTransform(element.gameObject, uiScrollView.transform, prefab.transform);
		UIDragScrollView dragScrollView = element.GetComponent<UIDragScrollView>();
		if (dragScrollView != null)
			dragScrollView.scrollView = uiScrollView;

		dimensionElements.Add(element);
		// Added to the base class's dungeonElements list too, so the base code sees the same
		// elements.
		dungeonElements.Add(element);
		return element;
	}

	protected override DungeonElement GetRecommendedDungeonElement()
	{
		DimensionDungeonElement current = GetCurrentElement();
		if (current != null)
			return current;

		// With no current stage (all clear or not matched), the base choice is used.
		return base.GetRecommendedDungeonElement();
	}

	DimensionDungeonElement GetCurrentElement()
	{
		for (int i = 0; i < dimensionElements.Count; ++i)
		{
			// activeSelf skips pooled elements that are hidden.
			if (dimensionElements[i].gameObject.activeSelf && dimensionElements[i].isCurrent)
				return dimensionElements[i];
		}
		return null;
	}
	#endregion

	#region Event
	/// <summary>
	/// A newly matched stage plays its direction once.
	/// </summary>
	void OnRouteDirection()
	{
		DimensionStageInfo stageInfo = DimensionBreakManager.instance.currentDimensionStageInfo;
		if (stageInfo == null || stageInfo.isNeedToNewStageDirection == false)
			return;

		// The flag is cleared before the lookup, so the direction is used up even when no current
		// element or tween exists.
		stageInfo.isNeedToNewStageDirection = false;

		DimensionDungeonElement current = GetCurrentElement();
		if (current == null || uiNewStageTween == null)
			return;

		// World position, so the tween lines up with the stage whatever its parent.
		uiNewStageTween.transform.position = current.transform.position;
		uiNewStageTween.gameObject.SetActive(true);
		// Resetting first replays the tween from its start each time.
		uiNewStageTween.ResetToBeginning();
		uiNewStageTween.PlayForward();
	}

	void OnRestartButtonPressed(GameObject go)
	{
		// Presses while the button waits for the restart direction only give the cancel sound.
		if (isRestartButtonActive == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReqDimensionBreakRestart();
	}

	protected override void OnEnterDungeonDetailButtonPressed(int no)
	{
		DungeonManager.instance.targetMaterialDungeonID = -1;
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(no);
	}

	// For Tutorial
	public override GameObject GetDungeonIconGo(TutorialUIBtnPhase phase)
	{
		switch (phase)
		{
		case TutorialUIBtnPhase.DimensionIslandEntryButton:
			DimensionDungeonElement current = GetCurrentElement();
			if (current != null)
				return current.gameObject;
			// Falls back to the first stage, or null when no element exists.
			return (dimensionElements.Count > 0) ? dimensionElements[0].gameObject : null;
		}

		return base.GetDungeonIconGo(phase);
	}
	#endregion
}
