/*
 * Plays the spawn effect on the owner once, choosing the monster or player variant, alongside a
 * one-shot idle animation, and exits when the animation ends.
 */
using UnityEngine;

public class SpawnState : GameStateWithAsset
{
    protected override AnimationType animationType { get { return AnimationType.Idle; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
	{
        base.Awake(parameters);
    }

    public override void Start()
	{
        base.Start();

        // Any owner that is not a Monster gets the player spawn effect.
        EffectId eid = (this.owner is Monster ? EffectId.Spawn_Monster : EffectId.Spawn_Player);
        EffectManager.PlayEffect(eid, this.ownerGo, true, true);
    }

	protected override void OnEndFrame()
	{
        base.OnEndFrame();

        this.Exit();
    }
}
