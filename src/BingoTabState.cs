/// <summary>
/// Bingo tabs: None is -1, so CheckTap is 0 and LineTap is 1.
/// </summary>
public enum BingoTabState
{
    None = -1,
	CheckTap,
    LineTap,
}
