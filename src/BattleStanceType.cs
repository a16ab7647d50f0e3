/// <summary>
/// Two battle stances, Normal and Defense, with Max at 2 as their count.
/// </summary>
public enum BattleStanceType
{
    Normal,
    Defense,
    Max,
}
