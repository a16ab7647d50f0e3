/*
 * Shows the invites a player without a guild has received, in a recycling scroll view. On each
 * enable, UpdateGuildInfo reads guildInvitelist from GuildSystemManager and sets the scroll's
 * total. It then raises or clears the invite new-marker through EventGenerator and refreshes the
 * rows. UpdateItemsAsDraggable fills each row from that list. A socket deny event for a join
 * refusal removes that guild through the manager before the list refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildNoMemberInvitePresentGUI : WindowGUI 
{
	[SerializeField]		private UIScrollView2			uiGuildScroll;
	[SerializeField]		private UILabel					uiWaitCount;					// 대기자 카운터.
	[SerializeField]		private UILabel					uiWaitTitle;
	
	/// <summary>
	/// Count taken from guildList in UpdateGuildInfo; zero hides every row.
	/// </summary>
	int												ItemCount;
	List<GuildCustomInfo>							guildList;
	GameObject										refListItemGo;

	protected override void Awake()
	{
		uiWaitTitle.text	= StringTableManager.GetGuildText(GuildText.GuildNoMemberInviteCount);

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		refListItemGo = prefabs.guildNoMemberListItem.gameObject;
		// Starts with zero rows; UpdateGuildInfo sets the real total.
		uiGuildScroll.Init(0, UpdateItemsAsDraggable, refListItemGo);
	}

	protected override void OnDestroy()
	{
		
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnGuildDenyEvent += OnGuildDenyEvent;
		UpdateGuildInfo(false);			
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildDenyEvent -= OnGuildDenyEvent;
	}

	public override bool OpenWindow()
	{
		
		return base.OpenWindow();
	}
	
	void UpdateItemsAsDraggable(UIListItem item, int index)
	{		
		GuildNoMemberListItem guildListItem = item.Target.GetComponent<GuildNoMemberListItem>();

		// Only the first 30 invitations are shown; rows past that limit or past the list are
		// hidden.
		if ( ItemCount == 0 || index >= 30 || index >= guildList.Count )
		{
			guildListItem.gameObject.SetActive(false);
			return;
		}

		guildListItem.UpdateDisplay(GuildNoMemberTabType.InviteList, guildList[index], true);
		guildListItem.gameObject.SetActive(true);
	}

	void UpdateGuildInfo( bool isKeepScrollPosition )
	{
		guildList = GuildSystemManager.instance.guildInvitelist;
		ItemCount = guildList.Count;
		uiGuildScroll.UpdateTotalCount(ItemCount);

		if ( ItemCount > 0 ) EventGenerator.instance.UpdateRequstInviteNewMark( true );
		else EventGenerator.instance.UpdateRequstInviteNewMark( false );

		// When ResetPosition returns false, the row callback is run directly so rows still
		// refresh.
		if ( !uiGuildScroll.ResetPosition() ) uiGuildScroll.UpdateItemCallback();
		// Shows received invites against the fixed cap, for example "4/30".
		uiWaitCount.text = string.Format("{0}/{1}", ItemCount, 30 );
	}

	// 소켓으로 돌아온 거절 이벤트.
	void OnGuildDenyEvent( long guildidx, GuildEventType eventType )
	{
		// 초대 거절 이벤트에 관한 것만 보여줌.
		if( eventType != GuildEventType.GuildJoinRefuse ) return;
		
		// The guild is removed only when its index passes Global.IsValidValue; the list refreshes
		// in both cases.
		if ( Global.IsValidValue(guildidx) ) GuildSystemManager.instance.NoMemberRefuseGuildInvite(guildidx);
		UpdateGuildInfo(true);
	}
}
