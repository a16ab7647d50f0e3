using UnityEngine;

/// <summary>
/// The owner is hit: plays the hit animation with the texture swap of a normal hit once, then
/// exits. The character returns to idle without ending its action.
/// </summary>
public class DamageState : GameStateWithAsset
{
	protected override AnimationType animationType { get { return AnimationType.Hit0; } }
	protected override WrapMode wrapMode { get { return WrapMode.Once; } }

	public override bool IsEndable()
	{
		return true;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		if (owner != null && owner.assets != null)
		{
			owner.assets.StartTextureSwapAnimation(DamageType.Normal);
		}
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();
		Exit();
	}
}
