/// <summary>
/// Pairs a long crs_idx with an int crs_exp value.
/// </summary>
public struct SetCrsExp
{
    public long crs_idx;
    public int crs_exp;
}
