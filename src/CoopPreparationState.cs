using UnityEngine;

/// <summary>
/// Before a cooperation attack: the owner turns to its partner (the first parameter, a
/// Character) and waits in idle until the states queued behind it take over.
/// </summary>
public class CoopPreparationState : GameStateWithAsset
{
	private Character partner = null;

	protected override AnimationType animationType { get { return AnimationType.Idle; } }
	protected override WrapMode wrapMode { get { return WrapMode.Once; } }

	public Character coopPartner
	{
		get { return partner; }
	}

	public override bool IsEndable()
	{
		return true;
	}

	public override void Awake(params object[] parameters)
	{
		partner = null;
		if (parameters != null && parameters.Length > 0)
		{
			partner = parameters[0] as Character;
		}

		base.Awake(parameters);

		if (partner != null && owner != null && partner != owner)
		{
			Vector3 direction = partner.transform.position - owner.transform.position;
			direction.y = 0f;
			if (direction.sqrMagnitude > 0.0001f)
			{
				owner.transform.rotation = Quaternion.LookRotation(direction);
			}
		}
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();
		Exit();
	}
}
