/*
 * Holds a dying character in a one-shot Hit0 animation with a normal texture swap while a lord
 * skill is acting. It then clears the owner's states and queues AnnihilationState or DeathState,
 * depending on before-death skills.
 */
using UnityEngine;

public class DeferredDyingState : GameStateWithAsset
{
    protected override AnimationType animationType { get { return AnimationType.Hit0; } }
    protected override WrapMode wrapMode { get { return WrapMode.Once; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        this.owner.assets.StartTextureSwapAnimation(DamageType.Normal);
    }

    public override void Update()
    {
        base.Update();

        // This is checked every frame, so death resolution waits until the lord skill finishes
        // acting.
        if(!BattleManager.instance.isLordSkillActing)
        {
            Exit();
            this.owner.states.PopAllState();

            if(this.owner.CastBeforeDeathTimingSkill()) // If any skills canceled death
                this.owner.states.PushToBack<AnnihilationState>();
            else // Death without any skill.
                this.owner.states.PushToBack<DeathState>();
        }
    }
}
