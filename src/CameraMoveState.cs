/*
 * Moves the camera to the owner's tile and, after the same duration, re-enables camera movement
 * and exits; the duration is the shared cameraMovingTime divided by the game time scale, and an
 * owner without a tile exits at once.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class CameraMoveState : GameTurnState
{
    public static float cameraMovingTime { get; set; }      // 카메라 이동시간.

    public CameraMoveState()
        : base()
    {
    }

    public override bool IsEndable()
    {
        return true;
    }

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);
    }

    public override void Start()
    {
        base.Start();

        GameMapTile camTile = owner.assets.tile;
        if (camTile != null)
        {
            // A time scale of 0 counts as 1 to avoid dividing by zero. Example: cameraMovingTime
            // 0.6 at time scale 2 gives 0.3.
            float speed = UtilFunc.IsEqualFloat(GameConfig.instance.timeScale, 0.0f) ? 1f : GameConfig.instance.timeScale;
            float camMoveTime = cameraMovingTime / speed;
            GameCamera.MoveTo(camTile, camMoveTime);
            UtilFunc.DelayedCall(camMoveTime, new TweenDelegate.TweenCallbackWParms(OnCompleteState), new object[0]);
        }
        else
        {
            Exit();
        }
    }

    private void OnCompleteState(TweenEvent tweenEvent)
    {
        GameCamera.instance.EnableMoveCamera();

        Exit();
    }
}
