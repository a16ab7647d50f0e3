/*
 * Builds and sends guild requests to the game server. Each Send method fills a packet object from
 * its arguments or from shared singletons, then passes it to _Send with a completion callback and
 * returns _Send's bool. Several methods reset PacketLockManager.instance.waitingServerTime to
 * zero: most before sending, the two ranking requests only after _Send succeeds. The raid result
 * path saves the packet as JSON before sending, so FallbackSendReqGuildRaidDungeonResult can later
 * reload it and send it again to the same callback.
 */
using NPA;
using System;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour, NPA.INPListenerType, NPA.INPListener, NPA.INPRecvNotificationListener, NPA.INPBannerListener, NPA.INPOnCloseListener, NPA.INPPlateListener, NPA.INPRuntimePermissionListener
{
	public enum NPALogoutRequestMode
	{
		Normal,
		LogoutFromGameServer,
		LogoutFromRestriction,
		GetCountryAfterLogout
	}

	public delegate void OnCloseStartBannerHandler();

	/// <summary>
	/// Shape of a sender that takes a URL, a packet object and a completion callback, and returns
	/// whether the send went out.
	/// </summary>
	private delegate bool Send(string url, object packetObject, WWWOnPacket onCompleteFunc);

	/// <summary>
	/// Uses the same packet as SendUnknownUserGuildVisit; only the callback that receives the reply
	/// differs.
	/// </summary>
	public bool SendNoMemberGuildVisit(long guildid)
	{
		Packet_GET_VISIT_GUILD pacekt = new Packet_GET_VISIT_GUILD();

		pacekt.guild_idx = guildid;

		PacketLockManager.instance.waitingServerTime = 0f;

		return _Send(NetworkDefine.urlGameServer, pacekt, OnGetNoMemberGuildVisit);
	}

	public bool SendUnknownUserGuildVisit(long guildid)
	{
		Packet_GET_VISIT_GUILD pacekt = new Packet_GET_VISIT_GUILD();

		pacekt.guild_idx = guildid;

		PacketLockManager.instance.waitingServerTime = 0f;

		return _Send(NetworkDefine.urlGameServer, pacekt, OnGetUnkownUserGuildVisit);
	}

	/// <summary>
	/// A leave request is a guild action packet with both flags at zero and the guild index.
	/// </summary>
	public bool SendMemberLeave(long guildidx)
	{
		Packet_REQ_DO_GUILD packet = new Packet_REQ_DO_GUILD();

		packet.do_flag = 0;
		packet.sub_do_flag = 0;
		packet.guild_idx = guildidx;

		return _Send(NetworkDefine.urlGameServer, packet, OnGetMemberLeave);
	}

	public bool SendRequestUnknownUserGuildInfo(long lordId, byte returnMsgType)
	{
		Packet_GET_FRIEND_GUILD_INFO pacekt = new Packet_GET_FRIEND_GUILD_INFO();

		pacekt.selected_lord_idx = lordId;

		PacketLockManager.instance.waitingServerTime = 0f;

		// Only 0 routes the reply to the friend guild info callback; any other value routes it to
		// the PvP callback.
		if (returnMsgType == 0)
		{
			return _Send(NetworkDefine.urlGameServer, pacekt, OnGetRequestFriendGuildInfo);
		}
		else
		{
			return _Send(NetworkDefine.urlGameServer, pacekt, OnGetRequestPvpGuildInfo);
		}
	}

	/// <summary>
	/// Sends an empty reward packet either way; type 0 picks the attendance count callback and any
	/// other value picks the new mark callback.
	/// </summary>
	public bool SendGetPreviousDayAttendanceCount(byte type)
	{
		Packet_GET_REWARD_GUILD pacekt = new Packet_GET_REWARD_GUILD();

		if (type == 0)
		{
			return _Send(NetworkDefine.urlGameServer, pacekt, OnGetPreviousDayAttendanceCount);
		}
		else
		{
			return _Send(NetworkDefine.urlGameServer, pacekt, OnGetPreviousDayNewMark);
		}
	}

	public bool SendGetAttendanceRewardList(int version)
	{
		Packet_GET_ATTENDANCE_GUILD_LIST packet = new Packet_GET_ATTENDANCE_GUILD_LIST();

		// The caller's version is sent as the attendance time index.
		packet.attendance_guild_time_idx = version;

		PacketLockManager.instance.waitingServerTime = 0f;

		return _Send(NetworkDefine.urlGameServer, packet, OnGetAttendanceReward);
	}

	public bool SendGetGuildMarkChange(long guildidx, short panel, short edge)
	{
		Packet_GUID_MARK pacekt = new Packet_GUID_MARK();

		pacekt.guild_idx = guildidx;
		pacekt.panel = panel;
		// The edge argument fills the packet's logo field.
		pacekt.logo = edge;

		PacketLockManager.instance.waitingServerTime = 0.0f;

		return _Send(NetworkDefine.urlGameServer, pacekt, OnGetGuildMarkChange);
	}

	public bool SendGuildRaidList()
	{
		Packet_GET_MAIN_RAID_GUILD pacekt = new Packet_GET_MAIN_RAID_GUILD();
		return _Send(NetworkDefine.urlGameServer, pacekt, OnGuildRaidList);
	}

	public bool SendGetGuildRaidMemberRanking()
	{
		Packet_GET_MY_RANK_LIST_GUILD packet = new Packet_GET_MY_RANK_LIST_GUILD();

		// Here the wait time is reset only when _Send reports success; on failure it is left
		// unchanged and false is returned.
		if (_Send(NetworkDefine.urlGameServer, packet, OnGetGuildRaidMemberRanking))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	public bool SendGetGuidlRaidGuildRanking(int rankingPageNum, GuildRaidGuildRankType rankType)
	{
		Packet_GET_RANK_LIST_GUILD packet = new Packet_GET_RANK_LIST_GUILD();

		packet.rank_page = rankingPageNum;
		packet.req_type = (int)rankType;

		if (_Send(NetworkDefine.urlGameServer, packet, OnGetGuildRaidGuildRanking))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	public bool SendStartGuildRaid(string dungeonID, long friend_idx, long friend_crs_idx, int teamCombatPower)
	{
		Packet_REQ_START_GAME_GUILD pacekt = new Packet_REQ_START_GAME_GUILD();

		pacekt.friend_idx = friend_idx;
		pacekt.dg_code = dungeonID;
		pacekt.combat_force = teamCombatPower;
		// The resource type and attack team are read from the dungeon and attack team managers at
		// send time, not taken from the arguments.
		pacekt.res_type = (int)DungeonManager.instance.guildRaidResourceType;
		pacekt.friend_crs_idx = friend_crs_idx;
		pacekt.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

		return _Send(NetworkDefine.urlGameServer, pacekt, OnStartGuildRaid);
	}

	public bool SendGameResultGuildRaid(int dungeonID, int dungeonKey, int lordGauge, int score, int scoreGrade)
	{
		Packet_REQ_RESULT_GAME_GUILD pacekt = new Packet_REQ_RESULT_GAME_GUILD();

		pacekt.dungeon_key = dungeonKey;
		pacekt.now_lord_gauge = lordGauge;
		// The dungeon id becomes an upper case hex string, so 255 becomes "FF".
		pacekt.clear_stage.dg_code = dungeonID.ToString("X");
		pacekt.clear_stage.score = score;
		pacekt.clear_stage.score_type = scoreGrade;

		// The compressed trace log is sent when a set score limit is reached, the score is zero or
		// less, an abusing score is recorded, or the dungeon or the lord user asks for a replay;
		// otherwise the replay field is an empty string.
		if ((BattleManager.instance.raidScoreManager.scoreLimitSet && score >= BattleManager.instance.raidScoreManager.scoreLimit)
			|| score <= 0
			|| AbusingScoreManager.instance.abusingScore > 0
			|| StatChangeTraceLogManager.instance.IsDungeonToSendReplay
			|| LordUserManager.instance.lordUser.replay)
		{
			pacekt.replay_data = StatChangeTraceLogManager.instance.CompressedTraceLog();
		}
		else
		{
			pacekt.replay_data = String.Empty;
		}

		// Clears the limit after every result, so the next result has no limit unless one is set
		// again.
		BattleManager.instance.raidScoreManager.scoreLimitSet = false;
		BattleManager.instance.raidScoreManager.scoreLimit = 0;

		// Saved before sending, so the fallback below can rebuild and resend this exact packet.
		ES2.Save<string>(UtilFunc.JsonSerialize(pacekt), Global.tagSave);

		return _Send(NetworkDefine.urlGameServer, pacekt, OnGameResultGuildRaid);
	}

	public void FallbackSendReqGuildRaidDungeonResult(MessageBoxResult result)
	{
		// Reloads the packet saved by SendGameResultGuildRaid; the message box result is not used
		// and _Send's return value is dropped.
		var jsonObject = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(ES2.Load<string>(Global.tagSave));
		_Send(NetworkDefine.urlGameServer, jsonObject, OnGameResultGuildRaid);
	}


	public bool SendCheckGuildRaidKey(int dungeonID, int dungeonKey)
	{
		Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY packet = new Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY();
		// Uses lower case hex here, so 255 becomes "ff"; the week count is taken from
		// GuildRaidManager.
		packet.dg_code = dungeonID.ToString("x");
		packet.dg_key = dungeonKey;
		packet.week_count = GuildRaidManager.instance.weekCount;

		return _Send(NetworkDefine.urlGameServer, packet, OnCheckGuildRaidKey);
	}
	public bool SendSetGuildRaidMercenary(GuildRaidHiredSoldierInfo guildRaidMercenaryInfo)
	{
		// A null info logs an error and returns false without sending anything.
		if (guildRaidMercenaryInfo == null)
		{
			Debug.LogError("guildRaidMercenaryInfo == null");
			return false;
		}

		Packet_SET_HIRED_GUILD packet = new Packet_SET_HIRED_GUILD();
		packet.guild_hired_soldier_info = guildRaidMercenaryInfo;

		return _Send(NetworkDefine.urlGameServer, packet, OnSetGuildRaidMercenary);
	}
}
