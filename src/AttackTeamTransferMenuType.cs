/// <summary>
/// Menu transfer kinds, each named source to destination, with None as zero.
/// </summary>
public enum AttackTeamTransferMenuType
{
    None,
    AttackTeamToHeroInventory,
    AttackTeamToDungeonDetail,
    HeroMenuToAttackTeam,
    PVPTeamToPVPMenu,
    DimensionTeamToDungeonDetail
}
