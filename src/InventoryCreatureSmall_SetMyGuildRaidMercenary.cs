/*
 * Lists the player's inventory creatures so one can be set as this player's guild raid mercenary
 * for a chosen raid day. SetGuildRaidDay should run before the window is enabled, because Sort's
 * recommend mode and the recommend badge in UpdateItemAtIndex both ask GuildRaidManager for the
 * best creatures of guildRaidDay. A tap stores the creature ID for that day's weekday in the
 * shared mercenary info and sends it to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_SetMyGuildRaidMercenary : InventoryCreatureSmallComponent
{
	private InventoryCreatureSmallGUI		smallGUI;

	private string titleString;

	private GuildRaidDay					guildRaidDay;

	private List<InventoryCreatureData>	invenCreatureForGUI	= new List<InventoryCreatureData>();

	void Awake()
	{
		smallGUI		= GetComponent<InventoryCreatureSmallGUI>();

		titleString		= StringTableManager.GetString(UIText.SmallSelectHero);
	}

	void OnEnable()
	{
		smallGUI.title.text = titleString;

		smallGUI.scrollExpedition.gameObject.SetActive(true);
		smallGUI.sortPopupInSetGuildRaidMercenary.gameObject.SetActive(true);

		invenCreatureForGUI.Clear();
		foreach (InventoryCreatureData cInfo in InventoryCreatureManager.instance.items)
		{
			invenCreatureForGUI.Add(cInfo);
		}

		smallGUI.sortPopupInSetGuildRaidMercenary.SetSelectIndex(GameConfig.instance.guildRaidSetMercenaryInventorySortIndex);
		Sort();
	}

	void OnDisable()
	{
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			scrollItems[i].OnSelectItem		-= OnSelectItem;
		}
	}

	public override void Sort()
	{
		switch (smallGUI.sortMyGuildRaidMecenaryType)
		{
		case FriendSortType.DecreaseGrade:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
			break;
		case FriendSortType.IncreaseGrade:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.IncreaseGradeTypes());
			break;
		case FriendSortType.Rock:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.RockType());
			break;
		case FriendSortType.Paper:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.PaperType());
			break;
		case FriendSortType.Scissor:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.ScissorType());
			break;
		// The recommend comparer gets GuildRaidManager's best-creature list for guildRaidDay
		// through its guildRaidRecommendList field before the sort runs.
		case FriendSortType.GuildRaidRecommend:
			List<InventoryCreatureData>		bestCreatureList				= GuildRaidManager.instance.GetBestCharacterForGuildRaid(guildRaidDay);
			InventoryCreatureSort.IsSameCreatureGuildRaidRecommend	sortType				= new InventoryCreatureSort.IsSameCreatureGuildRaidRecommend();
			sortType.guildRaidRecommendList													= bestCreatureList;
			invenCreatureForGUI.Sort(sortType);
			break;
		// The default case falls back to grade order and then refreshes the scroll view.
		default:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
			break;
		}

		scrollItems.Clear();
		smallGUI.scrollExpedition.UpdateTotalCount(invenCreatureForGUI.Count);
		if (false == smallGUI.scrollExpedition.ResetPosition())
		{
			smallGUI.scrollExpedition.UpdateItemCallback();
		}
	}

	public void SetGuildRaidDay(GuildRaidDay guildRaidDay)
	{
		this.guildRaidDay									= guildRaidDay;
	}

	public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)
	{
		if (listItem == null)
			return;

		listItem.portraitIndex = index;

		if (index >= invenCreatureForGUI.Count)
		{
			listItem.gameObject.SetActive(false);
			return;
		}

		listItem.invenType = SmallInventoryType.SetMyGuildRaidMercenary;

		InventoryCreatureData		invenCreature									= invenCreatureForGUI[index];

		listItem.SetMyCreature(invenCreature, -1);

		// The badge is shown when the creature's instanceId matches any entry of the best list for
		// guildRaidDay; that list is fetched again for every row built.
		bool			isGuildRaidRecommend										= false;
		List<InventoryCreatureData>		bestCheracterList						= GuildRaidManager.instance.GetBestCharacterForGuildRaid(guildRaidDay);
		for (int i = 0; i < bestCheracterList.Count; ++i)
		{
			if (bestCheracterList[i].instanceId == invenCreature.instanceId)
				isGuildRaidRecommend									= true;
		}

		List<InventoryCreatureData> bestCheracters							= GuildRaidManager.instance.GetBestCharacterForGuildRaid(guildRaidDay);
		listItem.SetGuildRaidRecommend(isGuildRaidRecommend);

		listItem.gameObject.SetActive(true);
	}

	/// <summary>
	/// Nothing is sent when guildRaidMercenaryInfo is missing, which is logged, or when the
	/// creature is already the mercenary for the weekday of guildRaidDay; otherwise the ID is
	/// written into the info object and the whole object goes to the server.
	/// </summary>
	protected override void OnSelectItem(long instanceID, bool isSelect)
	{
		GuildRaidHiredSoldierInfo		rd				= GuildRaidManager.instance.guildRaidMercenaryInfo;
		if (rd == null)
		{
			Debug.LogError("guildRaidMercenaryInfo == null");
			return;
		}

		if (rd.GetGuildRaidMercenaryIDAtDay(GameRule.instance.GetDayOfWeek(guildRaidDay)) == instanceID)
			return;

		rd.SetGuildRaidMercenaryIDAtDay(GameRule.instance.GetDayOfWeek(guildRaidDay), instanceID);

		NetworkManager.instance.SendSetGuildRaidMercenary(rd);
	}
}
