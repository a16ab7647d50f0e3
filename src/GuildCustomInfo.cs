using System;
using System.Collections.Generic;

/// <summary>
/// A guild as the client keeps it: the server GuildInfo plus the local join request flag.
/// It can also be rebuilt from the line GuildFileManager saves
/// (lordID|guild_idx|name|master name|state|member type|master lord idx).
/// </summary>
public class GuildCustomInfo : GuildInfo
{
	private GuildVisitType _visitType = GuildVisitType.None;
	private bool _IsJoinRequest = false;

	public GuildVisitType visitType
	{
		get
		{
			return _visitType;
		}
	}

	// 가입 신청 여부
	public bool IsJoinRequest
	{
		get
		{
			return _IsJoinRequest;
		}
		set
		{
			_IsJoinRequest = value;
		}
	}

	public GuildCustomInfo()
	{
	}

	public GuildCustomInfo(GuildInfo info, GuildVisitType visitType)
	{
		_visitType = visitType;
		UpdateInfo(info);
	}

	/// <summary>
	/// Fields missing from a short or damaged line keep their defaults.
	/// </summary>
	public GuildCustomInfo(string[] saveData)
	{
		if (saveData == null)
			return;

		long longValue;
		int intValue;

		if (saveData.Length > 1 && long.TryParse(saveData[1], out longValue))
			guild_idx = longValue;
		if (saveData.Length > 2)
			guild_name = saveData[2];
		if (saveData.Length > 3)
			guild_master_name = saveData[3];
		if (saveData.Length > 4 && int.TryParse(saveData[4], out intValue))
			guild_state = intValue;
		if (saveData.Length > 6 && long.TryParse(saveData[6], out longValue))
			guild_master_lord_idx = longValue;
	}

	public void UpdateInfo(GuildInfo info)
	{
		if (info == null)
			return;

		guild_idx = info.guild_idx;
		guild_name = info.guild_name;
		guild_count = info.guild_count;
		guild_max_count = info.guild_max_count;
		guild_intro = info.guild_intro;
		guild_emblem_panel = info.guild_emblem_panel;
		guild_emblem_logo = info.guild_emblem_logo;
		guild_level = info.guild_level;
		guild_exp = info.guild_exp;

		guild_notice = info.guild_notice;
		guild_state = info.guild_state;
		reg_date = info.reg_date;
		guild_master_name = info.guild_master_name;
		guild_master_lord_idx = info.guild_master_lord_idx;
	}

	/// <summary>
	/// The guild mark as GameRule.ParsingGuildMark gives it: mark, mark colour, edge, edge colour.
	/// </summary>
	public string[] ParsingGuildMarkData()
	{
		return GameRule.instance.ParsingGuildMark(guild_emblem_panel, guild_emblem_logo);
	}
}
