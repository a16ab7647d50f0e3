/*
 * Reuses the this-week guild ranking list for another ranking. Its Awake sets the rank type to
 * WeekGuildRank, hides last week's entries and sets up the scroll view. It refreshes only on
 * GuildLastWeekSucceeded, so the inherited paging, read-more and last-week top-entry logic runs on
 * that response.
 */
using UnityEngine;

public class GuildRaidRankingListWeekGuild : GuildRaidRankingListTodayGuild
{
	#region _Class_Frome_unity

	void Awake()
	{
		uiLastWeekRankingTitle.text = StringTableManager.GetString(UIText.GuildRaidRankingLastWeekTop);

		// Set here because the inherited OnEnable reads this type to get the current count and
		// request the first page.
		currentRankTgype = GuildRaidGuildRankType.WeekGuildRank;

		// 주간 랭킹 정보 UI 들은 주간 랭킹에서 사용되므로 끈다.
		for (int i = 0; i < uiLastRankingList.Length; i++)
		{
			uiLastRankingList[i].gameObject.SetActive(false);
		}

		// uiScrollView 세팅
		WidgetGUIPrefabs windowGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		GuildRaidRankingListElement rankInfoPrefab = windowGUIPrefab.guildRaidRankingListElemet;
		// Starts with zero rows; UpdateScollItems grows the count once ranking data arrives.
		uiScrollparent.Init(0, UpdateItemsAsDraggable, rankInfoPrefab.gameObject);
	}

	protected override void OnEnable()
	{
		// Only forwards to the base, which subscribes to rank events and requests page 1.
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnDestroy()
	{
	}

	#endregion

	protected override void OnGuildRaidRank(GuildRaidRankEventType eventType)
	{
		// Answers a different event than the base list, so both lists can stay subscribed without
		// refreshing on each other's responses.
		if (eventType != GuildRaidRankEventType.GuildLastWeekSucceeded) return;

		// 지난주 정보로 스크롤 뷰 갱신
		UpdateScollItems();
	}
}
