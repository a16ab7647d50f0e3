using UnityEngine;

/// <summary>
/// The owner dies: the kill conditions and the battle's bookkeeping run and the die handlers are
/// called at once; the hit animation plays out, then the dead handlers are called and the state
/// exits. Nothing can interrupt it.
/// </summary>
public class DeathState : GameStateWithAsset
{
	protected override AnimationType animationType { get { return AnimationType.Hit1; } }
	protected override WrapMode wrapMode { get { return WrapMode.Once; } }

	public override bool IsEndable()
	{
		return false;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		GameRule.CheckKillPrecondition(this.owner);
		BattleManager.instance.HandleDeadCharacter(this.owner);

		this.owner.CallDieHandler();
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

		this.owner.CallDeadHandler();
		Exit();
	}
}
