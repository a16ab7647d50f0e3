/// <summary>
/// Lord kinds Avatar 0 and Human 1, with MaxNum 2 as their count.
/// </summary>
public enum LordType
{
    Avatar      = 0,
    Human       = 1,
    MaxNum      = 2,
}
