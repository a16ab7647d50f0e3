using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paged guild ranking for this week. The total row count is one more than the loaded ranks; that
/// last row is the "more" row, which requests the next page.
/// </summary>
public class GuildRaidRankingListTodayGuild : MonoBehaviour 
{
	#region _Serialize_Field_

	// ================================= //
	[SerializeField]		protected UIScrollView2			uiScrollparent;
	[SerializeField]		protected UILabel				uiLastWeekRankingTitle;
	[SerializeField]		protected GuildRaidRankingLastWeekElement[]	uiLastRankingList;
	// ================================= //

	#endregion

	#region _Private_Variable_

	protected GuildRaidGuildRankType						currentRankTgype;
	private int												rankItemCount;
	protected List<GuildRaidRankingListElement>				elements = new List<GuildRaidRankingListElement>();
	private int												rankPageNum = 1;


	#endregion

	#region _Class_Frome_unity

	void Awake()
	{
		uiLastWeekRankingTitle.text = StringTableManager.GetString(UIText.GuildRaidRankingLastWeekTop);

		currentRankTgype = GuildRaidGuildRankType.TodayGuildRank;

		// 주간 랭킹 정보 UI 들은 주간 랭킹에서 사용되므로 끈다.
		for (int i = 0; i < uiLastRankingList.Length; i++)
		{
			uiLastRankingList[i].gameObject.SetActive(false);
		}

		// uiScrollView 세팅
		WidgetGUIPrefabs windowGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		GuildRaidRankingListElement rankInfoPrefab = windowGUIPrefab.guildRaidRankingListElemet;
		uiScrollparent.Init(0, UpdateItemsAsDraggable, rankInfoPrefab.gameObject);
	}

	protected virtual void OnEnable()
	{
		EventGenerator.instance.OnGuildRaidRank += OnGuildRaidRank;

		// 현재 유저 정보 초기화
		rankPageNum = 1;
		// Records the count before the request, so UpdateScollItems can tell whether the reply
		// added rows.
		rankItemCount = GuildRaidRankManager.instance.GetRankingCount(currentRankTgype);

		// 금주 랭킹 요청
		NetworkManager.instance.SendGetGuidlRaidGuildRanking(rankPageNum, currentRankTgype);
	}

	protected virtual void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnGuildRaidRank -= OnGuildRaidRank;
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnDestroy()
	{
	}

	#endregion

	protected void UpdateScollItems()
	{
		// 기존 전체 항목 수를 저장해 놓는다.
		int before = rankItemCount;

		// 전체 항목 수를 갱신한다.
		rankItemCount = GuildRaidRankManager.instance.GetRankingCount(currentRankTgype);

		// 기존 전체 항목 갯수와 갱신한 전체 항목 갯수가 다를경우 갱신
		if (before < rankItemCount)
		{
			// 항목 총 갯수 갱신
			uiScrollparent.UpdateTotalCount(rankItemCount + 1);

			// 갯수가 0 일때만 처음으로 되돌린다.
			if (before == 0)
			{
				// 포지션을 옴겼으면 아이템 포지션을 갱신한다.
				bool changePos = uiScrollparent.ResetPosition();
				if (changePos == false) uiScrollparent.UpdateItemCallback();
			}
			else
			{
				// 현재 스크롤 영역 위치 업데이트
				uiScrollparent.UpdateCurrentPosition();

				// 아이템 강제 갱신
				uiScrollparent.UpdateItemCallback();

				// 스크롤바 위치 갱신
				uiScrollparent.UpdateScrollbars();
			}

			// 페이지 번호 증가
			rankPageNum ++;
		}

		// 주간 랭킹의 금주 랭킹으로 들어오면 스크롤뷰 아래의 정보가 숨겨져 있다.
		// 지주 랭킹에서는 숨겨진 것을 킨다.
		GuildRaidGuildRankInfo lastWeekGuildRanKInfo = null;
		for (int i = 0; i < uiLastRankingList.Length; i++)
		{
			// 지난주 정보 하나 추출
			lastWeekGuildRanKInfo = GuildRaidRankManager.instance.GetLastGuildRankInfo(currentRankTgype, i);

			// 정보가 없으면 비활성화
			if (lastWeekGuildRanKInfo == null)
			{
				uiLastRankingList[i].gameObject.SetActive(false);
			}
			else
			{
				// 정보가 있으면 화면에 렌더링
				uiLastRankingList[i].SetGuildInfo(lastWeekGuildRanKInfo);
				uiLastRankingList[i].gameObject.SetActive(true);
			}
		}

	}

	#region _ScrollView_Events

	protected void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildRaidRankingListElement element = item.Target.GetComponent<GuildRaidRankingListElement>();

		if(elements.Contains(element) == false)
		{
			// Removing before adding keeps exactly one subscription per element.
			element.OnReadMoreEvent -= OnReadMoreRanking;
			element.OnReadMoreEvent += OnReadMoreRanking;
			elements.Add(element);
		}

		// 길드 랭킹 정보 하나를 가져온다.
		GuildRaidGuildRankInfo rankInfo = GuildRaidRankManager.instance.GetGuildRankInfo(currentRankTgype, index);

		int count = GuildRaidRankManager.instance.GetRankingCount(currentRankTgype);

		// 1 ~ 3 순위까지는 보여진다.
		element.ShowRankingInfo(ButtonState.On);

		// 일단 UI를 활성화
		if(count == index)
		{
			// 여기가 "더 보기"가 출력되는 항목이다.
			element.ShowRankingInfo(ButtonState.Off);
			element.gameObject.SetActive(true);
		}
		else if(count <= index)
		{
			element.gameObject.SetActive(false);
		}
		else if(rankInfo != null)
		{
			element.UpdateGuildRank(currentRankTgype, rankInfo.guild_idx);
			element.gameObject.SetActive(true);
		}
		else
		{
			// 중간에 랭킹 정보가 없을 경우는 비활성화
			element.gameObject.SetActive(false);
		}
	}

	protected void OnReadMoreRanking()
	{
		// 더 보기를 눌러서 추가된 랭킹 정보 갱신
		NetworkManager.instance.SendGetGuidlRaidGuildRanking(rankPageNum, currentRankTgype);
	}

	#endregion

	protected virtual void OnGuildRaidRank(GuildRaidRankEventType eventType)
	{
		if (eventType != GuildRaidRankEventType.GuildThisWeekSucceeded) return;

		// 금주 정보로 스크롤 뷰 갱신
		UpdateScollItems();
	}
}
