using UnityEngine;

/// <summary>
/// The attacking side of a cooperation play: plays the first skill animation once and exits.
/// The game state machine treats it like an attack.
/// </summary>
public class CoopOffenseState : GameStateWithAsset
{
	protected override AnimationType animationType { get { return AnimationType.Skill0; } }
	protected override WrapMode wrapMode { get { return WrapMode.Once; } }

	public override bool IsEndable()
	{
		return false;
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();
		Exit();
	}
}
