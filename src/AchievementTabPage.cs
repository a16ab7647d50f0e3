/*
 * Shows one category of achievements in a recycled scroll list whose row count comes from
 * AchievementManager. The scroll view calls OnScrollViewChanged for each visible row, which binds
 * the row to viewType and its index or hides it once the index passes achievementDataCount.
 * Enabling the page subscribes to achievement network events. When no count is cached, it rebuilds
 * the list at once by calling the success handler directly. A successful reward only redraws the
 * rows already shown. SetViewType must run before the page is enabled, because both the count and
 * the rows are read for the stored type.
 */
using UnityEngine;

public class AchievementTabPage : WindowGUI
{
	[SerializeField]
	public UIScrollView2 uiAchievementScroll;

	/// <summary>
	/// Row count last read from AchievementManager; zero means the list is rebuilt on the next
	/// OnEnable.
	/// </summary>
	private int achievementDataCount;
	/// <summary>
	/// Starts as AchievementType.Max, so SetViewType should be called before the list loads.
	/// </summary>
	private AchievementType viewType = AchievementType.Max;
	
	protected override void Awake()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Every recycled row is made from the shared achievement list item prefab.
		uiAchievementScroll.Init(0, OnScrollViewChanged, prefabs.achievementListItem.gameObject);
	}
	
	protected override void OnEnable()
	{
		EventGenerator.instance.OnAchievementNetworkEvent += OnEventGetAchievements;
		// Both handlers listen to the same event, and each ignores the event types it does not
		// handle.
		EventGenerator.instance.OnAchievementNetworkEvent += OnEventGetAchievementReward;

		// With no cached count, the list is emptied first and then the success handler runs
		// locally to read the current count from AchievementManager.
		if(achievementDataCount == 0)
		{
			uiAchievementScroll.UpdateTotalCount(0);
			uiAchievementScroll.UpdateItemCallback();
			uiAchievementScroll.UpdateScrollbars();
			OnEventGetAchievements(AchievementNetworkEventType.GetAchievementsSucceeded, ErrorCodes.SUCCESS);
		}
		else
		{
			uiAchievementScroll.UpdateItemCallback();
		}
	}
	
	protected override void OnDisable()
	{
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnAchievementNetworkEvent -= OnEventGetAchievements;
			EventGenerator.instance.OnAchievementNetworkEvent -= OnEventGetAchievementReward;
		}
	}

	protected override void OnDestroy()
	{
	}
	
	public void SetViewType(AchievementType type)
	{
		viewType = type;
	}
	
	public void InitViewData()
	{
		// Setting this to zero makes the next OnEnable rebuild the list instead of only redrawing
		// rows.
		achievementDataCount = 0;
	}
	
	public void ClearViewData()
	{
		foreach(UIListItem item in uiAchievementScroll.listItems)
		{
			if(item == null || item.Target == null)
			{
				continue;
			}
			
			AchievementListItem achievementListItem = item.Target.GetComponent<AchievementListItem>();
			
			if(achievementListItem != null)
			{
				achievementListItem.UnsetItemData();
			}
		}
	}
	
	private void OnScrollViewChanged(UIListItem item, int index)
	{
		AchievementListItem achievementListItem = item.Target.GetComponent<AchievementListItem>();
		
		// A recycled row past the data count is hidden rather than bound, e.g. index 7 when the
		// count is 5.
		if(Global.IsInvalidValue(index) || index >= achievementDataCount)
		{
			achievementListItem.gameObject.SetActive(false);
			return;
		}
		
		achievementListItem.gameObject.SetActive(true);
		achievementListItem.SetItemData(viewType, index);
	}

	private void OnEventGetAchievements(AchievementNetworkEventType eventType, ErrorCodes errorCode)
	{
		if(eventType != AchievementNetworkEventType.GetAchievementsSucceeded && eventType != AchievementNetworkEventType.GetAchievementsFailed)
		{
			return;
		}

		if(eventType == AchievementNetworkEventType.GetAchievementsSucceeded)
		{
			achievementDataCount = AchievementManager.instance.GetCount(viewType);

			uiAchievementScroll.UpdateTotalCount(achievementDataCount);
			
			// When ResetPosition returns false, the rows are refreshed here explicitly.
			if(!uiAchievementScroll.ResetPosition())
			{
				uiAchievementScroll.UpdateItemCallback();
			}

			uiAchievementScroll.UpdateScrollbars();
		}
		else
		{
			// 실패
		}
	}

	private void OnEventGetAchievementReward(AchievementNetworkEventType eventType, ErrorCodes errorCode)
	{
		if(eventType != AchievementNetworkEventType.GetAchievementRewardSucceeded && eventType != AchievementNetworkEventType.GetAchievementRewardFailed)
		{
			return;
		}

		if(eventType == AchievementNetworkEventType.GetAchievementRewardSucceeded)
		{
			uiAchievementScroll.UpdateItemCallback();
		}
		else if(errorCode == ErrorCodes.ERROR_MONSTER_INVEN_FULL || errorCode == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL || errorCode == ErrorCodes.ERROR_ITEM_INVEN_FULL)
		{
			// Inventory-full errors skip the generic server message; the monster and equipment
			// cases ask whether to expand that inventory.
			if(errorCode == ErrorCodes.ERROR_MONSTER_INVEN_FULL)
			{
				ShopManager.instance.ProcessAskExpandMonsterInven();
			}
			else if(errorCode == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
			{
				ShopManager.instance.ProcessAskExpandEquipmentInven();
			}
		}
		else
		{
			// Any other failure is shown as a server message under the reward request key.
			AlarmManager.instance.AlarmServerMessage("REQ_REWARD_ACHIEVE", errorCode);
		}
	}
}
