using UnityEngine;

/// <summary>
/// The invisible character of the system camp. On its turn it runs the stage's own scripted
/// events once.
/// </summary>
public class Ruler : Character
{
	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Ruler;
		assets = new CharacterAsset(this);
		Init(null);
		stats = new StatContainer(this);
	}
}
