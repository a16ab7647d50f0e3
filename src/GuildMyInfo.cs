using System.Collections.Generic;

/// <summary>
/// The guild the user belongs to (or is visiting): its info, its members and the user's place in
/// it. While another guild is visited, the own guild is kept aside and comes back with
/// RestoreGuildMyInfo.
/// </summary>
public class GuildMyInfo
{
	#region Variable_Member

	private GuildCustomInfo _guildInfo = null;
	private List<GuildCustomMember> _guildMemberList = new List<GuildCustomMember>();
	private GuildUserType _userType = GuildUserType.NoMember;
	private int _currentMemberType = 0;

	private GuildCustomInfo _savedGuildInfo = null;
	private List<GuildCustomMember> _savedGuildMemberList = null;
	private GuildUserType _savedUserType = GuildUserType.NoMember;
	private int _savedMemberType = 0;

	#endregion // Variable_Member

	#region Property

	public GuildCustomInfo guildInfo
	{
		get { return _guildInfo; }
	}

	public List<GuildCustomMember> guildMemberList
	{
		get { return _guildMemberList; }
	}

	public string guildName
	{
		get { return (_guildInfo != null && _guildInfo.guild_name != null) ? _guildInfo.guild_name : string.Empty; }
	}

	public GuildState guildState
	{
		get { return _guildInfo != null ? (GuildState)_guildInfo.guild_state : GuildState.NormalState; }
	}

	public GuildUserType userType
	{
		get { return _userType; }
		set { _userType = value; }
	}

	/// <summary>
	/// The member type of the user in the guild (0 when not a member).
	/// </summary>
	public int currentMemberType
	{
		get { return _currentMemberType; }
	}

	/// <summary>
	/// Members who checked in today.
	/// </summary>
	public int GetTodayAttendanceMember
	{
		get
		{
			int count = 0;
			foreach (GuildCustomMember member in _guildMemberList)
			{
				if (member != null && member.is_attendace)
				{
					count++;
				}
			}
			return count;
		}
	}

	public bool isVisiting
	{
		get { return _savedGuildInfo != null; }
	}

	#endregion // Property

	#region Function

	private static long MyLordID()
	{
		LordUserManager manager = LordUserManager.instance;
		return (manager != null && manager.myLordData != null) ? manager.myLordData.lordID : Global.INVALID_VALUE_LONG;
	}

	private void SetMembers(List<GuildMember> members)
	{
		_guildMemberList = new List<GuildCustomMember>();
		if (members == null)
		{
			return;
		}
		foreach (GuildMember member in members)
		{
			if (member != null)
			{
				_guildMemberList.Add(member as GuildCustomMember ?? new GuildCustomMember(member));
			}
		}
	}

	/// <summary>
	/// The user's own guild and its members; the user's member type and user type follow from
	/// the member list.
	/// </summary>
	public void SetMyGuildInfo(GuildInfo info, List<GuildMember> members)
	{
		_savedGuildInfo = null;
		_savedGuildMemberList = null;
		_guildInfo = info != null ? new GuildCustomInfo(info, GuildVisitType.None) : null;
		SetMembers(members);

		long myLordID = MyLordID();
		GuildCustomMember me = GetGuildMemberLordIndex(myLordID);
		_currentMemberType = me != null ? me.member_type : 0;
		if (_guildInfo == null)
		{
			_userType = GuildUserType.NoMember;
		}
		else if (_guildInfo.guild_master_lord_idx == myLordID)
		{
			_userType = GuildUserType.Master;
		}
		else
		{
			_userType = GuildUserType.Member;
		}
	}

	public void UpdateMyGuidInfo(GuildInfo info)
	{
		if (info == null)
		{
			return;
		}
		if (_guildInfo == null)
		{
			_guildInfo = new GuildCustomInfo(info, GuildVisitType.None);
		}
		else
		{
			_guildInfo.UpdateInfo(info);
		}
	}

	/// <summary>
	/// Shows another guild: the own guild is kept aside until RestoreGuildMyInfo.
	/// </summary>
	public void SetVisitGuildInfo(GuildInfo info)
	{
		if (_savedGuildInfo == null)
		{
			_savedGuildInfo = _guildInfo ?? new GuildCustomInfo();
			_savedGuildMemberList = _guildMemberList;
			_savedUserType = _userType;
			_savedMemberType = _currentMemberType;
		}
		_guildInfo = info != null ? new GuildCustomInfo(info, GuildVisitType.Visitor) : null;
		_userType = GuildUserType.VisitMember;
		_currentMemberType = 0;
	}

	public void SetVisitGuildMemberInfo(List<GuildMember> members)
	{
		SetMembers(members);
	}

	/// <summary>
	/// Back from a visit: the own guild comes back.
	/// </summary>
	public void RestoreGuildMyInfo()
	{
		if (_savedGuildInfo == null)
		{
			return;
		}
		_guildInfo = _savedGuildInfo.guild_idx != 0 || string.IsNullOrEmpty(_savedGuildInfo.guild_name) == false ? _savedGuildInfo : null;
		_guildMemberList = _savedGuildMemberList ?? new List<GuildCustomMember>();
		_userType = _savedUserType;
		_currentMemberType = _savedMemberType;
		_savedGuildInfo = null;
		_savedGuildMemberList = null;
	}

	/// <summary>
	/// The user left or the guild was dissolved.
	/// </summary>
	public void RemoveGuildInfo()
	{
		_guildInfo = null;
		_guildMemberList = new List<GuildCustomMember>();
		_userType = GuildUserType.NoMember;
		_currentMemberType = 0;
		_savedGuildInfo = null;
		_savedGuildMemberList = null;
	}

	/// <summary>
	/// Index of the member with the lord id; when no member has that id, of the first member whose
	/// member type is the value (e.g. the master's type). -1 when none.
	/// </summary>
	public int GetGuildMemberIndex(long lordIdOrMemberType)
	{
		int index = _guildMemberList.FindIndex(e => e != null && e.guild_lord_idx == lordIdOrMemberType);
		if (index < 0)
		{
			index = _guildMemberList.FindIndex(e => e != null && e.member_type == lordIdOrMemberType);
		}
		return index;
	}

	public GuildCustomMember GetGuildMemberLordIndex(long lordID)
	{
		return _guildMemberList.Find(e => e != null && e.guild_lord_idx == lordID);
	}

	/// <summary>
	/// Moves the member at index to the front of the list.
	/// </summary>
	public void SetFirstGuildMember(int index)
	{
		if (index <= 0 || index >= _guildMemberList.Count)
		{
			return;
		}
		GuildCustomMember member = _guildMemberList[index];
		_guildMemberList.RemoveAt(index);
		_guildMemberList.Insert(0, member);
	}

	#endregion // Function
}
