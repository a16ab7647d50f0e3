using UnityEngine;

/// <summary>
/// The defending side of a cooperation play: plays the hit animation once and exits.
/// </summary>
public class CoopDefenseState : GameStateWithAsset
{
	protected override AnimationType animationType { get { return AnimationType.Hit0; } }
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
