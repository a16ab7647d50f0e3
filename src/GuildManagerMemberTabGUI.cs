/*
 * Shows the guild members in a recycled scroll list, with the master moved to the front, plus a
 * member count label. Each subclass only picks the tab type passed to every row and the manage
 * type whose result events refresh the list. The list is rebuilt from GuildSystemManager on
 * enable, on OpenWindow, and whenever EventGenerator reports a member manage result of that type.
 * Scroll setup is retried on each refresh until the prefab window is available.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guild manager tab that lists the guild members, each with the button of the tab's own action.
/// </summary>
public abstract class GuildManagerMemberTabGUI : WindowGUI {

	/// <summary>
	/// Passed to each row's UpdateDisplay, which shows only the button for this tab.
	/// </summary>
	protected abstract GuildManagerTabType tabType { get; }
	/// <summary>
	/// Only manage results of this type trigger a refresh, so the Takeover tab ignores an Eliminate
	/// result.
	/// </summary>
	protected abstract GuildManageType manageType { get; }

	#region variables
	[ SerializeField ] [ UsedImplicitly ] private UIScrollView2 uiGuildScroll = null;
	[ SerializeField ] [ UsedImplicitly ] private UILabel uiLabelMemberCount = null;
	#endregion variables

	#region private variable
	/// <summary>
	/// Holds the manager's own list reference, not a copy, or an empty list when the manager has
	/// none.
	/// </summary>
	private List< GuildCustomMember > guildmemberlist = new List< GuildCustomMember >();
	private bool isInitScroll = false;
	#endregion private variables

	#region override 
	protected override void Awake()
	{
		InitScroll();
	}

	protected override void OnEnable()
	{
		// Removing before adding keeps a second subscription from piling up if OnEnable runs again
		// without OnDisable in between.
		EventGenerator.instance.OnGuildMasterRequestMember -= OnUpdateGuildMemberEvent;
		EventGenerator.instance.OnGuildMasterRequestMember += OnUpdateGuildMemberEvent;

		UpdateGuildMemberInfo();
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildMasterRequestMember -= OnUpdateGuildMemberEvent;
	}

	public override bool OpenWindow()
	{
		bool result = base.OpenWindow();
		UpdateGuildMemberInfo();
		return result;
	}
	#endregion override

	#region private : msg update UIMember
	private void InitScroll()
	{
		if( isInitScroll || uiGuildScroll == null )
		{
			return;
		}

		WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		if( prefab == null || prefab.guildMemberListItem == null )
		{
			return;
		}

		// Starts with zero rows; the real count comes later through UpdateTotalCount.
		uiGuildScroll.Init( 0, UpdateItemsAsDraggable, prefab.guildMemberListItem.gameObject );
		isInitScroll = true;
	}

	private void UpdateGuildMemberInfo()
	{
		InitScroll();

		List< GuildCustomMember > memberlist = GuildSystemManager.instance.guilduserinfo.guildMemberList;
		guildmemberlist = ( memberlist != null ) ? memberlist : new List< GuildCustomMember >();

		// 마스터를 맨 앞에
		GuildSystemManager.instance.SwapGuildMember( GuildSwap.GuilMasterPriority, guildmemberlist );

		if( isInitScroll )
		{
			uiGuildScroll.UpdateTotalCount( guildmemberlist.Count );

			// When ResetPosition reports false, the rows are redrawn explicitly so they show the
			// new list.
			if( !uiGuildScroll.ResetPosition() )
			{
				uiGuildScroll.UpdateItemCallback();
			}
		}

		if( uiLabelMemberCount != null )
		{
			GuildCustomInfo guildinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
			uiLabelMemberCount.text = ( guildinfo != null ) ? string.Format( "{0}/{1}", guildinfo.guild_count, guildinfo.guild_max_count ) : string.Empty;
		}
	}

	private void UpdateItemsAsDraggable( UIListItem item, int index )
	{
		GuildMemberListItem memberItem = item.Target.GetComponent< GuildMemberListItem >();

		// Slots outside the list are hidden; for example, index 5 is hidden when there are five
		// members (indices 0 to 4).
		if( index < 0 || index >= guildmemberlist.Count )
		{
			memberItem.gameObject.SetActive(false);
			return;
		}

		memberItem.UpdateDisplay( tabType, index, guildmemberlist[ index ] );
		memberItem.gameObject.SetActive(true);
	}

	private void OnUpdateGuildMemberEvent( GuildManageType updatedType )
	{
		if( updatedType != manageType )
		{
			return;
		}

		UpdateGuildMemberInfo();
	}
	#endregion private : msg update UIMember
}
