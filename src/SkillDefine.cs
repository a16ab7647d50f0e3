/// <summary>
/// Where a skip state applies, the skill movement kinds, and a four-float delegate type for skill
/// movement.
/// </summary>
public enum SkipStateInWhere : byte
{
    None = 0,
    InBattle = 1,
    InUI = 2,
}
public enum SkillMoveType : int
{
    Rush = 0,
    Pull = 1,
    Push = 2,

}

public delegate float SkillMoveActionFunc(float a, float b, float c, float d);
