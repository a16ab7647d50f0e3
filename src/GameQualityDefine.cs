/// <summary>
/// Three scoring enums: grades from SS down to B with MaxNum closing the range, score table kinds,
/// and ScoreType bit flags that can be combined.
/// </summary>
public enum ScoreGradeType : byte
{
    None = 0,

    SS,
    S,
    A,
    B,

    MaxNum
}
public enum ScoreTableType : byte
{
    Score = 0,
    EXP,
    Gold,
    Equipment,
    Monster,
    Manastone,
    Gene,
    None
}
[System.Flags]
public enum ScoreType
{
    None = 0,
    Topography = 1 << 0,
    Cooperation = 1 << 1,
    Direction = 1 << 2,
    Synastry = 1 << 3,
    NormalKill = 1 << 4,
    OverKill = 1 << 5,
    OneKill = 1 << 6,
    LordSkill = 1 << 7
}
