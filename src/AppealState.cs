/*
 * Plays a caller-chosen animation once; when it ends and that animation was Appeal, the owner
 * switches to a looping Idle, and for any other animation nothing follows.
 */
using UnityEngine;

public class AppealState : GameStateWithAsset
{
    private AnimationType _animationType;

    protected override AnimationType animationType { get { return _animationType; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }

    public AppealState()
        : base()
    {
    }

    public override bool IsEndable()
    {
        return true;
    }

    public override void Awake(params object[] parameters)
    {
        // parameters[0] must hold the AnimationType; it is stored before base.Awake runs, so the
        // animationType override already returns it there.
        _animationType = (AnimationType)parameters[0];

        base.Awake(parameters);
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        if (_animationType == AnimationType.Appeal)
        {
            // 도발 시 대기 상태로 돌아감
            this.PlayAnimation(AnimationType.Idle, WrapMode.Loop);
        }
    }
}
