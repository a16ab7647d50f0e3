/// <summary>
/// Settles death at once: clears all states and queues AnnihilationState if a before-death skill
/// fired, otherwise DeathState.
/// </summary>
public class DyingState : GameState
{
    public override bool IsEndable() { return false; }

    public override void Awake(params object[] parameters)
	{
        base.Awake(parameters);

		this.Exit();
		this.owner.states.PopAllState();
	    
        if(this.owner.CastBeforeDeathTimingSkill()) // If any skills canceled death
            this.owner.states.PushToBack<AnnihilationState>();
        else // Death without any skill.
            this.owner.states.PushToBack<DeathState>();
    }
}
