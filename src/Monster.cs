using UnityEngine;

/// <summary>
/// A monster of the opponent camp in battle: its monster table row (mdata), the AI kind the row
/// gives (the boss column), and the subordinate monster that guards it while that one lives.
/// </summary>
public class Monster : Character
{
	private MonsterData _mdata = null;

	/// <summary>
	/// The monster table row, looked up by the character data id when not set.
	/// </summary>
	public MonsterData mdata
	{
		get
		{
			if (_mdata == null && data != null)
			{
				_mdata = MonsterDataManager.GetDataWithValue(1, data.id);
			}
			return _mdata;
		}
		set { _mdata = value; }
	}

	/// <summary>
	/// The boss column of the monster row: 0 for a normal monster, the DimensionRaidMonster boss
	/// number or another boss kind otherwise.
	/// </summary>
	public byte monsterAIType
	{
		get { return (mdata != null) ? mdata.boss : (byte)0; }
	}

	/// <summary>
	/// The monster that guards this one: while it lives this one takes no damage; cleared by the
	/// stat container when it dies.
	/// </summary>
	public Character subordinatingObject { get; set; }

	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Monster;
		assets = new CharacterAsset(this);
	}

	/// <summary>
	/// A monster spawned from its monster row: the data, stats and skills of its creature at the
	/// row's levels, and its AI.
	/// </summary>
	public void Init(MonsterData monsterData)
	{
		_mdata = monsterData;
		CreatureData chardata = CreatureDataManager.GetData(monsterData.creatureid);
		data = new CreatureDataContainer(this, chardata, LordType.Monster, monsterData);
		Init(chardata);
	}

	public override void Init(CreatureData chardata)
	{
		base.Init(chardata);
		for (int i = 0; i < SkillContainer.MaxSkillNum; ++i)
		{
			skills.AddSkill(data.skillId(i));
		}
		stats = new MonsterStatContainer(this, mdata);
		InitAI();
		InitImmuneData();
	}

	protected override void InitAI()
	{
		ai = new CharactersAI(this);
	}

	public override Camp opponentCamp
	{
		get { return GameStage.instance.playerCamp; }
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
