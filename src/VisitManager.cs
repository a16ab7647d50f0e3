/*
 * Starts a visit to another player's lord from several UI contexts. VisitUnknownUser records the
 * lord and the calling window with GuildSystemManager, then dispatches by visit mode. Each mode
 * checks a local visit cache. On a miss it stores the mode as reserved and sends a network
 * request. On a hit it applies any stored guild info and switches the GUI into visit mode right
 * away. Guild info for visitors is stored per lord ID beforehand through SetVisitMemberGuildInfo.
 */
using System.Collections.Generic;
using UnityEngine;


public class VisitManager
{
	/// <summary>
	/// Keyed by lord ID; only the first info stored for a lord is kept.
	/// </summary>
	private Dictionary<long, GuildCustomInfo> reserveVisitorGuild = new Dictionary<long, GuildCustomInfo>();
	
	private static readonly VisitManager _instance = new VisitManager();
	public static VisitManager instance { get { return _instance; } }


	public VisitManager()
	{

	}

	public void Clear ()
	{
		ClearVisitGuildInfo();
	}

	public void ClearVisitGuildInfo()
	{
		if(reserveVisitorGuild != null)
		{
			reserveVisitorGuild.Clear();
		}
	}

	public void SetVisitMemberGuildInfo(long lordidx , GuildInfo info )
	{
		// Duplicates are ignored, so later info for the same lord does not replace the earlier
		// entry until ClearVisitGuildInfo runs.
		if( true == reserveVisitorGuild.ContainsKey(lordidx) )
			return;

		GuildCustomInfo temp = new GuildCustomInfo(info , GuildVisitType.Visitor);
		reserveVisitorGuild.Add(lordidx , temp );
	}

	private void SetVisitMode(long lordidx)
	{
		GuildCustomInfo customInfo;

		// Lords without stored guild info leave GuildSystemManager unchanged.
		if(reserveVisitorGuild.TryGetValue( lordidx , out customInfo))
		{
			GuildSystemManager.instance.SetVisitGuildInfo(customInfo);
		}
	}

	public void VisitUnknownUser(WindowType windowType, VisitMode visitmode, long lordId)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Pushed for every mode. Modes not listed below push no window type and start no visit.
		GuildSystemManager.instance.PushVisitLord(lordId);

		switch(visitmode)
		{
			case VisitMode.Friend:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitFriendMode(visitmode, lordId);
				break;

			case VisitMode.PVPResult:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitPvpResultMode(visitmode,lordId);
				break;

			case VisitMode.PVP:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitPvpMode(visitmode,lordId);
				break;

			case VisitMode.ChattingFriend:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitChatFriendMode(visitmode,lordId);
				break;

			case VisitMode.InfinityRanking:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitInfinityDungeonRankingMode(visitmode,lordId);
				break;

			case VisitMode.VisitGuildMember:
				GuildSystemManager.instance.PushVisitMode(windowType);
				VisitGuildVisitMemberMode(visitmode,lordId);
				break;
		}
	}

	private void VisitFriendMode (VisitMode visitmode, long lordId)
	{
		if(AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			// On a miss, only the reserved mode and the request are set up; the GUI is not
			// switched here.
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(lordId);
		}
		else
		{
			SetVisitMode(lordId);

			EventGenerator.instance.UpdateGuildLobbyClose();

			GUIManager.instance.SetVisitMode(visitmode, lordId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}
	
	private void VisitPvpResultMode (VisitMode visitmode, long lordId)
	{
		// Checks, requests and shows the PVP opponent's user ID rather than lordId. Only the guild
		// info lookup uses lordId.
		if(! PVPManager.instance.visiteePVPTeam.IsExistVisitCacheData(PVPManager.instance.oppPVPTeam.userId))
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitPVPUser(PVPManager.instance.oppPVPTeam.userId);
		}
		else
		{
			SetVisitMode(lordId);

			EventGenerator.instance.UpdateGuildLobbyClose();

			GUIManager.instance.SetVisitMode(visitmode, PVPManager.instance.oppPVPTeam.userId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}
	
	private void VisitPvpMode (VisitMode visitmode, long lordId)
	{
		if(! PVPManager.instance.visiteePVPTeam.IsExistVisitCacheData(lordId))
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitPVPUser(lordId);
		}
		else
		{
			SetVisitMode(lordId);

			EventGenerator.instance.UpdateGuildLobbyClose();

			GUIManager.instance.SetVisitMode(visitmode, lordId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}

	private void VisitChatFriendMode (VisitMode visitmode, long lordId)
	{
		// Closes the guild lobby window first if it is open, in addition to the close event on the
		// hit path.
		if(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI))
		{
			GUIManager.instance.CloseWindow(WindowType.GuildLobbyGUI);
		}

		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(lordId);
		}
		else
		{
			SetVisitMode(lordId);

			EventGenerator.instance.UpdateGuildLobbyClose();

			GUIManager.instance.SetVisitMode(visitmode, lordId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}

	private void VisitInfinityDungeonRankingMode (VisitMode visitmode, long lordId)
	{
		// Lord and region are recorded before the cache check, so they are set on both paths.
		DungeonInfinityRankingManager.instance.currentVisitLordID = lordId;
		DungeonInfinityRankingManager.instance.currentRegionID = DungeonManager.instance.curRegionId;

		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(lordId);
		}
		else
		{
			SetVisitMode(lordId);

			EventGenerator.instance.UpdateGuildLobbyClose();

			GUIManager.instance.SetVisitMode(visitmode, lordId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}

	private void VisitGuildVisitMemberMode (VisitMode visitmode, long lordId)
	{
		if (AttackTeamManager.instance.GetVisitCache(lordId) == null)
		{
			GUIManager.instance.visitReserveMode = visitmode;
			NetworkManager.instance.SendVisitFriend(lordId);
		}
		else
		{
			// Unlike the other modes, the hit path here does not call UpdateGuildLobbyClose.
			SetVisitMode(lordId);
			GUIManager.instance.SetVisitMode(visitmode, lordId);
			EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, -1);
		}
	}
}
