/// <summary>
/// Order of the PVP matching list: as the server sends it, or by team CP.
/// </summary>
public enum PVPMatchingPartyListSortType
{
	DefaultOrder = 0,
	CpUpOrder,
	CpDownOrder,
}
