using System.Collections.Generic;

/// <summary>
/// Orders of the guild lists.
/// </summary>
public static class GuildSort
{
	/// <summary>
	/// Guild history, oldest entry first.
	/// </summary>
	public class GuildOldHistory : IComparer<GuildHistory>
	{
		public int Compare(GuildHistory lhs, GuildHistory rhs)
		{
			return lhs.action_time.CompareTo(rhs.action_time);
		}
	}

	/// <summary>
	/// Recommended guilds, most members first.
	/// </summary>
	public class GuildMaxMember : IComparer<GuildCustomInfo>
	{
		public int Compare(GuildCustomInfo lhs, GuildCustomInfo rhs)
		{
			return CompareType.CompareValue((int)lhs.guild_count, (int)rhs.guild_count);
		}
	}
}
