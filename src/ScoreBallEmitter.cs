/*
 * Spawns a chain of score-ball UI effects, one ball at a time. Each ball flies along one of the
 * configured paths and ends with the explosion effect that matches its type. Emit and
 * EmitWithCallBack return early when the path list is empty and otherwise hand off to DoEmit.
 * DoEmit spawns a ball, picks and fires a path, then starts a zero-length HOTween tween whose
 * random delay acts as a timer. The tween's completion handler calls DoEmit again with one fewer
 * remaining ball. The callback and its parameter are held on the emitter and copied onto every
 * ball spawned afterwards.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScoreBallEmitter : MonoBehaviour
{
    [HideInInspector]
    public GameObject effectObject;

    ScoreBall.CompleteDelegate	callBackMethod;
    object						callBackParam;

    [SerializeField]
    Vector3Path[] _pathlist = new Vector3Path[0];
    [SerializeField]
    float _minDelayBetweenBall = 0.25f;
    [SerializeField]
    float _maxDelayBetweenBall = 0.5f;

    public Vector3Path[] pathlist { get { return _pathlist; } set { _pathlist = value; } }
    public float minDelayBetweenBall { get { return _minDelayBetweenBall; } set { _minDelayBetweenBall = value; } }
    public float maxDelayBetweenBall { get { return _maxDelayBetweenBall; } set { _maxDelayBetweenBall = value; } }

    public void Emit(EffectId effectType, int count, int intensity, int pathIndex = -1)
    {
        if (pathlist.Length <= 0)
            return;

        DoEmit(effectType, count, intensity, pathIndex);
    }

    public void EmitWithCallBack(EffectId effectType, int count, int intensity, int pathIndex = -1, GameObject followObject = null, ScoreBall.CompleteDelegate callBack = null, object param = null)
    {
        // The callback is stored even when the path list is empty and nothing is emitted. Every
        // later DoEmit call, including the delayed ones, reads these fields.
        callBackMethod = callBack;
        callBackParam = param;

        if (pathlist.Length <= 0)
            return;

        DoEmit(effectType, count, intensity, pathIndex, followObject);
    }

    void DoEmit(EffectId effectType, int remainCount, int intensity, int pathIndex = -1, GameObject followObject = null)
    {
        // Stays None for any effect type not listed, and None is then passed to the ball as its
        // explosion.
        EffectId exploseType = EffectId.None;

        switch (effectType)
        {
            case EffectId.ScoreBallCoop:
                exploseType = EffectId.ScoreBallExplosionCoop;
                break;

            case EffectId.ScoreBallJob:
                exploseType = EffectId.ScoreBallExplosionJob;
                break;

            case EffectId.ScoreBallMovExplosioning:
                exploseType = EffectId.ScoreBallExplosionMoving;
                break;

            case EffectId.ScoreBallDirection:
                exploseType = EffectId.ScoreBallExplosionDirection;
                break;

            case EffectId.EquipDisassemblyJackpop:
                exploseType = EffectId.EquipDisassemblyJackpopEnd;
                break;
        }

        // If the effect cannot be played, the chain stops here and no later balls are scheduled.
        GameObject ballEffect = EffectManager.PlayUIEffect(effectType, gameObject, true);
        if (ballEffect == null)
            return;

        // Only the most recently spawned ball is kept here.
        effectObject = ballEffect;

        var scoreBall = ballEffect.AddComponent<ScoreBall>();
        if (scoreBall == null)
            return;

        scoreBall.callbackMethod = callBackMethod;
        scoreBall.callBackParam = callBackParam;

        // Reparents the ball under the GUI manager's UI anchor, so it is no longer a child of the
        // emitter.
        ballEffect.transform.parent = GUIManager.instance.uiAnchor.gameObject.transform;

        var runPathIndex = 0;

        // set index
        if (Global.IsValidValue(pathIndex) && pathlist.Length > pathIndex)
        {
            runPathIndex = pathIndex;
        }
        else
        {
            var stageType = GameStageType.Normal;
            if (GameStage.instance != null)
                stageType = GameStage.instance.stageType;

            // guild raid
            if (stageType == GameStageType.GuildRaidDungeon)       // 0:normal, 1:sub, 2 : guild emblem
            {
                // In guild raid dungeons the path is drawn from index 2 up to the last index; in
                // other stages it is drawn from the first two paths.
                runPathIndex = UtilFunc.RandomRange(2, pathlist.Length - 1);
            }
            else
            {
                 runPathIndex = UtilFunc.RandomRange(0, 1);
            }
        }

        var itemPath = runPathIndex;
        // Clamps a random index that is past the end of the list. For example, with one path and a
        // random result of 1, itemPath becomes 0.
        if (itemPath >= pathlist.Length)
            itemPath = pathlist.Length - 1;

        var path = pathlist[itemPath];

        // fire
        scoreBall.Emit(path.path, 0, path.playTime, path.easeType, exploseType, intensity, followObject);

        // next loop before delay
        remainCount--;
        if (remainCount <= 0)
            return;

        // The tween moves localPosition to its current value over zero seconds, so it only serves
        // as a delay of, for example, 0.25 to 0.5 seconds. The OnComplete parameter order must
        // match the casts in OnCompleteWatingDelay, and the path used now is passed as the
        // explicit index for the next ball.
        var delayTime = UtilFunc.RandomRange(minDelayBetweenBall, maxDelayBetweenBall);
        HOTween.To(transform, 0.0f,
            new TweenParms().Prop("localPosition", transform.localPosition).Delay(delayTime).OnComplete(OnCompleteWatingDelay, effectType, remainCount, intensity, runPathIndex));
    }

    void OnCompleteWatingDelay(TweenEvent tweenEvent)
    {
        // Unpacks the parameters in the order they were packed: effect type, remaining count,
        // intensity, path index.
        DoEmit((EffectId)((object[])tweenEvent.parms)[0], (int)((object[])tweenEvent.parms)[1],
                (int)((object[])tweenEvent.parms)[2], (int)((object[])tweenEvent.parms)[3]);
    }
}
