/*
 * Builds the dungeon map for the current region inside a scroll view. It places a pooled
 * DungeonElement for each route entry, sets the region background, scrolls to a recommended
 * dungeon and shows a column of gene creature icons. Activate runs these steps in order, and
 * Deactivate undoes the drag subscription, the scroll lock and the background atlas. Elements and
 * icons are kept in lists and reused on the next activation, with surplus entries hidden rather
 * than destroyed. Scroll drags toggle the top and bottom arrows by whether active elements lie
 * beyond the clip edges.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonListGUI : MonoBehaviour
{
	[SerializeField]
	protected UISprite uiBackground;
	[SerializeField]
	private GameObject uiMaterialDungeonMark;
	[SerializeField]
	protected UIScrollView uiScrollView;
	[SerializeField]
	protected TweenAlpha uiScrollArrowBottom;
	[SerializeField]
	protected TweenAlpha uiScrollArrowTop;
	[SerializeField]
	private GameObject uiIconParent;	// region에 존재할 유전자 정보 -> 중간몬스터 전부 획득했을 때

	/// <summary>
	/// Pool indexed by route position; the shown code only ever adds to it.
	/// </summary>
	protected List<DungeonElement> dungeonElements = new List<DungeonElement>();     // 배치해둔 던전들
	[HideInInspector]
	protected float uiScrollArrowRevisionValue = 50.0f;	// < ScrollView 버튼활성화 시 보정값	
														// ***** Gene ***** //
	private List<PortraitIconAsPlayer> iconList = new List<PortraitIconAsPlayer>();
	/// <summary>
	/// Holds the mission number for each shown gene icon at the same index as iconList, which
	/// OnSelectGene relies on.
	/// </summary>
	private List<int> geneDungeonList = new List<int>();
	/// <summary>
	/// Only y is used: each gene icon sits 135 units below the previous one.
	/// </summary>
	private Vector2 gapPosition = new Vector2(0, 135);

	#region MonoBehaviour Functions
	/// <summary>
	/// Destroys the pooled gene icons and dungeon elements, skipping null entries.
	/// </summary>
	private void OnDestory()
	{
		for(int i = 0; i < iconList.Count; ++i)
		{
			if(iconList[i] != null)
			{
				UtilFunc.Destroy(iconList[i].gameObject);
			}
		}

		for(int i = 0; i < dungeonElements.Count; ++i)
		{
			if(dungeonElements[i] != null)
			{
				UtilFunc.Destroy(dungeonElements[i].gameObject);
			}
		}
	}
	#endregion

	#region Base

	/// <summary>
	/// Elements must be placed and the background sized before the reset and scroll, because the
	/// scroll target uses element positions and the background height.
	/// </summary>
	public virtual void Activate()
	{
		uiScrollView.OnScrollDragEvent += OnScrollDrag;
		InitDungeonElements();
		SetBackground();
		base.gameObject.SetActive(true);
		uiScrollView.ResetPosition();

		ScrollToRecommendedDungeonElement();

		// 보통 UpdateWindowUIState()로 UI갱신을 하는데... 예외가 두 가지 있어서 이 곳에서 따로 처리를 하자
		UpdateSpecific();
	}

	public virtual void Deactivate()
	{
		// Re-enabling the scroll view undoes the lock UpdateSpecific sets during a direct open;
		// clearing the atlas drops the region background.
		if(base.gameObject != null)
		{
			base.gameObject.SetActive(false);
		}

		if(uiScrollView != null)
		{
			uiScrollView.OnScrollDragEvent -= OnScrollDrag;
			uiScrollView.enabled = true;
		}

		if(uiBackground != null)
		{
			uiBackground.atlas = null;
		}
	}

	// 보통 UpdateWindowUIState()로 UI갱신을 하는데... 예외가 두 가지 있어서 별도 처리
	protected virtual void UpdateSpecific()
	{
		UpdateGene();

		int directOpenDungeonID = GUIManager.instance.dungeonGUIManager.openDirectDungeonID;
		// While a direct-open dungeon id is valid, scrolling stays disabled until Deactivate
		// re-enables it.
		if(Global.IsValidValue(directOpenDungeonID))
		{
			uiScrollView.enabled = false;
		}
	}
	#endregion

	#region Update Functions

	public void UpdateRegionInfo()
	{
		UpdateRegionName();
		UpdateRegionClearInfo();
	}

	protected virtual void UpdateRegionName()
	{
		DungeonListMenuGUI dungeonMenu = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		RegionData regionData = DungeonManager.instance.curRegion;
		for(int i = 0; i < dungeonMenu.uiRegionName.Length; ++i)
		{
			dungeonMenu.uiRegionName[i].text = regionData.regionName;
		}
	}

	protected virtual void UpdateRegionClearInfo()
	{
		DungeonListMenuGUI dungeonMenu = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		float progressRate = GetClearProgressRate();
		for(int i = 0; i < dungeonMenu.uiPercent.Length; ++i)
		{
			dungeonMenu.uiPercent[i].value = progressRate;
		}
		for(int i = 0; i < dungeonMenu.uiPercentLabel.Length; ++i)
		{
			// Zero is special-cased because the '#' placeholder prints no digit for zero;
			// otherwise 0.456 formats as "46%".
			dungeonMenu.uiPercentLabel[i].text = progressRate == 0 ? "0%" : string.Format("{0:#%}", progressRate);
		}
	}

	public virtual float GetClearProgressRate()
	{
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(DungeonManager.instance.curRegionId);
		return regionClear.progressRate;
	}

	/// <summary>
	/// Each element's state comes from clear data: cleared is On but not current, playable and
	/// uncleared is On and current, anything else is Off. A Key dungeon stays hidden until its
	/// preceding route dungeon is cleared. The direct-open dungeon then starts its unlock effect,
	/// and the material mark moves to the target's world position.
	/// </summary>
	protected virtual void InitDungeonElements()
	{
		int dungeonCount = DungeonManager.instance.routeDatas.Count;
		int targetMaterialDungeon = DungeonManager.instance.targetMaterialDungeonID;

		RegionData regionData = DungeonManager.instance.curRegion;
		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(regionData.regionId);
		int directOpenDungeonID = GUIManager.instance.dungeonGUIManager.openDirectDungeonID;
		uiMaterialDungeonMark.SetActive(false);

		// The pool index follows the route index, so a skipped Key stage hides its slot.
		for(int dungeonIndex = 0; dungeonIndex < dungeonCount; ++dungeonIndex)
		{
			RouteData routeData = DungeonManager.instance.routeDatas[dungeonIndex];
			DungeonData dungeonData = DungeonDataManager.GetData(routeData.dgId);

			// 열쇠 던전이면 선행던전 클리어여부에 따라 보였다 말았다
			if(dungeonData.dgType == (byte)DungeonType.Key && !DungeonManager.instance.isClearDungeon(routeData.predgId, false))
			{
				if(dungeonElements.Count > dungeonIndex)
				{
					dungeonElements[dungeonIndex].gameObject.SetActive(false);
				}
				continue;
			}

			DungeonElement dungeonElement = GetDungeonElementAtIndex(dungeonIndex);
			dungeonElement.name = string.Format("{0} : {1}", dungeonData.dgNo, dungeonData.dgName);
			dungeonElement.transform.localPosition = new Vector3(routeData.dgX, routeData.dgY, 0);
			dungeonElement.gameObject.SetActive(true);

			if(DungeonManager.instance.isClearDungeon(dungeonData.dgId, false))
			{
				dungeonElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.On);
				dungeonElement.SetCurrentDungeon(false);
			}
			else
			{
				bool isCanPlay = GameRule.CheckDungeonClearOrRoute(dungeonData.dgId);
				if(isCanPlay)
				{
					dungeonElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.On);
					dungeonElement.SetCurrentDungeon(true);
					// This single dungeon id also shows its event point marker while playable.
					if(dungeonData.dgId == 1081696)
					{
						dungeonElement.ShowPointDungeon();
					}
				}
				else
				{
					dungeonElement.UpdateDungeonElement(dungeonData, gameStageType, routeData.routeId, ButtonState.Off);
					dungeonElement.SetCurrentDungeon(false);
				}
			}

			if(directOpenDungeonID == dungeonData.dgId)
			{
				dungeonElement.DirectOpenDungeon();
			}

			if(Global.IsValidValue(targetMaterialDungeon) && targetMaterialDungeon == dungeonData.dgId)
			{
				this.uiMaterialDungeonMark.SetActive(true);
				this.uiMaterialDungeonMark.transform.position = dungeonElement.gameObject.transform.position;
			}
		}

		// Pool entries past the current route count come from an earlier, longer route list and
		// are hidden.
		for(int notUsedDungeonIndex = dungeonCount; notUsedDungeonIndex < this.dungeonElements.Count; ++notUsedDungeonIndex)
		{
			this.dungeonElements[notUsedDungeonIndex].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reuses the pooled element at the index if there is one, otherwise instantiates the prefab
	/// under the scroll view, hooks its drag to this scroll view and appends it.
	/// </summary>
	protected virtual DungeonElement GetDungeonElementAtIndex(int index)
	{
		DungeonElement dungeonElement = null;

		if(dungeonElements.Count > index)
		{
			dungeonElement = dungeonElements[index];
		}
		else
		{
			WidgetGUIPrefabs dungeonListMenu = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

			dungeonElement = Instantiate(dungeonListMenu.dungeonElementPrefab) as DungeonElement;
			UtilFunc.SetTransform(dungeonElement.gameObject, uiScrollView.transform, dungeonListMenu.dungeonElementPrefab.transform);
			dungeonElement.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
			dungeonElements.Add(dungeonElement);
		}

		return dungeonElement;
	}

	protected virtual void SetBackground()
	{
		RegionData regionData = DungeonManager.instance.curRegion;
		uiBackground.atlas = AtlasManager.GetAtlasAsRegion(regionData.regionSprite);
		uiBackground.spriteName = regionData.regionSprite;
		uiBackground.MakePixelPerfect();
		uiBackground.transform.localScale = DungeonlistTransformManager.GetScaleAsRegionID(regionData.regionId);
	}

	/// <summary>
	/// Centres the recommended element where possible, clamped to the scrollable range. With a
	/// background 2000 high and 800 visible, scrollable height is 1200; an element at y -500 gives
	/// -500 + 1000 - 400 = 100, moving the view by -100 in y, and one at y 700 gives 1300, clamped
	/// to 1200. With no recommendation the move is zero.
	/// </summary>
	protected virtual void ScrollToRecommendedDungeonElement()
	{
		Vector3 direction = Vector3.zero;
		DungeonElement recommendedElement = GetRecommendedDungeonElement();
		if(recommendedElement != null)
		{
			Vector3 pos = uiScrollView.transform.localPosition;
			float visibleHeight = uiScrollView.panel.baseClipRegion.w;
			float totalHeight = uiBackground.height * uiBackground.transform.localScale.y;

			float scrollableHeight = totalHeight - visibleHeight;
			float recommendedPosition = recommendedElement.transform.localPosition.y + totalHeight / 2 - visibleHeight / 2; // 0 ~ scrollableHeight

			pos.y -= Mathf.Clamp(recommendedPosition, 0, scrollableHeight);

			direction = pos - uiScrollView.transform.localPosition;
		}
		uiScrollView.MoveRelative(direction);
	}

	/// <summary>
	/// Priority: pending direct-open dungeon, then material-dungeon target, then most recent
	/// detail, then last possible dungeon in the region; -1 when none is valid.
	/// </summary>
	protected virtual int GetRecommendedDungeonID()
	{
		int result = -1;

		result = GUIManager.instance.dungeonGUIManager.openDirectDungeonID;
		if(Global.IsValidValue(result))
		{
			return result;
		}

		result = DungeonManager.instance.targetMaterialDungeonID;
		if(Global.IsValidValue(result))
		{
			return result;
		}

		result = DungeonManager.instance.recentDungeonDetail;
		if(Global.IsValidValue(result))
		{
			return result;
		}

		result = DungeonManager.instance.GetLastPossibleDungeonInRegion(DungeonManager.instance.curRegionId, true);
		if(Global.IsValidValue(result))
		{
			return result;
		}

		return -1;
	}

	/// <summary>
	/// Returns the first pooled element whose dungeonId matches, hidden ones included, or null.
	/// </summary>
	protected virtual DungeonElement GetRecommendedDungeonElement()
	{
		int recommendedDungeonID = GetRecommendedDungeonID();

		for(int i = 0; i < dungeonElements.Count; ++i)
		{
			if(dungeonElements[i].dungeonId == recommendedDungeonID)
			{
				return dungeonElements[i];
			}
		}

		return null;
	}
	#endregion

	#region Gene Functions
	/// <summary>
	/// Rebuilds the gene column from the region's routes: each route whose dungeon yields a valid
	/// gene creature takes the next icon, reused or newly created and subscribed once. An uncleared
	/// dungeon shows its icon as impossible; a cleared one hides the gene marker when the inventory
	/// already holds that creature. Icons past the new count stay hidden by the first loop.
	/// </summary>
	private void UpdateGene()
	{
		for(int index = 0; index < iconList.Count; ++index)
		{
			iconList[index].gameObject.SetActive(false);
		}
		geneDungeonList.Clear();

		List<RouteData> routeList = RouteDataManager.GetRoutesInRegion(DungeonManager.instance.curRegion.regionId, true, true);
		int dungeonId = -1;
		int creatureId = -1;
		int outMissionNo = -1;
		Vector3 position = Vector3.zero;
		int iconIndex = 0;

		for(int i = 0; i < routeList.Count; ++i)
		{
			dungeonId = routeList[i].dgId;
			creatureId = GameRule.GetGeneIDInDungeonAllMission(dungeonId, out outMissionNo);
			if(Global.IsInvalidValue(creatureId))
			{
				continue;
			}

			geneDungeonList.Add(outMissionNo);

			PortraitIconAsPlayer icon = null;
			if(iconList.Count > iconIndex)
			{
				icon = iconList[iconIndex];
			}
			else
			{
				icon = CreateIcon();
				icon.OnSelectPortraitEvent += OnSelectGene;
				iconList.Add(icon);
			}

			CreatureData creatureData = CreatureDataManager.GetData(creatureId);
			icon.UpdateDisplay(creatureData, 1);
			icon.HideStatOnOff(true);

			if(DungeonManager.instance.isClearDungeon(dungeonId, false) == false)
			{
				icon.UpdateDisplayAtImpossible(true);
			}
			else
			{
				icon.UpdateDisplayAtImpossible(false);
				InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
				if(inventoryCreatureData != null)
				{
					icon.HideGene();
				}
			}
			icon.gameObject.SetActive(true);

			// Icons stack downward: index 2 sits at y = -270.
			position.y = -gapPosition.y * iconIndex;
			icon.transform.localPosition = position;
			++iconIndex;
		}
	}

	private PortraitIconAsPlayer CreateIcon()
	{
		WidgetGUIPrefabs dungeonListMenu = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsPlayer playerIconPrefab = dungeonListMenu.playerIconPrefab;

		PortraitIconAsPlayer result = Instantiate(playerIconPrefab) as PortraitIconAsPlayer;
		UtilFunc.SetTransform(result.gameObject, uiIconParent.transform, playerIconPrefab.transform);
		result.transform.localPosition = Vector3.zero;
		return result;
	}
	#endregion

	#region Event Functions

	// 해당 뷰가 이동되며 스크롤 ARROW 활성화유무를 건건이 체크한다.
	protected virtual void OnScrollDrag(float value)
	{
		// The clip centre in y is the base region plus the clip offset, and both edges are pulled
		// inward by uiScrollArrowRevisionValue. With base y 0, height 800 and offset -200, the
		// centre is -200, the bottom edge -550 and the top 150, so an active element at y 200
		// turns on the top arrow.
		bool hasBottomContent = false;
		bool hasTopContent = false;
		UIPanel panel = uiScrollView.panel;
		float panelYpos = panel.baseClipRegion.y + panel.clipOffset.y;
		float clipYpos_Bottom = panelYpos - panel.baseClipRegion.w / 2 + uiScrollArrowRevisionValue;		// 보정값이 +여도 8 ~ 20dp 정도: ScreenShot Data 기준
		float clipYpos_Top = panelYpos + panel.baseClipRegion.w / 2 - uiScrollArrowRevisionValue;		// 보정값이 -여도 8 ~ 20dp 정도: ScreenShot Data 기준

		for(int i = 0; i < dungeonElements.Count; ++i)
		{
			if(!dungeonElements[i].gameObject.activeSelf)
			{
				continue;
			}

			Vector3 element = dungeonElements[i].transform.localPosition;

			if(element.y >= clipYpos_Top)
			{
				hasTopContent = true;
			}
			else if(element.y < clipYpos_Bottom)
			{
				hasBottomContent = true;
			}

			if(hasBottomContent && hasTopContent)
			{ // 필요없으니 중단
				break;
			}
		}

		uiScrollArrowTop.gameObject.SetActive(hasTopContent);
		uiScrollArrowBottom.gameObject.SetActive(hasBottomContent);
	}

	protected virtual void OnEnterDungeonDetailButtonPressed(int no)
	{
		// Clears the material target before entering, as DungeonElement's click handler does.
		DungeonManager.instance.targetMaterialDungeonID = -1;
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(no);
	}

	// For Tutorial
	public virtual GameObject GetDungeonIconGo(TutorialUIBtnPhase phase)
	{
		// Tutorial steps address pool slots 0 and 2, the first and third route entries.
		GameObject result = null;
		switch(phase)
		{
			case TutorialUIBtnPhase.Dungeon0001:
				result = dungeonElements[0].gameObject;	// 던전 번호 1-1
				break;
			case TutorialUIBtnPhase.Dungeon0003:
				result = dungeonElements[2].gameObject; // 던전 번호 1-3
				break;
		}
		return result;
	}

	// Gene
	private void OnSelectGene(PortraitIconBase icon)
	{
		// Finds the clicked icon's index and opens the detail with the mission number stored at
		// that index in geneDungeonList.
		int iconIndex = -1;
		for(int i = 0; i < iconList.Count; ++i)
		{
			if(iconList[i].gameObject == icon.gameObject)
			{
				iconIndex = i;
				break;
			}
		}

		if(Global.IsInvalidValue(iconIndex) || geneDungeonList.Count < iconIndex)
		{
			return;
		}

		int missionNo = geneDungeonList[iconIndex];
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(missionNo);
	}
	#endregion
}
