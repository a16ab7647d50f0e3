/// <summary>
/// Select modes start at None = 0, and GeneCultureType has Gene plus a MaxNum count of 1.
/// </summary>
public enum GeneCultureSelectType
{
    None = 0,
    Random,
    Selectable,
}

public enum GeneCultureType
{
    Gene,
    MaxNum,
}
