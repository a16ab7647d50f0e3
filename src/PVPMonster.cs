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
		characterType = CharacterType.Player;
		assets = new CharacterAsset(this);
	}

	/// <summary>
	/// The opponent's hero from its inventory data: its stats and skills, and the AI that plays
	/// its turns.
	/// </summary>
	public void Init(InventoryCreatureData invenData)
	{
		data = invenData;
		instanceID = invenData.instanceId;
		Init(invenData.data);
	}

	public override void Init(CreatureData chardata)
	{
		base.Init(chardata);
		for (int i = 0; i < SkillContainer.MaxSkillNum; ++i)
		{
			skills.AddSkill(data.skillId(i));
		}
		stats = new StatContainer(this);
		ai = new PlayerAI(this);
		InitImmuneData();
	}

	public override Camp opponentCamp
	{
		get { return GameStage.instance != null ? GameStage.instance.playerCamp : null; }
	}

	public override bool IsAlly(Character rhs)
	{
		return rhs != null && rhs.camp != null && rhs.camp == camp;
	}

	public override bool IsOpponent(Character rhs)
	{
		return rhs != null && rhs.camp != null && rhs.camp == opponentCamp;
	}
}
