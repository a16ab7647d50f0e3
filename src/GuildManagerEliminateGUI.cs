/// <summary>
/// Eliminate tab: lists the guild members with an eliminate button; the master and the player cannot be chosen.
/// </summary>
public class GuildManagerEliminateGUI : GuildManagerMemberTabGUI {

	protected override GuildManagerTabType tabType { get { return GuildManagerTabType.Eliment; } }
	protected override GuildManageType manageType { get { return GuildManageType.Eliminate; } }
}
