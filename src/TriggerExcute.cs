/// <summary>
/// Pairs a phase index with whether a trigger occurred.
/// </summary>
public struct TriggerExcute
{
    public int phaseidx;
    public bool IsOccurTrigger;
}
