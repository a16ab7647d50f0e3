/// <summary>
/// Moments at which another skill can be cast, numbered from StartTurn at zero.
/// </summary>
public enum CastOtherSkillTiming
{
    StartTurn,
    BeforeDeath,
    KillEnemy,
    SkillHitToEnermy,
    SkillHitToAlly,
    SkillHitToAnyone,
    ReadyAction,
    BeforeDeathNoAni,
    AllyIsKilled,
    SkillHitCiritical,
    SkillHitToEnermyAndAlly,
}
