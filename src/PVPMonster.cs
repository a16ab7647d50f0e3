using UnityEngine;

/// <summary>
/// A hero of the opponent's team in PVP and dimension battles: a player-like character that
/// fights for the opponent camp, so its opponents are the player camp.
/// </summary>
public class PVPMonster : Character
{
	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Monster;
	}

	public override Camp opponentCamp
	{
		get { return GameStage.instance != null ? GameStage.instance.playerCamp : null; }
	}
}
