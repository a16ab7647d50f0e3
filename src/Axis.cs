/// <summary>
/// Byte-backed three-dimensional axes: X is 0, Y is 1, Z is 2.
/// </summary>
public enum Axis : byte
{
    X, Y, Z
}
