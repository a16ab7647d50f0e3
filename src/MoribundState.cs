/*
 * Plays a one-shot hit reaction for a damaged character, using Hit1 for a critical and Hit0
 * otherwise, along with a damage-type texture swap. It ends early once a DyingState is present
 * among the owner's states.
 */
using UnityEngine;

public class MoribundState : GameStateWithAsset
{
    private bool isCritical = false;

    protected override AnimationType animationType { get { return (this.isCritical == true ? AnimationType.Hit1 : AnimationType.Hit0); } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
    {
        BattleManager.instance.RegisterMoribundCastee(this.owner);

        DamageType damageType = DamageType.Normal;
        if (parameters != null && parameters.Length == 2)
        {
            this.isCritical = (bool)parameters[0];
            // The damage type arrives boxed as a byte and is unboxed before the cast to
            // DamageType.
            damageType = (DamageType)(byte)parameters[1];
        }

        base.Awake(parameters);

        this.owner.assets.StartTextureSwapAnimation(damageType);
    }

    public override void Update()
    {
        base.Update();

        if (this.owner.states.HasState<DyingState>() == true)
            this.Exit();
    }
}
