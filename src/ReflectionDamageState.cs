/*
 * Applies reflected damage to the owner with a normal texture swap, then on the animation's last
 * frame exits and queues an IdleState as next.
 */
using UnityEngine;

public class ReflectionDamageState : GameStateWithAsset
{
    protected override AnimationType animationType { get { return AnimationType.None; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        // Parameters: [0] damage as a float, [1] change cause, [2] target tile info string; any
        // other count skips the damage but still plays the texture swap.
        if (parameters != null && parameters.Length == 3)
        {
            float damage = (float)parameters[0];
            StatChangeSet.Change.Cause cause = (StatChangeSet.Change.Cause)parameters[1];
            string targetTileInfo = (string)parameters[2];

            this.owner.stats.DamagedByReflection(null, damage, cause, targetTileInfo);
        }

        this.owner.assets.StartTextureSwapAnimation(DamageType.Normal);
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        Exit();
        this.owner.states.PushAsNext<IdleState>();
    }
}
