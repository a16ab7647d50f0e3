/// <summary>
/// Holds one animation request (type, effect flag, repeat count and play-once flag), which
/// SetAnimationChangeData overwrites in place before each hand-off.
/// </summary>
public struct AnimationChangeData
{
    public AnimationType animationType;
    public bool IsShowEffect;
    public byte repeatCount;
    public bool isAnimationOnce;

    public void SetAnimationChangeData(AnimationType type, bool showEffect, byte repeat, bool isAniOnce)
    {
        animationType = type;
        IsShowEffect = showEffect;
        isAnimationOnce = isAniOnce;
        repeatCount = repeat;
    }
}
