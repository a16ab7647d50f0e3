/// <summary>
/// Text placements in a byte: values 0 to 6 are named by side or corner, and values 7 to 14
/// relative to an object.
/// </summary>
public enum TextPlacement : byte
{
    Center = 0,
    Left = 1,
    Right = 2,
    LeftUpper = 3,
    RightUpper = 4,
    LeftBottom = 5,
    RightBottom = 6,
    ObjectUpper = 7,
    ObjectBottom = 8,
    ObjectRight = 9,
    ObjectLeft = 10,
    ObjectLeftUpper = 11,
    ObjectLeftBottom = 12,
    ObjectRightUpper = 13,
    ObjectRightBottom = 14,
}
