/*
 * Plays a short idle-looped lead-in before a counterattack. Awake stores the target tile and
 * skill. Start turns the owner toward the tile, shows a counter mark at its HUD node and directs
 * the camera. Half a second later the callback exits this state and queues a counter-type
 * PassiveAttackState, followed by an IdleState.
 */
using UnityEngine;

public class CounterAttackState : GameStateWithAsset
{
    private GameMapTile castTargetTile = null;
    private Skill castSkill = null;

    protected override AnimationType animationType { get { return AnimationType.Idle; } }
    protected override WrapMode wrapMode { get { return WrapMode.Loop; } }

    public override bool IsEndable() { return true; }

	public override void Awake(params object[] parameters)
	{
        // Only a two-element array is parsed; with any other count the tile and skill stay null
        // and base.Awake still runs.
        if (parameters != null && parameters.Length == 2)
        {
            this.castTargetTile = parameters[0] as GameMapTile;
            if (this.castTargetTile == null)
            {
                Exit();
                return;
            }

            this.castSkill = parameters[1] as Skill;
            if(this.castSkill == null)
            {
                Exit();
                return;
            }
        }

        base.Awake(parameters);
    }

	public override void Start()
	{
        base.Start();

        owner.assets.LookAt(castTargetTile);
        GameObject counterMark = EffectManager.PlayEffect(EffectId.CounterAttack, EffectManager.instance.gameObject, true, true);
        if(counterMark != null)
        {
            counterMark.transform.position = owner.assets.template.hudNode.transform.position;
        }
        GameCamera.instance.DirectionCounterAttack();
        UtilFunc.DelayedCall(0.5f, new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(OnStartCounterAttack));
    }

    void OnStartCounterAttack(Holoville.HOTween.TweenEvent tweenEvent)
    {
        // Only Player or PVPMonster owners play the counter voice line.
        if (owner is Player || owner is PVPMonster)
            JPVoiceTableManager.instance.PlayJPVoice(owner.data.id, JPVoiceType.Counter);

        this.Exit();

        // The passive attack gets the stored tile and skill plus SkillAttackType.Counter, with
        // BattleManager.OnPassiveAttackStateExit passed alongside; IdleState is queued at the back
        // to follow it.
        this.owner.states.PushAsNext<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, this.castTargetTile, this.castSkill, SkillAttackType.Counter);
        this.owner.states.PushToBack<IdleState>();
    }
}
