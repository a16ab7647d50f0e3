/// <summary>
/// Nine screen anchors, numbered 0 to 8 row by row from the upper left.
/// </summary>
public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}
