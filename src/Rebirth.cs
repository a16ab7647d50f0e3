/// <summary>
/// Value pair holding the string crs_code and the integer now_grade.
/// </summary>
public struct Rebirth {
    public string crs_code;

    public int now_grade;
}
