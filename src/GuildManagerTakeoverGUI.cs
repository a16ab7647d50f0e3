/// <summary>
/// Takeover tab: lists the guild members with a button that hands the guild master over to one of them.
/// </summary>
public class GuildManagerTakeoverGUI : GuildManagerMemberTabGUI {

	protected override GuildManagerTabType tabType { get { return GuildManagerTabType.TakeOver; } }
	protected override GuildManageType manageType { get { return GuildManageType.Takeover; } }
}
