/// <summary>
/// On Awake, checks the kill precondition, lets the battle manager handle the dead owner, fires its
/// die and dead handlers, then exits.
/// </summary>
public class AnnihilationState : GameState
{
    public override bool IsEndable() { return false; }

    public override void Awake(params object[] parameters)
	{
        base.Awake(parameters);

        GameRule.CheckKillPrecondition(this.owner);
        BattleManager.instance.HandleDeadCharacter(this.owner);

        this.owner.CallDieHandler();
        this.owner.CallDeadHandler();

        this.Exit();
    }
}
