using UnityEngine;

/// <summary>
/// The guild lord that a guild skill calls onto the map. It stands in the player camp for the
/// cast only, takes no area damage and is removed by GuildPlayerAction afterwards.
/// </summary>
public class LordPlayer : Character
{
	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Npc;
		assets = new CharacterAsset(this);
		Init(null);
		stats = new StatContainer(this);
	}
}
