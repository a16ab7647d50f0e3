/// <summary>
/// Two direction kinds, numbered in order: Critical is 0 and CounterAttack is 1.
/// </summary>
public enum GameDirectionType
{
    Critical,
    CounterAttack
}
