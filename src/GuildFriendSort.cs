using System.Collections.Generic;

/// <summary>
/// Orders of the guild member and join request lists. Grade is the member's rank in the guild
/// (member_type, master first), then lord level.
/// </summary>
public static class GuildFriendSort
{
	public abstract class GuildMemberSortCompare : IComparer<GuildCustomMember>
	{
		public int Compare(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return CompareValue(lhs, rhs);
		}

		protected abstract int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs);
	}

	/// <summary>
	/// The order members joined (the list order): every pair compares equal.
	/// </summary>
	public class AddTypes : GuildMemberSortCompare
	{
		protected override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return 0;
		}
	}

	public class DecreaseGradeTypes : GuildMemberSortCompare
	{
		protected override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			int result = ((int)lhs.member_type).CompareTo((int)rhs.member_type);
			if (result != 0) return result;
			return CompareType.CompareValue((int)lhs.lord_level, (int)rhs.lord_level);
		}
	}

	public class IncreaseGradeTypes : GuildMemberSortCompare
	{
		protected override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			int result = ((int)rhs.member_type).CompareTo((int)lhs.member_type);
			if (result != 0) return result;
			return -CompareType.CompareValue((int)lhs.lord_level, (int)rhs.lord_level);
		}
	}

	public class LastLoginTimeDecreaseTypes : GuildMemberSortCompare
	{
		protected override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return rhs.last_play_date.CompareTo(lhs.last_play_date);
		}
	}

	public class NameTypes : GuildMemberSortCompare
	{
		protected override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return CompareType.CompareValue(lhs.guild_member_nick, rhs.guild_member_nick);
		}
	}
}
