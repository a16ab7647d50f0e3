/// <summary>
/// Value type of seven integer fields, copied in full on every assignment.
/// </summary>
public struct PathFinderNode {
    public int F;

    public int G;

    public int H;

    public int X;

    public int Y;

    public int PX;

    public int PY;
}
