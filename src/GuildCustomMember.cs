using System;
using System.Collections.Generic;

/// <summary>
/// A guild member (or a join request, or an invite candidate) as the client keeps it: the server
/// GuildMember plus the heroes built from its hired soldiers and the local invite flag.
/// </summary>
public class GuildCustomMember : GuildMember
{
	private InventoryCreatureData _creatureData = null;
	private InventoryCreatureData _guildMercenaryCreatureData = null;
	private bool _IsInvited = false;

	// 초대 여부
	public bool IsInvited
	{
		get
		{
			return _IsInvited;
		}
		set
		{
			_IsInvited = value;
		}
	}

	/// <summary>
	/// The member's representative hero (hired_soldier); built on first use when not made yet.
	/// </summary>
	public InventoryCreatureData creatureData
	{
		get
		{
			if (_creatureData == null)
				_creatureData = MakeCreatureData(hired_soldier);

			return _creatureData;
		}
	}

	/// <summary>
	/// The hero the member lends for the guild raid (hired_guild_soldier), null when none is set.
	/// </summary>
	public InventoryCreatureData guildMercenaryCreatureData
	{
		get
		{
			if (_guildMercenaryCreatureData == null)
				_guildMercenaryCreatureData = MakeCreatureData(hired_guild_soldier);

			return _guildMercenaryCreatureData;
		}
	}

	public GuildCustomMember()
	{
	}

	public GuildCustomMember(GuildMember member)
	{
		if (member == null)
			return;

		guild_lord_idx = member.guild_lord_idx;
		lord_level = member.lord_level;
		reg_date = member.reg_date;
		last_play_date = member.last_play_date;
		member_type = member.member_type;
		guild_member_nick = member.guild_member_nick;
		line = member.line;
		hired_soldier = member.hired_soldier;
		hired_guild_soldier = member.hired_guild_soldier;
		is_attendace = member.is_attendace;
	}

	public GuildCustomMember(LordFriend friend)
	{
		if (friend == null)
			return;

		guild_lord_idx = friend.friend_idx;
		lord_level = friend.lord_level;
		last_play_date = friend.last_play_date;
		guild_member_nick = friend.friend_nick;
		line = friend.line;
		hired_soldier = friend.hired_soldier;
	}

	/// <summary>
	/// Builds (again) both heroes from the hired soldier infos.
	/// </summary>
	public void CreateCreatureData()
	{
		_creatureData = MakeCreatureData(hired_soldier);
		_guildMercenaryCreatureData = MakeCreatureData(hired_guild_soldier);
	}

	/// <summary>
	/// The member as a friend entry, without ranking data.
	/// </summary>
	public LordFriend ChangeDataLordFirend()
	{
		LordFriend lordFriend = new LordFriend();
		lordFriend.list_idx = 0;
		lordFriend.friend_idx = guild_lord_idx;
		lordFriend.friend_nick = guild_member_nick;
		lordFriend.lord_level = lord_level;
		lordFriend.line = line;
		lordFriend.last_play_date = last_play_date;
		lordFriend.hired_soldier = hired_soldier;

		return lordFriend;
	}

	private static InventoryCreatureData MakeCreatureData(HiredInfo hiredInfo)
	{
		if (hiredInfo == null || string.IsNullOrEmpty(hiredInfo.crs_code))
			return null;

		return new InventoryCreatureData(hiredInfo, LordType.Game);
	}
}
