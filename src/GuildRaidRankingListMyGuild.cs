/*
 * Shows the player's own guild in raid ranking. A header carries the guild's name, mark, rank,
 * rank percentage, score and attendance, and a scroll list ranks every guild member. Enabling the
 * panel subscribes to rank events and requests member ranking. When a GuildMemberSucceeded event
 * arrives, Init rebuilds the sorted member list, resizes the scroll view and fills the header,
 * then the visible rows are refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildRaidRankingListMyGuild : MonoBehaviour {

	#region _Serialize_Field_

	// ================================= //
	[SerializeField]		private UIScrollView2		uiScrollparent;
	[SerializeField]		private GameObject			uiFlagIconParent;
	[SerializeField]		private UILabel				uiGuildName;
	[SerializeField]		private UILabel				uiGuildScore;
	[SerializeField]		private UILabel				uiRankTitle;
	[SerializeField]		private UILabel				uiRank;
	[SerializeField]		private UILabel				uiRankPercent;
	[SerializeField]		private UILabel				uiJoinTitle;
	[SerializeField]		private UILabel				uiJoin;
	// ================================= //

	#endregion

	#region _Prefab_GameObject_

	private PortraitIconAsGuildFlagSmall					flagIcon;

	#endregion

	#region _Private_Value_

	/// <summary>
	/// Rows the scroll view has handed out so far, each added once.
	/// </summary>
	private List<GuildRaidRankingListElement>			elements = new List<GuildRaidRankingListElement>();
	/// <summary>
	/// One entry per guild member, sorted by score, rebuilt on each successful ranking response.
	/// </summary>
	private List<GuildRaidGuildMemberRankInfo>			dataList = new List<GuildRaidGuildMemberRankInfo>();

	#endregion

	#region _Class_From_Unity_

	private void Awake()
	{
		uiRankTitle.text = StringTableManager.GetString(UIText.GuildRaidRankingCurrentRank);
		uiJoinTitle.text = StringTableManager.GetString(UIText.GuildRaidRankingJoinTitle);

		uiGuildName.text = string.Empty;
		uiGuildScore.text = string.Empty;
		uiRank.text = string.Empty;
		uiJoin.text = string.Empty;
	}

	private void OnEnable()
	{
		EventGenerator.instance.OnGuildRaidRank += OnGuildRaidRank;
		// The request's answer arrives as an OnGuildRaidRank event, which triggers Init.
		NetworkManager.instance.SendGetGuildRaidMemberRanking();
	}

	private void OnDisable()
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
		if (flagIcon != null)		UtilFunc.Destroy(flagIcon);
	}

	#endregion

	#region _Public_Method_

	private void Init()
	{
		UpdateDataList();

		// 초기화를 위한 오픈
		WidgetGUIPrefabs windowGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		GuildRaidRankingListElement rankInfoPrefab = windowGUIPrefab.guildRaidRankingListElemet;

		// uiScrollview 전체 아이템 개수 세팅
		int count = GuildSystemManager.instance.GetGuildMemeberCount;
		// The row count comes from the guild member count, while rows come from dataList. Any
		// index at or past dataList's size is hidden.
		uiScrollparent.Init(count, UpdateItemsAsDraggable, rankInfoPrefab.gameObject);

		// 우리 길드 정보
		GuildInfo guildInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;

		// 우리 길드 이름
		uiGuildName.text = guildInfo.guild_name;

		// 우리 길드 마크
		if (flagIcon == null)
		{
			PortraitIconAsGuildFlagSmall flagIconPrefab = windowGUIPrefab.guildPortraitFlagSmall;
			flagIcon = GameObject.Instantiate(flagIconPrefab) as PortraitIconAsGuildFlagSmall;
			UtilFunc.SetTransform(flagIcon.gameObject, uiFlagIconParent.transform, flagIconPrefab.transform);
			flagIcon.transform.localPosition = Vector3.zero;
		}
		flagIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(guildInfo.guild_emblem_panel, guildInfo.guild_emblem_logo));
		flagIcon.OpenWindow();

		// 우리 길드 순위 세팅
		int myRank = GuildRaidManager.instance.myGuildInfo.guild_rank;
		int totalRank = GuildRaidManager.instance.myGuildInfo.guild_all;

		// 순위가 잘못되면 0으로 처리
		if (Global.IsInvalidValue(myRank))									myRank = 0;
		// An invalid rank is shown as "-", the same as a rank of 0.
		uiRank.text = (myRank == 0 ? "-" : GameRule.instance.GetRankingString(myRank));

		// 계산용 값들이 잘못되면 퍼센트는 보여지는게 불가능
		if (Global.IsInvalidValue(totalRank) || totalRank == 0 || myRank == 0)
		{
			uiRankPercent.text = "-";
		}
		else if (totalRank == 1 && myRank == 1)
		{
			// A sole guild ranked 1 of 1 would read as 100%, so it shows "-" instead.
			uiRankPercent.text = "-";
		}
		else
		{
			// The ratio is passed to the StatPercent format as a fraction; rank 5 of 200 passes
			// 0.025.
			uiRankPercent.text = string.Format(StringTableManager.GetString(UIText.StatPercent), (float)myRank / (float)totalRank);
		}

		// 우리 길드 점수
		long myScore = GuildRaidManager.instance.myGuildInfo.guild_score;
		uiGuildScore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), myScore);

		// 우리 길드 참여 인원수 
		uiJoin.text = string.Format("{0}/{1}", GuildRaidRankManager.instance.myGuildAttendence, GuildSystemManager.instance.GetGuildMemeberCount);
	}

	private void UpdateDataList()
	{
		dataList.Clear();

		// Every guild member gets an entry, so members with no ranking record still appear in the
		// list.
		List<GuildCustomMember> guildMemberList = GuildSystemManager.instance.guilduserinfo.guildMemberList;
		GuildRaidGuildMemberRankInfo memberRankInfo = null;
		GuildCustomMember guildMemberInfo = null;
		for(int i = 0; i < guildMemberList.Count; i++)
		{
			guildMemberInfo = guildMemberList[i];
			memberRankInfo = GuildRaidRankManager.instance.GetGuildMemberRankInfo(guildMemberInfo.guild_lord_idx);
			if (memberRankInfo == null)
			{
				// 정보가 없으면 기존 정보에서 랭킹 정보를 제거한 정보 만들어 넣는다.
				LordFriend lordFriendInfo = guildMemberInfo.ChangeDataLordFirend();
				GuildRaidMemberRankingList rankInfo = new GuildRaidMemberRankingList(lordFriendInfo);
				memberRankInfo = new GuildRaidGuildMemberRankInfo(rankInfo);
			}

			dataList.Add(memberRankInfo);
		}

		// 랭킹 점수, 유저 아이디로 내림차순 정렬
		dataList.Sort(delegate(GuildRaidGuildMemberRankInfo e1, GuildRaidGuildMemberRankInfo e2)
		{
			// Higher score sorts first, and equal scores fall back to ascending friend_idx. Scores
			// 500 and 800 put 800 first; two scores of 300 with IDs 12 and 7 put ID 7 first.
			int result = e1.rank_score == e2.rank_score ? 0 : e1.rank_score > e2.rank_score ? -1 : 1;
			if(result == 0)
			{
				result = e1.friend_idx.CompareTo(e2.friend_idx);
			}

			return result;
		});
	}

	#endregion

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildRaidRankingListElement element = item.Target.GetComponent<GuildRaidRankingListElement>();

		// Rows are recycled by the scroll view, so each is recorded only the first time it is
		// seen.
		if (elements.Contains(element) == false) elements.Add(element);

		// 데이터가 없으면 숨긴다.
		if (dataList.Count <= index)
		{
			element.gameObject.SetActive(false);
			return;
		}

		// 현재 길드원 정보 갱신
		GuildRaidGuildMemberRankInfo memberInfo = dataList[index];
		element.UpdateMemberRank(memberInfo);
		// Member rows always show their ranking info; only the guild lists turn it off, for the
		// read-more row.
		element.ShowRankingInfo(ButtonState.On);
		element.gameObject.SetActive(true);
	}

	private void OnGuildRaidRank(GuildRaidRankEventType eventType)
	{
		if (eventType != GuildRaidRankEventType.GuildMemberSucceeded) return;

		Init();

		// 현재 데이터 갱신
		bool changePosition = uiScrollparent.ResetPosition();
		if (changePosition == false)
		{
			uiScrollparent.UpdateItemCallback();
		}

	}
}
