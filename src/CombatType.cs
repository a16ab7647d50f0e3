/// <summary>
/// Combat roles valued 1 to 5; None is 0 and Max is 6.
/// </summary>
public enum CombatType : byte
{ 
    None=0,
    Defense =1,
    Offense =2,
    Balance =3,
    Scope =4,
    Support =5,
    Max =6,
}
